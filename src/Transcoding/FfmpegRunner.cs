/*
 * Runs the bundled ffmpeg with a given argument string and turns its stderr output into progress
 * reports. Run blocks until the process exits, while each stderr line goes to
 * Out_ErrorDataReceived. That handler stores the input duration in TotalTime and the current
 * position in RunTime. ChangeStatus passes each resulting percentage to the callback once per
 * task, and a final 100 follows exit.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Jobs;

namespace Transcoding
{
    class FfmpegRunner
    {
        private long TotalTime;
        private long RunTime;
        private VideoTask[] tasks;
        private Action<VideoTask, String, String> action;

        /// <summary>
        /// totalTime seeds the duration used for percentages; a Duration line on stderr replaces
        /// it.
        /// </summary>
        public FfmpegRunner(VideoTask[] array, Action<VideoTask, String, String> action,long totalTime = 0)
        {
            this.action = action;
            this.TotalTime = totalTime;
            this.RunTime = 0;
            this.tasks = array;
        }

        public void Run(string cmd)
        {
            Process p = new Process();
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.ErrorDataReceived += new DataReceivedEventHandler(Out_ErrorDataReceived);
            p.StartInfo.FileName = EncoderPath();
            p.StartInfo.Arguments = cmd;

            p.Start();
            // ffmpeg writes its duration and progress lines to stderr, so this is the stream read
            // asynchronously.
            p.BeginErrorReadLine();
            p.WaitForExit();//等待程序执行完退出进程
            p.Close();
            p.Dispose();
            // Runs once the process has exited, whatever its exit code, so a final 100% is always
            // reported.
            ChangeStatus(100);
        }

        /// <summary>
        /// The bundled encoder beside the program.
        /// </summary>
        internal static string EncoderPath()
        {
            // Keeps the command line up to its last backslash and strips a leading quote. For
            // example, "C:\app\cvideo.exe" becomes C:\app\, then C:\app\encode\ffmpeg.exe.
            string cmdText = Environment.CommandLine;
            cmdText = cmdText.Substring(0, cmdText.LastIndexOf('\\') + 1);
            if(cmdText.Substring(0, 1) == "\"")
            {
                cmdText = cmdText.Substring(1);
            }
            return cmdText + @"encode\ffmpeg.exe";
        }

        void Out_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // The input's "Duration: 00:01:02.50, start" line and the progress lines'
            // "time=00:00:30.00" give hours, minutes, seconds and hundredths.
            string patternDuration = @"Duration: (\d+):(\d+):(\d+)\.(\d+), start";
            string secondDuration = @"time=(\d+):(\d+):(\d+)\.(\d+)";
            if (!string.IsNullOrEmpty(e.Data))
            {
                Console.WriteLine(e.Data);
                if (Regex.IsMatch(e.Data, patternDuration))
                {
                    Match matchDuration = Regex.Match(e.Data, patternDuration);
                    int hours = Convert.ToInt32((matchDuration.Groups[1].Value).Trim());
                    int minutes = Convert.ToInt32((matchDuration.Groups[2].Value).Trim());
                    int second = Convert.ToInt32((matchDuration.Groups[3].Value).Trim());
                    // The hundredths in group 4 are ignored, so 00:01:02.50 gives 62 seconds.
                    TotalTime = hours * 3600 + minutes * 60 + second;
                }
                else if (Regex.IsMatch(e.Data, secondDuration))
                {
                    Match matchTime = Regex.Match(e.Data, secondDuration);
                    int hours = Convert.ToInt32((matchTime.Groups[1].Value).Trim());
                    int minutes = Convert.ToInt32((matchTime.Groups[2].Value).Trim());
                    int second = Convert.ToInt32((matchTime.Groups[3].Value).Trim());
                    RunTime = hours * 3600 + minutes * 60 + second;

                    // With TotalTime 62 and RunTime 31 this gives 50. If TotalTime is 0, the
                    // double division gives infinity or NaN, and both fail the comparison below,
                    // so 100 is reported.
                    double percent = Math.Round((RunTime * 1.0 / TotalTime) * 100, 2);
                    ChangeStatus(percent < 100 ? percent : 100);
                }
            }
        }

        private void ChangeStatus(double percent)
        {
            for (int i = 0; i < tasks.Length; i++)
            {
                if (action != null)
                {
                    action(tasks[i], "正在下载",percent+"%");
                }
            }
        }
    }
}
