namespace Solredex.CC.ChatModel
{
	/// <summary>
	/// One emoticon group: one tab of the picker.
	/// </summary>
	public class ExpressionGroupModel
	{
		public int ID { get; set; }

		public string GroupName { get; set; }
	}
}
