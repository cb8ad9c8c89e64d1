// Plain stand-in for AForge.Controls: VideoSourcePlayer, the Windows Forms control that starts a
// video source and paints the last frame it delivered.
using System;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;

namespace AForge.Controls
{
    /// <summary>Shows the frames of its VideoSource.</summary>
    public class VideoSourcePlayer : Control
    {
        private readonly object frameLock = new object();
        private IVideoSource videoSource;
        private Bitmap currentFrame;

        public VideoSourcePlayer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>The source shown; setting another one stops showing the previous one.</summary>
        public IVideoSource VideoSource
        {
            get { return videoSource; }
            set
            {
                if (videoSource != null)
                {
                    videoSource.NewFrame -= OnNewFrame;
                }
                lock (frameLock)
                {
                    if (currentFrame != null)
                    {
                        currentFrame.Dispose();
                        currentFrame = null;
                    }
                }
                videoSource = value;
                if (videoSource != null)
                {
                    videoSource.NewFrame += OnNewFrame;
                }
                Invalidate();
            }
        }

        public bool IsRunning
        {
            get { return videoSource != null && videoSource.IsRunning; }
        }

        public void Start()
        {
            if (videoSource != null)
            {
                videoSource.Start();
            }
        }

        public void SignalToStop()
        {
            if (videoSource != null)
            {
                videoSource.SignalToStop();
            }
        }

        public void WaitForStop()
        {
            if (videoSource != null)
            {
                videoSource.WaitForStop();
            }
        }

        /// <summary>
        /// Stop only stops the source and keeps the last frame on screen, whereas AForge's
        /// VideoSourcePlayer also disposes its current frame and repaints the control after
        /// stopping the source.
        /// </summary>
        public void Stop()
        {
            if (videoSource != null)
            {
                videoSource.Stop();
            }
        }

        private void OnNewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            Bitmap copy = (Bitmap)eventArgs.Frame.Clone();
            lock (frameLock)
            {
                if (currentFrame != null)
                {
                    currentFrame.Dispose();
                }
                currentFrame = copy;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            lock (frameLock)
            {
                if (currentFrame != null)
                {
                    e.Graphics.DrawImage(currentFrame, ClientRectangle);
                }
            }
            base.OnPaint(e);
        }
    }
}
