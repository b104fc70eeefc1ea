/*
 * End-to-end tests that click the generate button and inspect the file it writes, using the ffmpeg
 * and ffprobe programs found on the path. Generate makes a 4-second tone as the input and waits
 * for the first message box. FrameAt extracts one frame at a given second to read a pixel, and
 * RedLineAt looks for a red line across the middle. Further tests cover a picture download that
 * the server refuses and an empty timeline.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Segments;
using Xunit;

namespace cvideo.Tests
{
    public class GenerationTests
    {
        private static string Ffmpeg(string arguments, string program = "ffmpeg")
        {
            // -v error keeps the output to errors, so standard output holds only the data asked
            // for, such as ffprobe's duration, and any non-zero exit fails the test.
            using (Process p = Process.Start(new ProcessStartInfo(program, "-v error " + arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        /// <summary>
        /// Sets the input to a 4-second tone and the output path, then clicks the button beside the
        /// input and waits for the summary.
        /// </summary>
        private static string Generate(FormDriver ui)
        {
            string tone = Path.Combine(ui.Folder, "tone.wav");
            // A lavfi sine source gives a 4 s, 440 Hz sound-only WAV, so the input has a duration
            // but no picture.
            Ffmpeg("-y -f lavfi -i sine=frequency=440:duration=4 \"" + tone + "\"");
            // The .video extension means the file's container has to be named by the encoder
            // arguments, not guessed from the name.
            string output = Path.Combine(ui.Folder, "out.video");
            typeof(videoGenerator.Form1).GetField("outputName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ui.Form, output);
            ui.Get<TextBox>("audioPathTextBox").Text = tone;
            ui.Get<Button>("generateButton").PerformClick();
            // Waits up to 120 s for the first message box; if it never comes, the log text becomes
            // the failure message.
            Assert.True(ui.PumpUntil(() => ui.MessageBoxes > 0, 120), ui.Get<TextBox>("logTextBox").Text);
            return output;
        }

        private static Color FrameAt(string video, double second, int x, int y)
        {
            string picture = video + second + ".png";
            // -ss placed before -i seeks in the input, and -frames:v 1 writes a single frame as a
            // PNG.
            Ffmpeg("-y -ss " + second.ToString(CultureInfo.InvariantCulture) + " -i \"" + video + "\" -frames:v 1 \"" + picture + "\"");
            // The bytes are read first, so the bitmap does not keep the PNG file open.
            using (Bitmap frame = new Bitmap(new MemoryStream(File.ReadAllBytes(picture))))
            {
                return frame.GetPixel(x, y);
            }
        }

        private static bool RedLineAt(string video, double second)
        {
            // Rows 357 to 362 at x = 640 are scanned so that the line across y = 360 is still
            // found after scaling and encoding spread it; on black, a red value above 100 counts
            // as the line.
            return Enumerable.Range(357, 6).Any(y => FrameAt(video, second, 640, y).R > 100);
        }

        [Fact]
        public void TheButtonMakesAnMp4OfThePicturesWithTheInputsLength()
        {
            using (FormDriver ui = new FormDriver())
            {
                BindingList<VideoItem> clips = ui.Get<BindingList<VideoItem>>("clips");
                // Red from second 0 and blue from 2 with a 4 s input: red fills 0 to 2 and blue 2
                // to 4, so seconds 1 and 3 are read.
                clips.Add(new VideoItem { Url = ui.Picture("red.png", Color.Red), Index = 0, Id = 1 });
                clips.Add(new VideoItem { Url = ui.Picture("blue.png", Color.Blue), Index = 2, Id = 2 });

                string output = Generate(ui);

                double length = double.Parse(Ffmpeg("-show_entries format=duration -of csv=p=0 \"" + output + "\"", "ffprobe"), CultureInfo.InvariantCulture);
                // A small tolerance around 4 s allows for how the container rounds its duration.
                Assert.InRange(length, 3.96, 4.04);
                Assert.True(FrameAt(output, 1, 640, 360).R > 200);
                Color late = FrameAt(output, 3, 640, 360);
                Assert.True(late.B > 200 && late.R < 50, late.ToString());
            }
        }

        [Fact]
        public void JsonRecordsDrawTheirPointsFromTheirSecond()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Get<BindingList<VideoItem>>("clips").Add(new VideoItem { Url = ui.Picture("black.png", Color.Black), Index = 0, Id = 1 });
                ui.Get<RadioButton>("jsonModeRadio").Checked = true;
                // One record from second 1 with a horizontal line across the 1280-pixel frame at y
                // = 360, so the line must be missing at 0.5 s and present at 2 s.
                ui.Get<TextBox>("jsonInput").Text = "[{\"id\": 1, \"timeoff\": 1, \"fragments\": [0, 360, 1280, 360], \"cmd\": \"line\"}]";

                string output = Generate(ui);

                Assert.False(RedLineAt(output, 0.5));
                Assert.True(RedLineAt(output, 2));
            }
        }

        [Fact]
        public void DrawnFramesAppearFromTheirSecond()
        {
            using (FormDriver ui = new FormDriver())
            {
                FrameWindowTests.ClipAndFrame(ui, Color.Black);
                FrameWindowTests.ClickThirdColumn(ui);
                // A drag from the left edge to 0.99 of the width, halfway down, draws across the
                // frame at second 2, so the line is missing at 1 s and present at 3 s.
                FrameWindowTests.Drag(0, 0.5f, 0.99f, 0.5f);

                string output = Generate(ui);

                Assert.False(RedLineAt(output, 1));
                Assert.True(RedLineAt(output, 3));
            }
        }

        [Fact]
        public void APictureThatTheServerRefusesStopsWithTheServersAnswer()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The server answers once with 404; the log is expected to hold "(404)", and no
                // output file may be written.
                VideoItem clip = new VideoItem { Url = FormDriver.Serve(ui.Picture("red.png", Color.Red), 404), Index = 0, Id = 1 };
                clip.SetDownloadTask(DownloadTask.Download);
                ui.Get<BindingList<VideoItem>>("clips").Add(clip);

                string output = Generate(ui);

                Assert.Contains("(404)", ui.Get<TextBox>("logTextBox").Text);
                Assert.False(File.Exists(output));
            }
        }

        [Fact]
        public void WithoutClipsNothingIsMade()
        {
            using (FormDriver ui = new FormDriver())
            {
                // With no clips, the first check in BeginGeneration shows a single message box.
                ui.Get<Button>("generateButton").PerformClick();

                Assert.Equal(1, ui.MessageBoxes);
                Assert.False(File.Exists(ui.Get<string>("outputName")));
                // The folder named by resource string 1466 under the test folder must exist and
                // stay empty.
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(ui.Folder, m.ResourceStrings.atf(1466))));
            }
        }
    }
}
