/*
 * Turns the timeline's clips, optional JSON records or drawn frames, and an input's sound into an
 * MP4. BeginGeneration checks everything on the UI thread and hands GenerateVideo to a
 * BackgroundWorker. GenerateVideo fetches and probes the input, then saves numbered PNGs into
 * workingFolder while indexByName records each one's start second. From those seconds it writes an
 * ffconcat list and runs the encoder. LoadPicture and PictureAt supply the pictures, and
 * SavePicture names each file and fills indexByName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Api;
using Jobs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Segments;
using Transcoding;

namespace videoGenerator
{
    public partial class Form1 : Form
    {
        private void GenerateClick(object sender, EventArgs e)
        {
            BeginGeneration(sender, e);
        }

        /// <summary>
        /// Checks the clips and the input on the UI thread, then makes the video on a
        /// BackgroundWorker. BuildSummaryText shows the summary once the worker has ended.
        /// </summary>
        private void BeginGeneration(object sender, EventArgs e)
        {
            // An empty timeline must stop here, because PictureAt reads the first picture and the
            // concat list needs at least one entry.
            if (clips.Count == 0)
            {
                MessageBox.Show("Add at least one picture to the timeline first.");
                return;
            }
            if (!ValidateFrameOrder())
            {
                MessageBox.Show(GetResourceString(1542));
                return;
            }
            currentFile = audioPathTextBox.Text;
            // A web address skips the file check; it is downloaded later, on the worker.
            if (!IsRemote(currentFile) && !FileExists(currentFile))
            {
                CheckFileExists();
                return;
            }
            JArray records = null;
            if (jsonModeRadio.Checked)
            {
                // A parse error and valid JSON that is not an array both leave records null, so
                // one message covers both cases.
                try
                {
                    records = ParseJson(jsonInput.Text) as JArray;
                }
                catch (JsonException)
                {
                }
                if (records == null)
                {
                    MessageBox.Show("The frames must be a JSON array of records.");
                    return;
                }
            }
            BackgroundWorker worker = new BackgroundWorker();
            // The delegate captures records, so the worker uses the array parsed here rather than
            // reading jsonInput again.
            AttachDoWork(worker, new DoWorkEventHandler(delegate { GenerateVideo(records); }));
            // The completion handler is attached before the worker starts, so it also runs when
            // GenerateVideo returns early or catches an error.
            worker.RunWorkerCompleted += BuildSummaryText;
            StartBackgroundWork(worker);
        }

        private static bool IsRemote(string path)
        {
            // Only http and https, in any letter case, count as remote; any other text is handled
            // as a local path.
            return path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs on the worker: saves one picture for each clip and, by the checked mode, for each
        /// JSON record or frame, then encodes them with the input's sound into an MP4 at outputName.
        /// </summary>
        private void GenerateVideo(JArray records)
        {
            SetControlsEnabled(false);
            try
            {
                // The folder and the three collections are emptied so that picture names restart
                // at picture0 and the concat list holds only this run's pictures.
                DeleteDirectoryTree(workingFolder);
                Directory.CreateDirectory(workingFolder);
                ClearStringIntDictionary(indexByName);
                ClearIntRecordDictionary(framesByIndex);
                frameIndices.Clear();
                VideoTask input = new VideoTask();
                if (IsRemote(currentFile))
                {
                    SetEntityUrl(input, currentFile);
                    SetEntityName(input, GetBaseName(currentFile));
                    input.SetTargetPath(workingFolder);
                    AppendLog("Downloading " + currentFile);
                    // On a failed download the method returns at once; the finally block still
                    // re-enables the controls, and nothing is encoded.
                    if (!TryDownload(input))
                    {
                        AppendLog("The download of " + currentFile + " failed.");
                        return;
                    }
                }
                else
                {
                    input.SetSourcePath(currentFile);
                }
                ProcessVideo(input);
                // Truncated to whole seconds: a 4.02 s input gives 4, which the trim filter and -t
                // below use as the video's length.
                durationSeconds = (int)GetMediaDuration(input).TotalSeconds;
                AppendLog("Input " + GetTaskSourcePath(input) + ": " + durationSeconds + " s");

                List<KeyValuePair<int, Bitmap>> pictures = new List<KeyValuePair<int, Bitmap>>();
                foreach (VideoItem clip in clips)
                {
                    // Every clip's picture is saved at its own start second, and the list keeps
                    // the pictures in clip order for PictureAt.
                    pictures.Add(new KeyValuePair<int, Bitmap>(clip.Index, LoadPicture(clip)));
                    SavePicture(pictures[pictures.Count - 1].Value, clip.Index);
                }
                if (IsChecked(jsonModeRadio))
                {
                    foreach (JObject record in records)
                    {
                        ApiResponse frame = new ApiResponse();
                        SetRecordId(frame, (int)(JToken)GetJsonProperty(record, "id"));
                        SetRecordTimeOffset(frame, (int)(JToken)GetJsonProperty(record, "timeoff"));
                        SetRecordFragments(frame, GetJsonProperty(record, "fragments"));
                        SetRecordCommand(frame, (string)(JToken)GetJsonProperty(record, "cmd"));
                        // A repeated id replaces the record in framesByIndex but is added to
                        // frameIndices a second time.
                        framesByIndex[frame.Id] = frame;
                        frameIndices.Add(frame.Id);
                        // A copy, so the lines drawn for one record do not change the clip's
                        // picture that other records also use.
                        Bitmap bitmap = new Bitmap(PictureAt(pictures, frame.GetTimeOffset()));
                        Graphics graphics = (Graphics)CreateGraphics(bitmap);
                        JArray points = (JArray)GetRecordFragments(frame);
                        // Points are flat x, y pairs joined in turn. For [0, 360, 1280, 360] the
                        // count is 4, so i = 2 draws (0,360) to (1280,360) and i = 4 stops. Fewer
                        // than four values draw nothing, and an odd last value is ignored.
                        for (int i = 2; i + 1 < CountJsonItems(points); i += 2)
                        {
                            DrawLineSegment(graphics, borderPen, new Point((int)points[i - 2], (int)points[i - 1]), new Point((int)points[i], (int)points[i + 1]));
                        }
                        DisposeGraphics(graphics);
                        SavePicture(bitmap, frame.GetTimeOffset());
                    }
                }
                else if (IsChecked(drawModeRadio))
                {
                    foreach (VideoItem item in outputItems)
                    {
                        // A frame without a thumbnail falls back to the picture of the clip that
                        // is showing at its second.
                        SavePicture((Bitmap)GetItemThumbnail(item) ?? PictureAt(pictures, item.Index), item.Index);
                    }
                }

                // Each picture is shown up to the next one's second, the first from 0 and the last
                // up to the input's end. A picture that another replaces at the same second gets no
                // time. The last is named again at the end, so that the fps filter repeats it up to
                // there before trim cuts the video at the input's length.
                List<KeyValuePair<string, int>> ordered = indexByName.OrderBy(pair => pair.Value).ToList();
                // OrderBy keeps pictures with equal seconds in the order they were saved, so the
                // later-saved one is the one that is shown. Example: clips at 0 and 2 with a 4 s
                // input give picture0 for 2 s, then picture1 for 2 s, and picture1 is named once
                // more.
                StringBuilder list = new StringBuilder("ffconcat version 1.0\n");
                string last = null;
                for (int i = 0; i < ordered.Count; i++)
                {
                    // The first entry starts at 0 even when its own second is later, so the video
                    // never opens without a picture.
                    int start = i == 0 ? 0 : ordered[i].Value;
                    int end = i + 1 < ordered.Count ? ordered[i + 1].Value : durationSeconds;
                    if (end > start)
                    {
                        last = ordered[i].Key;
                        list.AppendFormat("file '{0}'\nduration {1}\n", last, end - start);
                    }
                }
                list.AppendFormat("file '{0}'\n", last);
                string listPath = Path.Combine(workingFolder, "pictures.txt");
                File.WriteAllText(listPath, list.ToString());

                AppendLog("Encoding " + outputName);
                // -safe 0 turns off the concat demuxer's file-name check. The list's plain names
                // resolve against its own folder, workingFolder. 1:a? maps the input's audio only
                // if there is any. -f mp4 sets the container, since outputName need not end in
                // .mp4.
                string cmd = string.Format("-y -f concat -safe 0 -i \"{0}\" -i \"{1}\" -map 0:v -map 1:a? -vf fps=25,trim=duration={2},format=yuv420p -c:v libx264 -c:a aac -t {2} -f mp4 \"{3}\"",
                    listPath, GetTaskSourcePath(input), durationSeconds, outputName);
                FfmpegRunner runner = new FfmpegRunner(new VideoTask[] { input }, (task, state, progress) => AppendLog(state + " " + progress), durationSeconds);
                RunEncoder(runner, cmd);
                AppendLog("Written " + outputName);
            }
            catch (Exception ex)
            {
                // A picture that fails to load ends the run here, before the encoder starts, so no
                // output file is made; only the exception's message reaches the log.
                AppendLog(ex.Message);
            }
            finally
            {
                SetControlsEnabled(true);
            }
        }

        /// <summary>
        /// A clip's picture, from its file or fetched over HTTP for a pasted URL, scaled to the
        /// frame size.
        /// </summary>
        private Bitmap LoadPicture(VideoItem clip)
        {
            // A local file: its image is disposed after scaling, since GDI+ holds a file open for
            // as long as an image read from it lives.
            if (GetItemDownloadTask(clip) == DownloadTask.None)
            {
                Image image = (Image)LoadImageFile(GetItemUrl(clip));
                Bitmap bitmap = new Bitmap(image, frameWidth, frameHeight);
                DisposeImage(image);
                return bitmap;
            }
            HttpContext context = new HttpContext();
            try
            {
                HttpHelper.Execute(context, GetResourceString(2808), (string)GetItemUrl(clip));
                using (Stream stream = (Stream)OpenResponseStream(GetHttpResponse(context)))
                using (Image image = (Image)LoadImageStream(stream))
                {
                    // The scaled copy is made while the stream is still open, because an image
                    // read from a stream needs that stream; the copy does not.
                    return new Bitmap(image, frameWidth, frameHeight);
                }
            }
            finally
            {
                // The context is cleared whether the fetch succeeded or threw.
                ClearHttpContext(context);
            }
        }

        /// <summary>
        /// The picture of the last clip that starts at or before the second, else the first clip's.
        /// </summary>
        private static Bitmap PictureAt(List<KeyValuePair<int, Bitmap>> pictures, int second)
        {
            // Starts from the first picture, so a second before every clip's start still gets one.
            // The loop stops at the first clip that starts later, so it relies on clips being in
            // ascending start order. With clips at 0 and 2, second 1 gives the first picture and
            // second 2 the second; among clips with the same start, the later one wins.
            Bitmap shown = pictures[0].Value;
            foreach (KeyValuePair<int, Bitmap> picture in pictures)
            {
                if (picture.Key > second)
                {
                    break;
                }
                shown = picture.Value;
            }
            return shown;
        }

        private void SavePicture(Bitmap bitmap, int second)
        {
            // Names follow the count (picture0.png, picture1.png and so on), and indexByName keeps
            // each name's start second for the concat list.
            string name = "picture" + indexByName.Count + ".png";
            bitmap.Save(Path.Combine(workingFolder, name), ImageFormat.Png);
            indexByName.Add(name, second);
            AppendLog(name + ": from " + second + " s");
        }
    }
}
