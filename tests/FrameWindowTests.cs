/*
 * Tests for the frames tab. A click on the third column of the frame grid opens a DrawImage window
 * on the frame's thumbnail, which is made from the clip showing at that second, even when that
 * picture is fetched only on a second try. The click is refused when the second item of
 * audioFormatComboBox is chosen. Dragging draws red on the thumbnail. Edited start seconds in the
 * clip grid are checked. GenerationTests reuses the helpers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Segments;
using videoGenerator.forms;
using Xunit;

namespace cvideo.Tests
{
    public class FrameWindowTests
    {
        /// <summary>
        /// A clip whose picture is one colour at second 0 and a frame at second 2, shown on the
        /// frames tab.
        /// </summary>
        internal static VideoItem ClipAndFrame(FormDriver ui, Color colour)
        {
            // The clip file is 32 by 18 pixels, so a 1280 by 720 thumbnail shows that the picture
            // was scaled to the frame size.
            ui.Get<BindingList<VideoItem>>("clips").Add(new VideoItem { Url = ui.Picture("clip.png", colour), Index = 0, Id = 1 });
            VideoItem frame = new VideoItem { Index = 2, Id = 1 };
            ui.Get<BindingList<VideoItem>>("outputItems").Add(frame);
            ui.Get<RadioButton>("drawModeRadio").Checked = true;
            return frame;
        }

        internal static void ClickThirdColumn(FormDriver ui)
        {
            DataGridView grid = ui.Get<DataGridView>("frameGrid");
            // CurrentCell is set as a real click would set it, alongside the event arguments that
            // name column 2 of row 0.
            grid.CurrentCell = grid.Rows[0].Cells[2];
            FormDriver.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, 0));
            // Pumping messages lets the newly opened window handle its creation and paint messages
            // before the test looks at it.
            Application.DoEvents();
        }

        /// <summary>
        /// Drags with the left button in the open frame window, between points given as fractions
        /// of its size.
        /// </summary>
        internal static void Drag(float fromX, float fromY, float toX, float toY)
        {
            // Single throws unless exactly one frame window is open, so a drag always goes to the
            // window that ClickThirdColumn opened.
            DrawImage window = Application.OpenForms.OfType<DrawImage>().Single();
            Size size = window.ClientSize;
            // DrawImage maps window points back in proportion, so the fractions land at the same
            // fractions of the bitmap: 0.25 of the width is x = 320 of 1280.
            FormDriver.Raise(window, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)(size.Width * fromX), (int)(size.Height * fromY), 0));
            FormDriver.Raise(window, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, (int)(size.Width * toX), (int)(size.Height * toY), 0));
        }

        [Fact]
        public void ClickOnTheThirdColumnOpensTheFrameWithTheClipsPicture()
        {
            using (FormDriver ui = new FormDriver())
            {
                VideoItem frame = ClipAndFrame(ui, Color.Blue);
                ClickThirdColumn(ui);

                Assert.Single(Application.OpenForms.OfType<DrawImage>());
                Bitmap thumbnail = frame.GetThumbnail();
                Assert.Equal(new Size(1280, 720), thumbnail.Size);
                Assert.Equal(Color.Blue.ToArgb(), thumbnail.GetPixel(640, 360).ToArgb());
            }
        }

        [Fact]
        public void APictureThatLoadsOnARetryStaysTheFramesThumbnail()
        {
            using (FormDriver ui = new FormDriver())
            {
                VideoItem frame = ClipAndFrame(ui, Color.Blue);
                VideoItem clip = ui.Get<BindingList<VideoItem>>("clips")[0];
                // The server answers 503 and then 200, so the blue picture can only arrive if the
                // fetch is tried again.
                clip.Url = FormDriver.Serve(clip.Url, 503, 200);
                clip.SetDownloadTask(DownloadTask.Download);
                ClickThirdColumn(ui);

                Assert.Single(Application.OpenForms.OfType<DrawImage>());
                Assert.Equal(Color.Blue.ToArgb(), frame.GetThumbnail().GetPixel(640, 360).ToArgb());
            }
        }

        [Fact]
        public void ClickIsRefusedWithTheSecondSourceItem()
        {
            using (FormDriver ui = new FormDriver())
            {
                VideoItem frame = ClipAndFrame(ui, Color.Blue);
                // With the second format item selected, the test expects one message box, no
                // window and no thumbnail.
                ui.Get<ComboBox>("audioFormatComboBox").SelectedIndex = 1;
                ClickThirdColumn(ui);

                Assert.Equal(1, ui.MessageBoxes);
                Assert.Empty(Application.OpenForms.OfType<DrawImage>());
                Assert.Null(frame.GetThumbnail());
            }
        }

        [Fact]
        public void DraggingDrawsRedOnTheFramesThumbnail()
        {
            using (FormDriver ui = new FormDriver())
            {
                VideoItem frame = ClipAndFrame(ui, Color.Blue);
                ClickThirdColumn(ui);
                // The line runs from (320,180) to (640,360) in the 1280 by 720 bitmap. At x = 480
                // it passes through y = 180 + 160 × 0.5625 = 270, while (480,200) is 70 pixels off
                // the line and stays blue.
                Drag(0.25f, 0.25f, 0.5f, 0.5f);

                Bitmap thumbnail = frame.GetThumbnail();
                Assert.Equal(Color.Red.ToArgb(), thumbnail.GetPixel(480, 270).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), thumbnail.GetPixel(480, 200).ToArgb());
            }
        }

        [Fact]
        public void EditedStartSecondsMustNotGoDown()
        {
            using (FormDriver ui = new FormDriver())
            {
                BindingList<VideoItem> clips = ui.Get<BindingList<VideoItem>>("clips");
                // Starts 0, 5, 5, 9: equal seconds side by side must be accepted.
                foreach (int second in new[] { 0, 5, 5, 9 })
                {
                    clips.Add(new VideoItem { Index = second, Id = clips.Count + 1 });
                }
                DataGridView grid = ui.Get<DataGridView>("clipGrid");

                grid.Rows[2].Cells[2].Value = "5";
                FormDriver.Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(2, 2));
                // Pumping for a full second gives a message box that comes late the chance to
                // appear and be counted before the test expects zero.
                ui.PumpUntil(() => false, 1);
                Assert.Equal(0, ui.MessageBoxes);

                grid.Rows[3].Cells[2].Value = "3";
                FormDriver.Raise(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(2, 3));
                // No pumping is needed here: the modal message box runs its own message loop, in
                // which the closer timer ticks, so the box is already counted when Raise returns.
                // The refused value 3 is still expected to stay in the item.
                Assert.Equal(1, ui.MessageBoxes);
                Assert.Equal(3, clips[3].Index);
            }
        }
    }
}
