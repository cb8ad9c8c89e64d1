// Plain stand-in for WPFMediaKit: the camera element of the kitchen display's scanner and the
// device list it picks from. DirectShow is not reached, so no video input device is listed and the
// element only paints its Background.
using System.Windows;
using System.Windows.Media;

namespace WPFMediaKit.DirectShow.MediaPlayers
{
    /// <summary>What the element does with its media.</summary>
    public enum MediaState
    {
        Manual,
        Play,
        Stop,
        Close,
        Pause
    }
}

namespace WPFMediaKit.DirectShow.Controls
{
    using WPFMediaKit.DirectShow.MediaPlayers;

    /// <summary>Device look-ups.</summary>
    public static class MultimediaUtil
    {
        private static readonly string[] NoDevices = new string[0];

        /// <summary>The names of the video input devices; without DirectShow there are none.</summary>
        public static string[] VideoInputNames
        {
            get { return NoDevices; }
        }
    }

    /// <summary>Shows the video of a capture device.</summary>
    public class VideoCaptureElement : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(Brush), typeof(VideoCaptureElement), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty LoadedBehaviorProperty =
            DependencyProperty.Register("LoadedBehavior", typeof(MediaState), typeof(VideoCaptureElement), new FrameworkPropertyMetadata(MediaState.Play));

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        /// <summary>Play starts the capture; no device means no picture.</summary>
        public MediaState LoadedBehavior
        {
            get { return (MediaState)GetValue(LoadedBehaviorProperty); }
            set { SetValue(LoadedBehaviorProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (Background != null)
            {
                drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));
            }
        }
    }
}
