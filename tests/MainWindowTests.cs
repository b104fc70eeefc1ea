/*
 * Drives the main window end to end through FormDriver. Each test opens a new driver in a using
 * block and fetches controls and backing lists by member name with Get. It then acts by clicking
 * buttons, setting values or raising handlers, and checks the bound lists and controls. The clips
 * list is the input side, filled by drag and drop or paste; outputItems is the frame list fed from
 * it in draw mode. Each test builds and disposes its own driver, so no state carries from one test
 * to the next.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Segments;
using Xunit;

namespace cvideo.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void LoadCreatesTheWorkingFolderAndShowsTheDefaultOutputPath()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The working folder must exist under the driver's Folder, combined with
                // m.ResourceStrings.atf(1466), as soon as the form has loaded, before any user
                // action.
                Assert.True(Directory.Exists(Path.Combine(ui.Folder, m.ResourceStrings.atf(1466))));
                // The default output path is the application's base directory combined with
                // m.ResourceStrings.atf(1494); both the text box and the outputName field must
                // hold that same string.
                string output = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m.ResourceStrings.atf(1494));
                Assert.Equal(output, ui.Get<TextBox>("outputPathTextBox").Text);
                Assert.Equal(output, ui.Get<string>("outputName"));
            }
        }

        [Fact]
        public void DroppedFilesBecomeNumberedLocalClips()
        {
            using (FormDriver ui = new FormDriver())
            {
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { "/pictures/a.png", "/pictures/b.png" });
                DataGridView grid = ui.Get<DataGridView>("clipGrid");
                // OnDragDrop is raised directly with a FileDrop payload because a test has no real
                // drag gesture; key state and coordinates are zero, and the allowed and chosen
                // effects are both All.
                FormDriver.Raise(grid, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

                BindingList<VideoItem> clips = ui.Get<BindingList<VideoItem>>("clips");
                Assert.Equal(2, clips.Count);
                // Dropped files keep their drop order, so b.png, dropped second, lands at position
                // 1.
                Assert.Equal("/pictures/b.png", clips[1].Url);
                // Index is the zero-based position (1) while Id counts from one (2), so for
                // dropped clips the two differ by one.
                Assert.Equal(1, clips[1].Index);
                Assert.Equal(2, clips[1].Id);
                // Local files are not scheduled for download, unlike the pasted URLs in the next
                // test.
                Assert.Equal(DownloadTask.None, clips[1].GetDownloadTask());
                // The grid row count confirms the binding shows every clip added to the list.
                Assert.Equal(2, grid.Rows.Count);
            }
        }

        [Fact]
        public void PastedLinesBecomeClipsToDownload()
        {
            using (FormDriver ui = new FormDriver())
            {
                string separator = m.ResourceStrings.atf(1816);
                // The separator appears twice, leaving an empty entry between the two URLs; the
                // count of 2 below shows that empty entries are skipped rather than turned into
                // clips.
                Clipboard.SetText("http://127.0.0.1/a.png" + separator + separator + "http://127.0.0.1/b.png");
                ui.Get<ToolStripButton>("pasteToolButton").PerformClick();

                BindingList<VideoItem> clips = ui.Get<BindingList<VideoItem>>("clips");
                Assert.Equal(2, clips.Count);
                Assert.Equal("http://127.0.0.1/b.png", clips[1].Url);
                // Pasted entries are marked for download, in contrast to the dropped local files
                // above.
                Assert.Equal(DownloadTask.Download, clips[0].GetDownloadTask());
            }
        }

        [Fact]
        public void TimeBoxesCarryAndTheAddButtonAppendsAFrameAtThatSecond()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Draw mode is switched on before the frame buttons are used.
                ui.Get<RadioButton>("drawModeRadio").Checked = true;
                NumericUpDown hours = ui.Get<NumericUpDown>("hoursUpDown");
                NumericUpDown minutes = ui.Get<NumericUpDown>("minutesUpDown");
                NumericUpDown seconds = ui.Get<NumericUpDown>("secondsBox");
                hours.Value = 1;
                minutes.Value = 59;
                seconds.Value = 59;
                // Setting seconds to 60 carries into the larger units: from 1:59:59 the overflow
                // rolls minutes and hours together, giving 2:00:00.
                seconds.Value = 60;
                Assert.Equal(new[] { 2m, 0m, 0m }, new[] { hours.Value, minutes.Value, seconds.Value });

                // 2:00:05 is 2*3600 + 5 = 7205 seconds, the Index the added frame must carry.
                seconds.Value = 5;
                ui.Get<Button>("addFrameButton").PerformClick();
                // Two clicks give two frames at the same second; the second gets Id 2, so Ids
                // count frames rather than seconds.
                ui.Get<Button>("addFrameButton").PerformClick();
                BindingList<VideoItem> frames = ui.Get<BindingList<VideoItem>>("outputItems");
                Assert.Equal(7205, frames[1].Index);
                Assert.Equal(2, frames[1].Id);
            }
        }

        [Fact]
        public void FramesAreCopiedFromClipsRemovedWhenSelectedAndCleared()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Get<RadioButton>("drawModeRadio").Checked = true;
                BindingList<VideoItem> clips = ui.Get<BindingList<VideoItem>>("clips");
                BindingList<VideoItem> frames = ui.Get<BindingList<VideoItem>>("outputItems");
                clips.Add(new VideoItem { Url = "/pictures/a.png", Index = 0, Id = 1 });
                clips.Add(new VideoItem { Url = "/pictures/b.png", Index = 4, Id = 2 });

                // Copying keeps each clip's Url, Index and Id unchanged in the frame list.
                ui.Get<Button>("copyClipsButton").PerformClick();
                Assert.Equal(2, frames.Count);
                Assert.Equal("/pictures/b.png", frames[1].Url);
                Assert.Equal(4, frames[1].Index);
                Assert.Equal(2, frames[1].Id);

                DataGridView grid = ui.Get<DataGridView>("frameGrid");
                grid.ClearSelection();
                // After ClearSelection only row 0 is selected, so removal must take exactly that
                // frame and leave the one with Index 4.
                grid.Rows[0].Selected = true;
                ui.Get<Button>("removeFramesButton").PerformClick();
                Assert.Equal(new[] { 4 }, new[] { frames[0].Index });

                ui.Get<Button>("copyClipsButton").PerformClick();
                // Clearing frames after a fresh copy empties the frame list but leaves the clips
                // list at its two entries.
                ui.Get<Button>("clearFramesButton").PerformClick();
                Assert.Empty(frames);
                Assert.Equal(2, clips.Count);
            }
        }

        [Fact]
        public void ToolbarClearEmptiesClipsAndFrames()
        {
            using (FormDriver ui = new FormDriver())
            {
                BindingList<VideoItem> clips = ui.Get<BindingList<VideoItem>>("clips");
                clips.Add(new VideoItem { Url = "/pictures/a.png", Index = 0, Id = 1 });
                ui.Get<RadioButton>("drawModeRadio").Checked = true;
                ui.Get<Button>("copyClipsButton").PerformClick();
                // Unlike the frame clear button, the toolbar clear empties both lists.
                ui.Get<ToolStripButton>("clearToolButton").PerformClick();
                Assert.Empty(clips);
                Assert.Empty(ui.Get<BindingList<VideoItem>>("outputItems"));
            }
        }

        [Fact]
        public void ModeRadiosAndTabsFollowEachOther()
        {
            using (FormDriver ui = new FormDriver())
            {
                TabControl tabs = ui.Get<TabControl>("mainTabControl");
                ui.Get<RadioButton>("drawModeRadio").Checked = true;
                // The radios drive the tab: draw mode selects tab 2 and JSON mode selects tab 1.
                Assert.Equal(2, tabs.SelectedIndex);
                ui.Get<RadioButton>("jsonModeRadio").Checked = true;
                Assert.Equal(1, tabs.SelectedIndex);

                // The link also runs the other way: selecting a tab checks its radio, and checking
                // draw mode this way unchecks JSON mode.
                tabs.SelectedIndex = 0;
                Assert.True(ui.Get<RadioButton>("firstRadio").Checked);
                tabs.SelectedIndex = 2;
                Assert.True(ui.Get<RadioButton>("drawModeRadio").Checked);
                Assert.False(ui.Get<RadioButton>("jsonModeRadio").Checked);
            }
        }
    }
}
