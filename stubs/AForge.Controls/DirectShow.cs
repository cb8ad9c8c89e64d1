// Plain stand-in for AForge.Video.DirectShow: device lookup and the capture device. DirectShow is
// not reached, so no video input device is found and a capture device never delivers a frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AForge.Video;

namespace AForge.Video.DirectShow
{
    /// <summary>Device categories to look up.</summary>
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    /// <summary>A device found in a category.</summary>
    public class FilterInfo
    {
        public FilterInfo(string monikerString, string name)
        {
            MonikerString = monikerString;
            Name = name;
        }

        public string MonikerString { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>The devices of one category; without DirectShow the list is empty.</summary>
    public class FilterInfoCollection : ReadOnlyCollection<FilterInfo>
    {
        public FilterInfoCollection(Guid category)
            : base(new List<FilterInfo>())
        {
        }
    }

    /// <summary>A camera opened by its moniker string.</summary>
    public class VideoCaptureDevice : IVideoSource
    {
        private volatile bool running;

        public VideoCaptureDevice(string deviceMoniker)
        {
            Source = deviceMoniker;
        }

        public event NewFrameEventHandler NewFrame;

        public string Source { get; private set; }

        public bool IsRunning
        {
            get { return running; }
        }

        /// <summary>Starts capturing; with no device behind the moniker no frame ever arrives.</summary>
        public void Start()
        {
            running = true;
        }

        public void SignalToStop()
        {
            running = false;
        }

        public void WaitForStop()
        {
            running = false;
        }

        public void Stop()
        {
            running = false;
        }
    }
}
