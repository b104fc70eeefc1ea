/*
 * Event handlers for a form that builds a list of output items (outputItems), loads a frame
 * thumbnail for an item, keeps the tab selection and three radio buttons in step, and picks an
 * output path. Items come from a duration typed as hours, minutes and seconds, or are copied from
 * clips. LoadFrameImage gives each item the source of the last clip at or before its Index, reads
 * the image from a file or over HTTP, shows it in a DrawImage window, and retries on failure.
 * AppendLog and SetControlsEnabled can be called from any thread. The rest are static helpers that
 * cast an object argument to a control type and set one property or call one method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Segments;

namespace videoGenerator {
    public partial class Form1 : Form {
        /// <summary>
        /// Adds one log entry followed by the separator string. BuildSummaryText splits on that
        /// same separator.
        /// </summary>
        private void AppendLog(string line) {
            // marshal to the UI thread when needed
            if (logTextBox.InvokeRequired) {
                Action append = delegate {
                    AppendLog(line);
                };
                // Invoke blocks the caller until the UI thread has run the delegate. The delegate
                // calls AppendLog again, and there InvokeRequired is false.
                logTextBox.Invoke(append);
                return;
            }
            logTextBox.AppendText(line + GetResourceString(1816));
        }

        /// <summary>
        /// Index holds the total duration in seconds. LoadFrameImage compares it with clip Index
        /// values to choose a source.
        /// </summary>
        private void AddDurationItem(object sender, EventArgs e) {
            VideoItem item = new VideoItem();
            // Id is 1-based and follows the list length. It is not renumbered when items are
            // removed, so gaps or duplicates can appear.
            item.Id = outputItems.Count + 1;
            // Example: 1 hour, 2 minutes and 3 seconds give 3600 + 120 + 3 = 3723. The sum is cast
            // to int.
            item.Index = (int)(hoursUpDown.Value * 3600 + minutesUpDown.Value * 60 + secondsBox.Value);
            outputItems.Add(item);
        }

        /// <summary>
        /// Sets item's thumbnail on every path: the loaded frame scaled to frameWidth x frameHeight, or
        /// a blank bitmap of that size when loading fails. attempt counts retries and starts at 0.
        /// </summary>
        private void LoadFrameImage(VideoItem item, int attempt = 0) {
            Bitmap bitmap = null;
            Image image = null;
            // Each attempt makes its own context, so a retry starts without the previous response.
            HttpContext context = new HttpContext();
            try {
                try {
                    // take the source of the last clip that starts before this item
                    for (int i = 0; i < clips.Count; i++) {
                        // Relies on clips being ordered by start time. An item before every clip
                        // keeps its own Url and download task, and one past the last clip takes
                        // the last clip's source.
                        if (clips[i].Index > item.Index) {
                            break;
                        }
                        item.Url = clips[i].Url;
                        item.SetDownloadTask(clips[i].GetDownloadTask());
                    }
                    // A download task of 0 (DownloadTask.None) reads a local file. Any other value downloads item.Url.
                    if (item.GetDownloadTask() == 0) {
                        // The file stays locked while image is alive. The finally block releases
                        // it.
                        image = Image.FromFile(item.Url);
                        // The Bitmap constructor draws a scaled copy of image, so bitmap outlives
                        // the disposal of image in the finally block.
                        bitmap = new Bitmap(image, frameWidth, frameHeight);
                    } else {
                        // The response is read back from context. Any failure here, or in reading
                        // the stream, goes to the catch block.
                        HttpHelper.Execute(context, GetResourceString(2808), item.Url, null, null);
                        Stream stream = context.Response.GetResponseStream();
                        image = Image.FromStream(stream);
                        bitmap = new Bitmap(image, frameWidth, frameHeight);
                        // The stream is closed only after the scaled copy exists. Image.FromStream
                        // needs its stream open while the image is used.
                        stream.Close();
                        stream.Dispose();
                    }
                    // Show returns at once, so the finally block runs while the DrawImage window
                    // is still open. An exception from this window also reaches the catch block.
                    Show();
                    videoGenerator.forms.DrawImage drawImage = new videoGenerator.forms.DrawImage(bitmap);
                    drawImage.StartPosition = FormStartPosition.CenterParent;
                    drawImage.Show();
                    drawImage.Activate();
                } catch {
                    // retry a few times
                    if (attempt < 5) {
                        // The image and context are released before recursing. The finally block
                        // below releases them again; HttpHelper.Clear tolerates a second call.
                        if (image != null) {
                            image.Dispose();
                        }
                        HttpHelper.Clear(context);
                        // The recursive attempt, including its own finally block, runs to the end
                        // before this frame's finally block. Trace of six failures: attempts 0 to
                        // 4 each recurse and leave bitmap null. Attempt 5 does not recurse, so its
                        // exception is swallowed and it sets the blank thumbnail.
                        LoadFrameImage(item, attempt + 1);
                    }
                }
            } finally {
                // This also runs after a success, where it releases only the decoded source image.
                if (image != null) {
                    image.Dispose();
                }
                HttpHelper.Clear(context);
                // A failed attempt leaves bitmap null. One that retried leaves item's thumbnail to its
                // retry; only the last attempt sets a blank one.
                if (bitmap != null) {
                    item.SetThumbnail(bitmap);
                } else if (attempt >= 5) {
                    item.SetThumbnail(new Bitmap(frameWidth, frameHeight));
                }
            }
        }

        /// <summary>
        /// Items left in the list keep their Ids.
        /// </summary>
        private void RemoveSelectedItems(object sender, EventArgs e) {
            if (frameGrid.SelectedRows.Count <= 0) {
                return;
            }
            DataGridViewSelectedRowCollection rows = frameGrid.SelectedRows;
            foreach (DataGridViewRow row in rows) {
                outputItems.Remove(row.DataBoundItem as VideoItem);
            }
        }

        /// <summary>
        /// After this, the next item added gets Id 1 again.
        /// </summary>
        private void ClearOutputItems(object sender, EventArgs e) {
            outputItems.Clear();
        }

        private void CopyItemsToOutput(object sender, EventArgs e) {
            // Copies keep the order of clips and get consecutive Ids. Example: with 2 items
            // already listed and 3 clips, the copies get Ids 3, 4 and 5.
            foreach (VideoItem clip in clips) {
                VideoItem item = new VideoItem();
                // The download task is not copied, so each copy keeps the default from VideoItem. Id
                // continues from the current length of outputItems.
                item.Index = clip.Index;
                item.Url = clip.Url;
                item.Id = outputItems.Count + 1;
                outputItems.Add(item);
            }
        }

        private void ShowFirstTab(object sender, EventArgs e) {
            // CheckedChanged comes for the radio being unchecked too; only the checked one picks
            // its tab, or the two would switch tabs back and forth through SyncRadioChecks.
            if (firstRadio.Checked) {
                mainTabControl.SelectedIndex = 0;
            }
        }

        private void ShowSecondTab(object sender, EventArgs e) {
            if (jsonModeRadio.Checked) {
                mainTabControl.SelectedIndex = 1;
            }
        }

        private void ShowThirdTab(object sender, EventArgs e) {
            if (drawModeRadio.Checked) {
                mainTabControl.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// A tab index other than 0, 1 or 2 leaves the radios as they are.
        /// </summary>
        private void SyncRadioChecks(object sender, EventArgs e) {
            switch (mainTabControl.SelectedIndex) {
                case 0:
                    firstRadio.Checked = true;
                    break;
                case 1:
                    jsonModeRadio.Checked = true;
                    break;
                case 2:
                    drawModeRadio.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// If the dialog is cancelled, the text box and outputName keep their values. After OK,
        /// both hold the chosen path.
        /// </summary>
        private void BrowseOutputPath(object sender, EventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = GetResourceString(2966);
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }
            outputPathTextBox.Text = dialog.FileName;
            outputName = outputPathTextBox.Text;
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected. HandleCellClick treats the value 1 as a
        /// reason not to load any frame.
        /// </summary>
        private void CaptureSourceIndex(object sender, EventArgs e) {
            currentFrame = audioFormatComboBox.SelectedIndex;
        }

        /// <summary>
        /// The currentFrame check comes before the column check, so with value 1 the message
        /// appears for a click on any cell. Using row.Index to index outputItems relies on the grid
        /// rows being in the same order as outputItems.
        /// </summary>
        private void HandleCellClick(object sender, DataGridViewCellEventArgs e) {
            if (currentFrame == 1) {
                MessageBox.Show(GetResourceString(2990));
                return;
            }
            if (e.ColumnIndex != 2) {
                return;
            }
            DataGridViewRow row = frameGrid.CurrentRow;
            if (row == null) {
                return;
            }
            VideoItem item = outputItems[row.Index];
            if (item != null) {
                LoadFrameImage(item, 0);
            }
        }

        /// <summary>
        /// The summary holds a line built from workingFolder, then one formatted entry per pair in
        /// indexByName, in dictionary order.
        /// </summary>
        private void BuildSummaryText(object sender, EventArgs e) {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(GetResourceString(1880), workingFolder);
            foreach (KeyValuePair<string, int> pair in indexByName) {
                builder.AppendFormat(GetResourceString(3014), pair.Key, pair.Value);
            }
            // The text is split on the same line separator that AppendLog appends to each
            // entry.
            string[] lines = builder.ToString().Split(new string[] { GetResourceString(1816) }, StringSplitOptions.None);
            // Example: if the split gives five pieces, lines[2] is appended. With fewer than three
            // pieces, nothing more is added.
            if (lines.Length >= 3) {
                builder.AppendFormat(GetResourceString(3032), lines[lines.Length - 3]);
            }
            MessageBox.Show(builder.ToString());
        }

        /// <summary>
        /// logTextBox is not in this set, so the log can still be selected and read while the other
        /// controls are disabled.
        /// </summary>
        private void SetControlsEnabled(bool enabled) {
            // marshal to the UI thread when needed
            if (InvokeRequired) {
                Action update = delegate {
                    SetControlsEnabled(enabled);
                };
                Invoke(update);
                return;
            }
            outputBrowseButton.Enabled = enabled;
            generateButton.Enabled = enabled;
            browseToolButton.Enabled = enabled;
            pasteToolButton.Enabled = enabled;
            generateToolButton.Enabled = enabled;
            clearToolButton.Enabled = enabled;
            firstRadio.Enabled = enabled;
            jsonModeRadio.Enabled = enabled;
            drawModeRadio.Enabled = enabled;
            mainTabControl.Enabled = enabled;
            addFrameButton.Enabled = enabled;
            copyClipsButton.Enabled = enabled;
            removeFramesButton.Enabled = enabled;
            clearFramesButton.Enabled = enabled;
            audioFormatComboBox.Enabled = enabled;
        }

        /// <summary>
        /// sender is not used. Ctrl+A selects the log text whichever control raised the event.
        /// </summary>
        private void HandleKeyDown(object sender, KeyEventArgs e) {
            // Ctrl+A selects all text
            if (e.Control && e.KeyCode == Keys.A) {
                logTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Same steps as BrowseOutputPath, with the same filter and the same effect on outputName.
        /// </summary>
        private void SaveOutputPath(object sender, EventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = GetResourceString(2966);
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }
            outputPathTextBox.Text = dialog.FileName;
            outputName = outputPathTextBox.Text;
        }

        /// <summary>
        /// Process.Start receives whatever the resource string holds. Its result is not kept.
        /// </summary>
        private void ShowAbout(object sender, EventArgs e) {
            Process.Start(GetResourceString(3042));
        }

        /// <summary>
        /// It only shows a message and returns nothing, so callers go on whether or not the file
        /// exists.
        /// </summary>
        private void CheckFileExists() {
            if (!File.Exists(currentFile)) {
                MessageBox.Show(GetResourceString(3102));
            }
        }

        /// <summary>
        /// Each static helper from here on casts its object argument to the type it needs. An
        /// argument of another type throws InvalidCastException at that call.
        /// </summary>
        internal static void DisposeObject(object e) {
            ((IDisposable)e).Dispose();
        }

        /// <summary>
        /// The protected Dispose(bool) of the form can be reached because this static method is a
        /// member of Form1.
        /// </summary>
        internal static void DisposeForm(object e, bool o) {
            ((Form1)e).Dispose(o);
        }

        internal static bool AlwaysTrue() {
            return true;
        }

        internal static bool AlwaysFalse() {
            return false;
        }

        /// <summary>
        /// Wraps Type.GetTypeFromHandle and returns the Type for the handle unchanged.
        /// </summary>
        internal static Type GetTypeOf(RuntimeTypeHandle e) {
            return Type.GetTypeFromHandle(e);
        }

        /// <summary>
        /// Calls BeginInit through ISupportInitialize.
        /// </summary>
        internal static void BeginInitialize(object e) {
            ((ISupportInitialize)e).BeginInit();
        }

        internal static void SuspendLayoutOfControl(object e) {
            ((Control)e).SuspendLayout();
        }

        /// <summary>
        /// Does the same as SuspendLayoutOfControl.
        /// </summary>
        internal static void SuspendLayoutOfBase(object e) {
            ((Control)e).SuspendLayout();
        }

        internal static void SetAutoSize(object e, bool o) {
            ((Control)e).AutoSize = o;
        }

        /// <summary>
        /// The message texts, dialog filters, log separator and second HttpHelper.Execute argument
        /// in this class all come from this lookup by number.
        /// </summary>
        internal static string GetResourceString(int e) {
            return m.ResourceStrings.atf(e);
        }

        internal static void SetFont(object e, object o) {
            ((Control)e).Font = (Font)o;
        }

        internal static void SetLocation(object e, Point o) {
            ((Control)e).Location = o;
        }

        internal static void SetName(object e, object o) {
            ((Control)e).Name = (string)o;
        }

        internal static void SetSize(object e, Size o) {
            ((Control)e).Size = o;
        }

        internal static void SetTabIndex(object e, int o) {
            ((Control)e).TabIndex = o;
        }

        internal static void SetText(object e, object o) {
            ((Control)e).Text = (string)o;
        }

        internal static void SetAllowDrop(object e, bool o) {
            ((Control)e).AllowDrop = o;
        }

        internal static void SetAnchor(object e, AnchorStyles o) {
            ((Control)e).Anchor = o;
        }

        internal static void SetColumnHeadersHeightSizeMode(object e, DataGridViewColumnHeadersHeightSizeMode o) {
            ((DataGridView)e).ColumnHeadersHeightSizeMode = o;
        }

        /// <summary>
        /// The row template is returned so that SetRowHeight can set the height the grid uses for
        /// rows it creates later.
        /// </summary>
        internal static object GetRowTemplate(object e) {
            return ((DataGridView)e).RowTemplate;
        }

        internal static void SetRowHeight(object e, int o) {
            ((DataGridViewRow)e).Height = o;
        }

        /// <summary>
        /// Used with AddControl: this returns the child collection and AddControl adds one control
        /// to it.
        /// </summary>
        internal static object GetControls(object e) {
            return ((Control)e).Controls;
        }

        internal static void AddControl(object e, object o) {
            ((Control.ControlCollection)e).Add((Control)o);
        }

        internal static void SetDock(object e, DockStyle o) {
            ((Control)e).Dock = o;
        }

        internal static void SetDropDownStyle(object e, ComboBoxStyle o) {
            ((ComboBox)e).DropDownStyle = o;
        }

        internal static void SetFormattingEnabled(object e, bool o) {
            ((ListControl)e).FormattingEnabled = o;
        }

        internal static object GetItems(object e) {
            return ((ComboBox)e).Items;
        }

        /// <summary>
        /// The argument must be an object array. The entries are appended after any items already
        /// present.
        /// </summary>
        internal static void AddItems(object e, object o) {
            ((ComboBox.ObjectCollection)e).AddRange((object[])o);
        }

        /// <summary>
        /// Each call adds one more subscription, so binding the same handler twice makes it run
        /// twice per change.
        /// </summary>
        internal static void BindSelectedIndexChanged(object e, object o) {
            ((ComboBox)e).SelectedIndexChanged += (EventHandler)o;
        }

        /// <summary>
        /// Returns the button's FlatAppearance, whose BorderSize SetBorderSize then sets.
        /// </summary>
        internal static object GetFlatAppearance(object e) {
            return ((ButtonBase)e).FlatAppearance;
        }

        internal static void SetBorderSize(object e, int o) {
            ((FlatButtonAppearance)e).BorderSize = o;
        }

        internal static void SetFlatStyle(object e, FlatStyle o) {
            ((ButtonBase)e).FlatStyle = o;
        }

        internal static void SetUseVisualStyleBackColor(object e, bool o) {
            ((ButtonBase)e).UseVisualStyleBackColor = o;
        }

        /// <summary>
        /// As with BindSelectedIndexChanged, repeated calls add the handler again.
        /// </summary>
        internal static void BindClick(object e, object o) {
            ((Control)e).Click += (EventHandler)o;
        }

        /// <summary>
        /// In WinForms, a Maximum below the current Minimum also lowers Minimum, and Value is kept
        /// within the new range.
        /// </summary>
        internal static void SetMaximum(object e, decimal o) {
            ((NumericUpDown)e).Maximum = o;
        }
    }
}
