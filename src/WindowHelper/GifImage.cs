using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Solredex.CC.WindowHelper
{
	/// <summary>
	/// Plays the animated GIF held in Bytes, in a loop, while it is loaded; unloading stops it.
	/// </summary>
	public class GifImage : Image
	{
		private byte[] m_Bytes;
		private ObjectAnimationUsingKeyFrames m_Animation;

		public GifImage()
		{
			this.Loaded += new RoutedEventHandler(GifImage_Loaded);
			this.Unloaded += new RoutedEventHandler(GifImage_Unloaded);
		}

		public byte[] Bytes
		{
			get
			{
				return this.m_Bytes;
			}
			set
			{
				this.m_Bytes = value;
				this.m_Animation = CreateAnimation(value);
				this.BeginAnimation(SourceProperty, this.m_Animation);
			}
		}

		private void GifImage_Loaded(object sender, RoutedEventArgs e)
		{
			this.BeginAnimation(SourceProperty, this.m_Animation);
		}

		private void GifImage_Unloaded(object sender, RoutedEventArgs e)
		{
			this.BeginAnimation(SourceProperty, null);
		}

		/// <summary>
		/// Draws each frame at its offset over the picture left by the frames before it, and shows
		/// the result for the frame's delay (hundredths of a second; 100 ms where it is 0 or missing).
		/// </summary>
		private static ObjectAnimationUsingKeyFrames CreateAnimation(byte[] bytes)
		{
			GifBitmapDecoder decoder = new GifBitmapDecoder(new MemoryStream(bytes), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
			int width = Convert.ToInt32(decoder.Metadata.GetQuery("/logscrdesc/Width"));
			int height = Convert.ToInt32(decoder.Metadata.GetQuery("/logscrdesc/Height"));
			Rect screen = new Rect(0, 0, width, height);
			ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
			TimeSpan time = TimeSpan.Zero;
			BitmapSource background = null;
			Rect cleared = new Rect();
			foreach ( BitmapFrame frame in decoder.Frames )
			{
				BitmapMetadata metadata = (BitmapMetadata)frame.Metadata;
				Rect area = new Rect(Convert.ToInt32(metadata.GetQuery("/imgdesc/Left")), Convert.ToInt32(metadata.GetQuery("/imgdesc/Top")), frame.PixelWidth, frame.PixelHeight);
				DrawingVisual visual = new DrawingVisual();
				using ( DrawingContext dc = visual.RenderOpen() )
				{
					if ( background != null )
					{
						dc.PushClip(new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(screen), new RectangleGeometry(cleared)));
						dc.DrawImage(background, screen);
						dc.Pop();
					}
					dc.DrawImage(frame, area);
				}
				RenderTargetBitmap picture = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
				picture.Render(visual);
				picture.Freeze();
				animation.KeyFrames.Add(new DiscreteObjectKeyFrame(picture, KeyTime.FromTimeSpan(time)));
				int delay = Convert.ToInt32(metadata.GetQuery("/grctlext/Delay"));
				time += TimeSpan.FromMilliseconds(delay == 0 ? 100 : delay * 10);
				// Disposal 2 clears the frame's area for the next frame; 3 leaves the picture from before it.
				int disposal = Convert.ToInt32(metadata.GetQuery("/grctlext/Disposal"));
				if ( disposal != 3 )
				{
					background = picture;
					cleared = disposal == 2 ? area : new Rect();
				}
			}
			animation.Duration = time;
			animation.RepeatBehavior = RepeatBehavior.Forever;
			return animation;
		}
	}
}
