// Plain stand-in for AForge.Video: the video source contract and its frame event.
using System;
using System.Drawing;

namespace AForge.Video
{
    /// <summary>Carries one captured frame.</summary>
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        /// <summary>The frame; it is reused by the source, so handlers copy what they keep.</summary>
        public Bitmap Frame { get; private set; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    /// <summary>A source of video frames.</summary>
    public interface IVideoSource
    {
        event NewFrameEventHandler NewFrame;

        string Source { get; }

        bool IsRunning { get; }

        void Start();

        void SignalToStop();

        void WaitForStop();

        void Stop();
    }
}
