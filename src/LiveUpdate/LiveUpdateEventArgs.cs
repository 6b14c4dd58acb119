/*
 * Event data describing download state: file size, file name, URL, progress, a completion flag and
 * status text, each kept in a private field behind a plain get/set property. The class is sealed
 * and derives from EventArgs, so it fits the standard EventHandler pattern for raising progress or
 * completion events.
 */
using System;

namespace LiveUpdate
{
    public sealed class LiveUpdateEventArgs : EventArgs
    {
        private long _CurrentFileSize;
        private string _CurrentFileName;
        private string _CurrentUrl;
        private double _CurrProgress;
        private bool _IsCompleted;
        private string _CurrentStatus;

        /// <summary>
        /// Sets the size to 0, the URL to an empty string and completion to false; file name and
        /// status stay null and progress starts at 0.0.
        /// </summary>
        public LiveUpdateEventArgs()
        {
            _CurrentFileSize = 0;
            _CurrentUrl = "";
            _IsCompleted = false;
        }

        /// <summary>
        /// 当前正在下载的文件的大小
        /// </summary>
        public long CurrentFileSize
        {
            get { return _CurrentFileSize; }
            set { _CurrentFileSize = value; }
        }
        /// <summary>
        /// 当前正在下载的文件名
        /// </summary>
        public string CurrentFileName
        {
            get { return _CurrentFileName; }
            set { _CurrentFileName = value; }
        }
        public string CurrentUrl
        {
            get { return _CurrentUrl; }
            set { _CurrentUrl = value; }
        }
        /// <summary>
        /// Stored as given with no range check, so the scale of the value is set by whoever raises
        /// the event.
        /// </summary>
        public double CurrProgress
        {
            get { return _CurrProgress; }
            set { _CurrProgress = value; }
        }
        /// <summary>
        /// 是否下载完
        /// </summary>
        public bool IsCompleted
        {
            get { return _IsCompleted; }
            set { _IsCompleted = value; }
        }
        public string CurrentStatus
        {
            get { return _CurrentStatus; }
            set { _CurrentStatus = value; }
        }
    }
}
