/*
 * Describes one video entry for display. It holds an id, a url, an index in seconds shown as a
 * formatted time, a thumbnail bitmap, a fixed edit label and the DownloadTask tied to the entry.
 */
using System;
using System.Drawing;
using Media;

namespace Segments
{
    class VideoItem
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string url;
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        private int index;
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Index is read as seconds. For example, 3725 gives 1:02:05, whose hours, minutes and
        /// seconds go to FormatDuration. Only those three parts are used, so whole days are
        /// dropped.
        /// </summary>
        public string ShowTime {
            get
            {
                TimeSpan ts = TimeSpan.FromSeconds(index);
                return MediaHelpers.FormatDuration(ts.Hours, ts.Minutes, ts.Seconds);
            }
        }

        private Bitmap bitmap;
        public Bitmap GetThumbnail()
        {
            return bitmap;
        }

        public void SetThumbnail(Bitmap value)
        {
            bitmap = value;
        }

        private string edit;
        public string Edit
        {
            get { return "编辑"; }
            set { edit = value; }
        }

        private DownloadTask downloadTask;
        internal DownloadTask GetDownloadTask()
        {
            return downloadTask;
        }

        internal void SetDownloadTask(DownloadTask value)
        {
            downloadTask = value;
        }

    }
}
