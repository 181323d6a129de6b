using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Solredex.CC.ChatModel;
namespace Solredex.CC.ChatExpressionWindow
{
	/// <summary>
	/// ChatExpression.xaml 的交互逻辑
	/// </summary>
	public partial class ChatExpression : Window
	{
		/// <summary>
		/// Not assigned or read anywhere in this class.
		/// </summary>
		private TabItem CurrExpander;
		private List<ExpressionModel> m_ExpList;
		/// <summary>
		/// Raised with the emoticon that is clicked; the picker hides after it.
		/// </summary>
		public event Action<ExpressionModel> ExpressionSelected;
		public ChatExpression(List<ExpressionGroupModel> expGroupList , List<ExpressionModel> expList)
		{
			this.InitializeComponent();

			this.m_ExpList = expList;
			InitialExpression(expGroupList,expList);
			Activated += new EventHandler(ChatExpression_Activated);
			Deactivated += new EventHandler(ChatExpression_Deactivated);
		}

		private void ChatExpression_Deactivated(object sender, EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Runs on every activation, so each time the picker is shown it moves to the current mouse
		/// position.
		/// </summary>
		private void ChatExpression_Activated(object sender, EventArgs e)
		{
			// The pointer position comes relative to this window and is converted to screen
			// coordinates, then from device pixels to device-independent units, since Left and Top
			// are screen values in those units.
			Point mousePoint = Mouse.GetPosition(this);
			Point screenPoint = this.PointToScreen(mousePoint);
			screenPoint = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(screenPoint);
			this.Left = screenPoint.X - 10;
			// Opens the picker above the pointer: its bottom edge sits 20 pixels above it and its
			// left edge 10 pixels to the left.
			this.Top = screenPoint.Y - this.ActualHeight - 20;
		}


		/// <summary>
		/// Adds one tab per group, in the order of expGroupList. An emoticon whose GroupID matches
		/// no group ID gets no tab, and a group with no emoticons gets an empty tab.
		/// </summary>
		private void InitialExpression(List<ExpressionGroupModel> expGroupList , List<ExpressionModel> expList)
		{
			//遍历表情分组
			foreach ( ExpressionGroupModel item in expGroupList )
			{
				TabItem tbItem = new TabItem();
				tbItem.Header = item.GroupName;
				tbItem.Tag = item.ID;
				
				WrapPanel wrapPanel = new WrapPanel();

				//根据分组得到该分组下的表情
				List<ExpressionModel> tempExpList = expList.FindAll(
					delegate(ExpressionModel model)
					{
						return model.GroupID == item.ID;
					}
					);
				//遍历表情
				foreach ( ExpressionModel expModel in tempExpList )
				{
					ExpressionControl expControl = new ExpressionControl(expModel);
					expControl.MouseLeftButtonDown += new MouseButtonEventHandler(expControl_MouseLeftButtonDown);
					wrapPanel.Children.Add(expControl);
				}
				tbItem.Content = wrapPanel;
				this.tabControl_Exp.Items.Add(tbItem);
			}
		}

		private void expControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if ( this.ExpressionSelected != null )
			{
				this.ExpressionSelected(((ExpressionControl)sender).m_ExpressionModel);
			}
			this.Hide();
		}
	}
}
