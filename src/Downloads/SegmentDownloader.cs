/*
 * Downloads the segments of a playlist on several threads, decrypts any segment that has a key URI
 * with AES in CBC mode, and then joins the segments by running a command through FfmpegRunner. All
 * the work happens inside the constructor, which blocks until it is done. It gets the playlist,
 * splits the fragment list into contiguous index ranges (one per thread), starts a 500 ms progress
 * timer, and polls the isend flag every 100 ms. Worker threads share download_size,
 * download_count, counter and the key cache under _lock, and they signal the end through isend and
 * isfail. Once every range finishes, the constructor writes a list file named with guid, runs the
 * join command and deletes the temporary files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Timers;
using Jobs;
using m;
using Media;
using Transcoding;
using videoGenerator;
using videoGenerator.entity;
using videoGenerator.utility;

namespace Downloads
{
    class SegmentDownloader
    {
        /// <summary>
        /// Number of thread ranges that have reached their last index, and isend is set once this
        /// equals ThreadCount; a range that is retried is counted once, by the thread that finishes
        /// it.
        /// </summary>
        int counter = 0;
        int ThreadCount = 5;
        object _lock = new object();
        Action<VideoTask, string, string> progressCallback;
        VideoTask _download;
        /// <summary>
        /// Segments fully written, across all threads; ReportProgress divides it by fragments.Count
        /// to get the percentage.
        /// </summary>
        int download_count = 0;
        /// <summary>
        /// Raw response bytes read so far, counted before decryption, so encrypted segments add
        /// their ciphertext length.
        /// </summary>
        int download_size = 0;
        /// <summary>
        /// Value of download_size at the previous timer tick; the gap between the two gives the
        /// bytes read in one interval.
        /// </summary>
        int on_begin_size = 0;
        /// <summary>
        /// Limit for both the playlist fetch attempts and the restarts of each segment range.
        /// </summary>
        int MaxReTry = 20;

        object _folder;
        object _fileName;
        /// <summary>
        /// Set by worker threads and polled by the constructor; it means all ranges are finished or
        /// one range gave up.
        /// </summary>
        bool isend = false;
        bool isfail = false;

        List<Thread> threadList = new List<Thread>();

        System.Timers.Timer timer = new System.Timers.Timer();

        /// <summary>
        /// Per-instance token formatted into the temporary list file names and into the join
        /// command, so two downloaders do not share list files.
        /// </summary>
        object guid = Guid.NewGuid().ToString(LookupString(3114));

        List<Fragment> fragments;
        M3u8 tsM3u8;
        bool isenc;
        bool isfile;
        /// <summary>
        /// Cache of key bytes keyed by key URI, so that segments sharing a key fetch it only once.
        /// </summary>
        Dictionary<string, byte[]> key_group = new Dictionary<string, byte[]>();

        /// <summary>
        /// Fetches the playlist, downloads and joins its segments, then reports the outcome through
        /// cb. cbpretry is called on failure and cbcompleting after a successful join. threadCount
        /// must be at least 1, because it becomes the divisor for splitting the work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SegmentDownloader(VideoTask result, string folder, Action<VideoTask, string, string> cb, int threadCount = 1, Action cbcompleting = null, Action cbpretry = null)
        {
            _download = result;
            progressCallback = cb;
            _folder = folder;
            ThreadCount = threadCount;
            // Computed here but not read by the code below.
            isfile = !string.IsNullOrEmpty(result.GetTargetPath()) && string.IsNullOrEmpty(result.GetSourcePath());

            try
            {
                if (cb != null)
                {
                    cb(result, LookupString(3120), LookupString(3134));
                }
                // Playlist text already stored on the task as Body is parsed directly, with the
                // task URL passed as the path; otherwise GetFragments(0) downloads it first.
                if (result.Body != null)
                {
                    GetFragments(result.URL, Encoding.UTF8.GetString(result.Body));
                    fragments = tsM3u8.Fragments;
                }
                else
                {
                    GetFragments(0);
                    fragments = tsM3u8.Fragments;
                }

                if (cb != null)
                {
                    cb(result, LookupString(3120), LookupString(3146));
                }
                // An empty fragment list is reported with the same status pair as a failure, and
                // cbpretry is not called on this path.
                if (fragments.Count > 0)
                {
                    int ccount = fragments.Count;
                    // Fewer than five fragments are handled by a single thread. A threadCount of 0
                    // with five or more fragments throws DivideByZeroException on the next line,
                    // and the outer catch reports it as a failure.
                    if (ccount < 5)
                    {
                        ThreadCount = 1;
                    }
                    // Each thread gets worknum fragments, and the last one also takes the
                    // remainder. For example, 23 fragments with 5 threads gives worknum 4 and the
                    // ranges 0-3, 4-7, 8-11, 12-15 and 16-22. With more threads than fragments,
                    // worknum is 0, so every range but the last is empty (start 0, end -1) and the
                    // last range covers all fragments.
                    int worknum = ccount / ThreadCount;
                    for (int i = 0; i < ThreadCount; i++)
                    {
                        int workstart = i * worknum;
                        int workend = (i + 1) * worknum - 1;
                        if (i == ThreadCount - 1)
                        {
                            workend = ccount - 1;
                        }

                        BeginDownload(i, workstart, workend);
                    }
                    BeginProgress();

                    // The constructor blocks here until a worker sets isend. There is no timeout,
                    // so a range that neither finishes nor reaches MaxReTry keeps the loop
                    // running.
                    while (true)
                    {
                        Thread.Sleep(100);
                        if (isend)
                        {
                            break;
                        }
                    }
                    // Stopped before the join so that no more speed or percent reports arrive
                    // after the download phase.
                    timer.Stop();

                    if (isfail)
                    {
                        if (cb != null)
                        {
                            cb(result, LookupString(3120), LookupString(3158));
                        }
                        if (cbpretry != null)
                        {
                            cbpretry();
                        }
                    }
                    else
                    {
                        if (cb != null)
                        {
                            cb(result, LookupString(3170), LookupString(3190));
                        }
                        if (cb != null)
                        {
                            cb(result, LookupString(3120), LookupString(3202));
                        }
                        string ext = LookupString(3212);
                        if (string.IsNullOrEmpty(result.GetSourcePath()))
                        {
                            ext = LookupString(3212);
                        }

                        // The output goes into the caller's folder, while the segments and list
                        // files live under the fixed working directory used by BeginDownload.
                        _fileName = Path.Combine(folder, result.Name + ext);
                        if (!Directory.Exists(LookupString(3224)))
                        {
                            Directory.CreateDirectory(LookupString(3224));
                        }
                        // An existing output file is deleted first, so the join writes a new file
                        // instead of running into an old one.
                        if (File.Exists((string)_fileName))
                        {
                            File.Delete((string)_fileName);
                        }
                        string cmd = "";
                        // The playlist type picks the list format. One format has one formatted
                        // line per segment file name. The other has header lines, a duration plus
                        // a file name for each segment, and a closing line.
                        if (tsM3u8.Type == LookupString(3236))
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (var item in fragments)
                            {
                                sb.AppendFormat(LookupString(3270), item.Name + LookupString(3298));
                            }

                            // The list file name is built from guid, and the same guid is passed
                            // as placeholder {0} of tsM3u8.Cmd, with the output path as {1}.
                            File.AppendAllText(string.Format(LookupString(3308), guid), sb.ToString(), Encoding.Default);
                            //文件格式
                            cmd = string.Format(tsM3u8.Cmd, guid, _fileName);
                        }
                        else
                        {
                            //文本
                            StringBuilder sb = new StringBuilder();
                            sb.Append(LookupString(3328));
                            sb.Append(LookupString(3350));
                            sb.Append(LookupString(3390));
                            foreach (var item in fragments)
                            {
                                sb.AppendFormat(LookupString(3444), item.Time, item.Name + LookupString(3298));
                            }
                            sb.Append(LookupString(3486));
                            File.AppendAllText(string.Format(LookupString(3308), guid), sb.ToString(), Encoding.Default);
                            //文本格式
                            cmd = string.Format(tsM3u8.Cmd, guid, _fileName);
                        }

                        // Sum of the segment durations, rounded down; for example, 9.5 + 9.5 + 3.2
                        // = 22.2 gives 22. It is passed to FfmpegRunner with the task and the
                        // callback.
                        long totalSeconds = Convert.ToInt64(Math.Floor(fragments.Sum(entity => entity.Time)));
                        var service = new FfmpegRunner(new VideoTask[] { result }, cb, totalSeconds);
                        service.Run(cmd);

                        // Segment and list files are removed after Run returns, whatever the
                        // result of the command.
                        MediaHelpers.DeleteFragmentFiles(fragments);
                        MediaHelpers.DeleteIfExists(string.Format(LookupString(3308), guid));
                        MediaHelpers.DeleteIfExists(string.Format(LookupString(3518), guid));
                        // cmd is empty only when tsM3u8.Cmd formats to an empty string, and that
                        // case gets its own status message instead of the completion pair.
                        if (string.IsNullOrEmpty(cmd))
                        {
                            if (cb != null)
                            {
                                cb(result, LookupString(3120), LookupString(3548));
                            }
                        }
                        else
                        {
                            if (cb != null)
                            {
                                cb(result, LookupString(3120), LookupString(3560));
                                cb(result, LookupString(3170), LookupString(3190));
                            }
                        }

                        if (cbcompleting != null)
                        {
                            cbcompleting();
                        }
                    }
                }
                else
                {
                    if (cb != null)
                    {
                        cb(result, LookupString(3120), LookupString(3158));
                    }
                }
            }
            catch
            {
                if (cb != null)
                {
                    cb(result, LookupString(3120), LookupString(3158));
                }
                timer.Stop();
                if (cbpretry != null)
                {
                    cbpretry();
                }
            }
        }

        //m3u8转urllist
        [MethodImpl(MethodImplOptions.NoInlining)]
        private M3u8 GetFragments(string path, string m3u8desc)
        {
            // The source path and the raw playlist text are formatted into one request string,
            // then turned into UTF-8, Base64 and hex before being placed in a URL.
            string request = string.Format(LookupString(3572), path, m3u8desc);
            // The presence of a marker substring in the playlist text picks which of two URL
            // templates is used.
            isenc = m3u8desc.Contains(LookupString(3590));
            request = Convert.ToBase64String(Encoding.UTF8.GetBytes(request));
            string url = "";
            if (isenc)
            {
                url = string.Format(LookupString(3634), MediaHelpers.ToHexString(request));
            }
            else
            {
                url = string.Format(LookupString(3696), MediaHelpers.ToHexString(request));
            }

            // The values read from the URL supply the join command template and a mask string, and
            // MaskParser turns the mask into the M3u8 that holds the fragment list. A missing
            // entry throws KeyNotFoundException, which reaches the constructor's catch.
            Dictionary<string, string> values = MediaHelpers.ReadConfigValues(url);
            string cmd = values[LookupString(3750)];
            string mask = values[LookupString(3760)];
            tsM3u8 = MaskParser.ParseMaskFormatStringToM3u8(mask);
            tsM3u8.Cmd = cmd;

            // When the task has a target path that lacks a given substring, a fixed piece of text
            // is removed from the command template.
            if (_download.GetTargetPath() != null && !_download.GetTargetPath().Contains(LookupString(3776)))
            {
                tsM3u8.Cmd = tsM3u8.Cmd.Replace(LookupString(3786), "");
            }

            return tsM3u8;
        }

        //切片下载
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginDownload(int threadId, int workstart, int workend, int retry = 0)
        {
            // Each call makes its own cipher object, so only the single thread started below uses
            // it, and IV and Key can be reset for each segment without locking.
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Padding = PaddingMode.PKCS7;
            rijndael.Mode = CipherMode.CBC;
            // Counts the segments this thread has finished, so that a retry can resume at
            // workstart + processed instead of downloading the finished ones again.
            int processed = 0;
            Thread thread = new Thread(() =>
            {
                HttpContext httpContext = new HttpContext();
                string fileName = "";
                try
                {
                    for (int i = workstart; i <= workend; i++)
                    {
                        var frag = fragments[i];
                        //创建文件目录
                        if (!Directory.Exists(LookupString(3224)))
                        {
                            Directory.CreateDirectory(LookupString(3224));
                        }

                        // A segment without its own headers takes a copy of the task's headers, so
                        // the range value written below stays its own.
                        if (frag.Headers == null)
                        {
                            frag.Headers = _download.Headers == null ? null : new Dictionary<string, string>(_download.Headers);
                            if (frag.Headers == null)
                            {
                                frag.Headers = new Dictionary<string, string>();
                            }
                        }
                        // Each segment sends its own Range value under the same header name,
                        // replacing any value already in its header set.
                        if (frag.Headers.ContainsKey(LookupString(3830)))
                        {
                            frag.Headers[LookupString(3830)] = frag.Range;
                        }
                        else
                        {
                            frag.Headers.Add(LookupString(3830), frag.Range);
                        }
                        HttpHelper.Execute(httpContext, LookupString(2808), frag.URL, frag.Headers, null);

                        fileName = frag.Name + LookupString(3298);

                        using (FileStream fs = new FileStream(Path.Combine(LookupString(3224), fileName), FileMode.Create, FileAccess.Write))
                        {
                            // A 2 MiB (2 × 1024 × 1024) read buffer.
                            byte[] buffer = new byte[2097152];
                            using (Stream instance = httpContext.Response.GetResponseStream())
                            {
                                int MAX = instance.Read(buffer, 0, buffer.Length);
                                // A segment without a key URI is streamed straight to disk. An
                                // encrypted segment is buffered whole in memory, because
                                // TransformFinalBlock needs the complete ciphertext to strip the
                                // PKCS7 padding.
                                if (string.IsNullOrEmpty(frag.KeyURI))
                                {
                                    while (MAX > 0)
                                    {
                                        fs.Write(buffer, 0, MAX);
                                        lock (_lock)
                                        {
                                            download_size = download_size + MAX;
                                        }
                                        MAX = instance.Read(buffer, 0, buffer.Length);
                                    }
                                }
                                else
                                {
                                    //解密所有内容
                                    using (MemoryStream ms = new MemoryStream())
                                    {
                                        while (MAX > 0)
                                        {
                                            ms.Write(buffer, 0, MAX);
                                            lock (_lock)
                                            {
                                                download_size = download_size + MAX;
                                            }
                                            MAX = instance.Read(buffer, 0, buffer.Length);
                                        }

                                        //解密
                                        rijndael.IV = frag.IV;
                                        // If the key cannot be fetched, GetKeyResult returns null,
                                        // and assigning null to Key throws ArgumentNullException,
                                        // which sends this thread into its retry path.
                                        var keyresult = GetKeyResult(frag);

                                        rijndael.Key = keyresult;

                                        buffer = ms.ToArray();
                                        ms.Close();
                                        //开始解密
                                        ICryptoTransform dCrypt = rijndael.CreateDecryptor();

                                        byte[] buffer2 = dCrypt.TransformFinalBlock(buffer, 0, buffer.Length);
                                        fs.Write(buffer2, 0, buffer2.Length);
                                    }
                                }
                            }
                        }

                        HttpHelper.Clear(httpContext);
                        // Incremented only after the file is closed and the response cleared, so a
                        // failure on segment i leaves processed pointing at i.
                        processed++;
                        lock (_lock)
                        {
                            download_count++;
                        }
                    }
                    lock (_lock)
                    {
                        counter++;
                    }

                    // Only the thread whose increment brings counter up to ThreadCount sets isend.
                    if (counter == ThreadCount)
                    {
                        isend = true;
                    }
                }
                catch
                {
                    HttpHelper.Clear(httpContext);
                    retry++;
                    if (retry < MaxReTry)
                    {
                        // No retry is started once another range has already ended the run.
                        if (!isend)
                        {
                            BeginDownload(threadId, processed + workstart, workend, retry);
                        }
                    }
                    else
                    {
                        // Giving up on one range ends the whole download, and the other threads
                        // keep running in the background until they finish or fail.
                        isfail = true;
                        isend = true;
                    }
                }
                finally
                {
                    HttpHelper.Clear(httpContext);
                }
            });

            // A failed thread starts its retry from its own thread, so the list is changed under
            // the lock.
            lock (_lock)
            {
                threadList.Add(thread);
                // Thread names take a fixed prefix and the list size at the time they are added,
                // so retried threads get new numbers.
                thread.Name = LookupString(3868) + threadList.Count;
            }
            thread.IsBackground = true;
            // Background threads do not keep the process alive.
            thread.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetKeyResult(Fragment frag)
        {
            // Stays null if the fetch throws, because the inner catch swallows every exception;
            // the caller sees a null key instead of an exception.
            byte[] result = null;
            HttpContext httpContext = new HttpContext();
            try
            {
                try
                {
                    //START Key格式兼容处理 转换为byte数组 网络抓取(http开始)
                    // Segment threads share the cache, so it is read and written under the lock.
                    lock (_lock)
                    {
                        // A cached null is treated as a miss, so that URI is fetched again.
                        if (key_group.ContainsKey(frag.KeyURI))
                        {
                            result = key_group[frag.KeyURI];
                            if (null != result)
                                return result;
                        }
                    }
                    // The key is requested with the task's headers, not with the segment's own
                    // headers and Range value.
                    HttpHelper.Execute(httpContext, LookupString(2808), frag.KeyURI, _download.Headers, null);

                    MemoryStream pStream = new MemoryStream();
                    Stream responseStream = httpContext.Response.GetResponseStream();
                    try
                    {
                        byte[] bArr = new byte[1024];
                        int size = 0;
                        while (true)
                        {
                            size = responseStream.Read(bArr, 0, bArr.Length);
                            if (size <= 0)
                            {
                                break;
                            }
                            pStream.Write(bArr, 0, size);
                        }
                    }
                    finally
                    {
                        if (responseStream != null)
                        {
                            responseStream.Close();
                        }
                    }
                    pStream.Close();
                    result = pStream.ToArray();
                    // Two threads can miss the cache at the same time and both fetch the key, and
                    // then the later write replaces the earlier one.
                    lock (_lock)
                    {
                        if (!key_group.ContainsKey(frag.KeyURI))
                            key_group.Add(frag.KeyURI, result);
                        else
                            key_group[frag.KeyURI] = result;
                    }
                    //END Key格式兼容处理 转换为byte数组
                }
                catch
                {
                }
            }
            finally
            {
                HttpHelper.Clear(httpContext);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetFragments(int retry)
        {
            HttpContext httpContext = new HttpContext();
            string str = "";

            try
            {
                try
                {
                    // A Range header already on the task is set to a formatted value built from 0
                    // before the playlist is requested, and other headers are sent unchanged.
                    if (_download.Headers != null && _download.Headers.ContainsKey(LookupString(3830)))
                    {
                        _download.Headers[LookupString(3830)] = string.Format(LookupString(3844), 0);
                    }
                    HttpHelper.Execute(httpContext, LookupString(2808), _download.URL, _download.Headers, null);

                    using (StreamReader sr = new StreamReader(httpContext.Response.GetResponseStream(), Encoding.UTF8))
                        str = sr.ReadToEnd();

                    GetFragments(_download.URL, str);
                }
                catch
                {
                    // Each failure calls this method again with the count raised by one. After
                    // MaxReTry attempts it returns quietly, and tsM3u8 can then still be null, so
                    // the constructor's read of its fragments throws and goes to its catch.
                    retry++;

                    if (retry < MaxReTry)
                    {
                        GetFragments(retry);
                    }
                }
            }
            finally
            {
                HttpHelper.Clear(httpContext);
            }
        }

        //准备工作
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginProgress()
        {
            //构建监控
            timer.Interval = 500;
            // The handler runs on a thread-pool thread every 500 ms while the segment threads are
            // still running.
            timer.Elapsed += new ElapsedEventHandler(ReportProgress);
            timer.AutoReset = true;//是否重复执行true ;
            timer.Enabled = true;//是否启用true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReportProgress(object sender, ElapsedEventArgs e)
        {
            // Guards the division on the percent line; with no fragments nothing is reported.
            if (fragments.Count <= 0)
            {
                return;
            }

            //下载
            double speed = Math.Round((download_size - on_begin_size) * 2d / 1024d / 1024d, 2);
            // Finished segments as a share of all segments, rounded to two decimals; for example,
            // 7 of 20 gives 35.
            double percent = Math.Round(download_count * 1d / fragments.Count * 100d, 2);
            if (percent >= 100d)
            {
                percent = 100d;
            }

            if (progressCallback != null)
            {
                progressCallback(_download, LookupString(3888), speed + LookupString(3902));
                //当前数据
                progressCallback(_download, LookupString(3170), percent + LookupString(3914));
            }

            // Moving the baseline makes the next tick measure only the bytes read after this one.
            on_begin_size = download_size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string LookupString(int id)
        {
            // Every status text, header name, directory and format string in the class is fetched
            // through this lookup by a numeric id.
            return ResourceStrings.atf(id);
        }
    }
}
