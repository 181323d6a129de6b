/*
 * Groups the .gif paths given as arguments by their parent folder's name and reads each file into
 * an emoticon of that group. A window's bottom button shows a ChatExpression picker built from
 * both lists, and each emoticon it reports selected plays as a GifImage above the button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Solredex.CC.ChatModel;
using Solredex.CC.WindowHelper;
namespace Solredex.CC.ChatExpressionWindow.Example
{
	/// <summary>
	/// Opens the picker for the .gif files named on the command line, one tab per folder, and
	/// adds each emoticon picked to its own small window.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// WPF requires its UI thread to be a single-threaded apartment.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			List<ExpressionGroupModel> groupList = new List<ExpressionGroupModel>();
			List<ExpressionModel> expList = new List<ExpressionModel>();
			foreach ( string file in args )
			{
				// Only the folder's own name counts, so a/x/1.gif and b/x/2.gif share group "x".
				string folder = Path.GetFileName(Path.GetDirectoryName(Path.GetFullPath(file)));
				ExpressionGroupModel group = groupList.Find(delegate(ExpressionGroupModel item) { return item.GroupName == folder; });
				if ( group == null )
				{
					// IDs follow first appearance: folders x, y, x yield IDs 1, 2.
					group = new ExpressionGroupModel { ID = groupList.Count + 1, GroupName = folder };
					groupList.Add(group);
				}
				expList.Add(new ExpressionModel { GroupID = group.ID, Binarys = File.ReadAllBytes(file) });
			}

			Application app = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
			WrapPanel picked = new WrapPanel();
			Button button = new Button { Content = "Emoticons" };
			DockPanel.SetDock(button, Dock.Bottom);
			DockPanel panel = new DockPanel();
			panel.Children.Add(button);
			// Added last, the wrap panel fills the space the docked button leaves.
			panel.Children.Add(picked);
			Window window = new Window { Title = "Chat", Width = 300, Height = 200, Content = panel };

			ChatExpression picker = new ChatExpression(groupList, expList);
			picker.ExpressionSelected += delegate(ExpressionModel model)
			{
				GifImage gif = new GifImage();
				gif.Bytes = model.Binarys;
				picked.Children.Add(gif);
			};
			button.Click += delegate
			{
				picker.Show();
				picker.Activate();
			};
			app.Run(window);
		}
	}
}
