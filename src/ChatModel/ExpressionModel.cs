namespace Solredex.CC.ChatModel
{
	/// <summary>
	/// One emoticon: the group it belongs to and the bytes of its GIF file.
	/// </summary>
	public class ExpressionModel
	{
		public int GroupID { get; set; }

		public byte[] Binarys { get; set; }
	}
}
