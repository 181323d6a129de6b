/*
 * Shows one emoticon as a still image painted from its bytes, and swaps in an animated GifImage
 * while the pointer is over the border. The model stays public so the picker's click handler can
 * read which emoticon was chosen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

using Solredex.CC.ChatModel;
using Solredex.CC.WindowHelper;
namespace Solredex.CC.ChatExpressionWindow
{
	/// <summary>
	/// ExpressionControl.xaml 的交互逻辑
	/// </summary>
	public partial class ExpressionControl : UserControl
	{
		public ExpressionModel m_ExpressionModel;

		public ExpressionControl(ExpressionModel model)
		{
			this.InitializeComponent();
			this.m_ExpressionModel = model;

			this.Loaded += new RoutedEventHandler(ExpressionControl_Loaded);

			this.border.MouseEnter +=new MouseEventHandler(border_MouseEnter);
			
			this.border.MouseLeave += new MouseEventHandler(border_MouseLeave);
		}

		private void ExpressionControl_Loaded(object sender, RoutedEventArgs e)
		{
			BitmapImage bit = new BitmapImage();
			bit.BeginInit();
			// The stream wraps the model's byte array, and the same bytes feed the GifImage on
			// hover.
			bit.StreamSource = new MemoryStream(this.m_ExpressionModel.Binarys);
			bit.EndInit();
			ImageBrush ib = new ImageBrush();
			ib.ImageSource = bit;
			this.bor_exp.Background = ib;
		}

		private void border_MouseLeave(object sender, MouseEventArgs e)
		{
			this.bor_exp.Visibility = Visibility.Visible;
			this.grid_gif.Visibility = Visibility.Collapsed;
			// Clearing drops the GifImage added on enter, so repeated hovers don't stack
			// animations in the grid.
			this.grid_gif.Children.Clear();
		}

		private void border_MouseEnter(object sender, MouseEventArgs e)
		{
			this.bor_exp.Visibility = Visibility.Collapsed;
			this.grid_gif.Visibility = Visibility.Visible;
			GifImage gif = new GifImage();
			gif.Bytes = m_ExpressionModel.Binarys;
			this.grid_gif.Children.Add(gif);
		}
		
	}
}
