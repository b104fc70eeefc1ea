using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Downloader;
using Downloads;
using Jobs;
using Newtonsoft.Json.Linq;
using Transcoding;
using videoGenerator;
using videoGenerator.entity;

namespace Media
{
    /// <summary>
    /// File, text, HTTP and encoder helpers shared by the downloaders, the items and the main form.
    /// </summary>
    static class MediaHelpers
    {
        /// <summary>
        /// Two digits for each part, e.g. 1, 2 and 5 give "01:02:05".
        /// </summary>
        public static string FormatDuration(int hours, int minutes, int seconds)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
        }

        /// <summary>
        /// Deletes the segment files that SegmentDownloader wrote: each fragment's name plus the
        /// segment suffix, in the segment folder.
        /// </summary>
        public static void DeleteFragmentFiles(List<Fragment> fragments)
        {
            foreach (Fragment fragment in fragments)
            {
                DeleteIfExists(Path.Combine(SegmentDownloader.LookupString(3224), fragment.Name + SegmentDownloader.LookupString(3298)));
            }
        }

        public static void DeleteIfExists(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Two hex digits for each UTF-8 byte of the text, e.g. "Az" gives "417a".
        /// </summary>
        public static string ToHexString(string text)
        {
            StringBuilder builder = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(text))
            {
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// The inverse of ToHexString: each pair of hex digits gives one byte.
        /// </summary>
        public static byte[] HexToBytes(object hex)
        {
            string text = (string)hex;
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Fetches the URL and returns the properties of the JSON object it answers with, each
        /// value as text.
        /// </summary>
        public static Dictionary<string, string> ReadConfigValues(string url)
        {
            HttpContext context = new HttpContext();
            try
            {
                HttpHelper.Execute(context, m.ResourceStrings.atf(2808), url);
                string json;
                using (StreamReader reader = new StreamReader(context.Response.GetResponseStream(), Encoding.UTF8))
                {
                    json = reader.ReadToEnd();
                }
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (KeyValuePair<string, JToken> pair in JObject.Parse(json))
                {
                    values[pair.Key] = pair.Value.ToString();
                }
                return values;
            }
            finally
            {
                HttpHelper.Clear(context);
            }
        }

        public static void DeleteDirectoryTree(object path)
        {
            if (Directory.Exists((string)path))
            {
                Directory.Delete((string)path, true);
            }
        }

        /// <summary>
        /// Probes the task's source file with the encoder and stores its duration and, when the
        /// file has a picture, its frame width and height.
        /// </summary>
        public static void ProcessVideo(object task)
        {
            VideoTask video = (VideoTask)task;
            Process p = new Process();
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.FileName = FfmpegRunner.EncoderPath();
            p.StartInfo.Arguments = "-hide_banner -i \"" + video.GetSourcePath() + "\"";
            p.Start();
            // The encoder prints what it found to standard error and then exits, as no output is named.
            string log = p.StandardError.ReadToEnd();
            p.WaitForExit();
            p.Dispose();
            Match duration = Regex.Match(log, @"Duration: (\d+):(\d+):(\d+)\.(\d+)");
            if (duration.Success)
            {
                video.SetDuration(new TimeSpan(0, int.Parse(duration.Groups[1].Value), int.Parse(duration.Groups[2].Value),
                    int.Parse(duration.Groups[3].Value), int.Parse(duration.Groups[4].Value) * 10));
            }
            Match size = Regex.Match(log, @"Video: .*?, (\d+)x(\d+)");
            if (size.Success)
            {
                video.SetFrameWidth(int.Parse(size.Groups[1].Value));
                video.SetFrameHeight(int.Parse(size.Groups[2].Value));
            }
        }

        /// <summary>
        /// Downloads the task's URL into the folder of its target path: a playlist through
        /// SegmentDownloader, anything else through SegmentedDownloader. True only when the
        /// downloader reported completion; the downloaded file's path is then the source path.
        /// </summary>
        public static bool TryDownload(object task)
        {
            VideoTask video = (VideoTask)task;
            string folder = video.GetTargetPath();
            bool completed = false;
            string path;
            if (video.GetExtension() == ".m3u8")
            {
                new SegmentDownloader(video, folder, null, 1, () => completed = true);
                path = Path.Combine(folder, video.Name + SegmentDownloader.LookupString(3212));
            }
            else
            {
                new SegmentedDownloader(video, folder, null, 3, () => completed = true);
                path = Path.Combine(folder, video.Name + video.GetExtension());
            }
            if (completed)
            {
                video.SetSourcePath(path);
            }
            return completed;
        }
    }
}
