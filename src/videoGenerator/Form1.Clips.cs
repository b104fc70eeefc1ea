/*
 * Builds the main window's clip list and its two data grids, and collects clips from dropped
 * files, an open-file dialog or lines of clipboard text. Every clip is added to the clips binding
 * list with the same numbering. That list is bound to clipGrid, and outputItems is bound to
 * frameGrid, so adding or clearing items refreshes the grids without further calls. In clipGrid, a
 * double-click on column 2 starts an edit. When the edit ends, the typed number becomes the item's
 * Index, and the whole list is checked for non-decreasing order. Separate linked handlers on the
 * minute and second spinners roll 60 over into the next unit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Segments;
using Api;

namespace videoGenerator
{

    public partial class Form1 : Form
    {

        public Form1()
        {
            // RunAppStartup runs before any field is assigned, and InitializeControls runs last,
            // after the lookup collections exist.
            RunAppStartup();
            frameWidth = 1280;
            frameHeight = 720;
            // This is only a starting value; OnFormLoad overwrites outputName with the text of
            // outputPathTextBox.
            outputName = GetResourceString(1440);
            logFormat = "";
            borderPen = new Pen(GetRedColor(), 2f);
            currentFile = "";
            indexByName = new Dictionary<string, int>();
            framesByIndex = new Dictionary<int, ApiResponse>();
            frameIndices = new List<int>();
            InitializeControls();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // The working folder is a resource-named subfolder under the folder held in a
            // resource-named environment variable. It is created if missing, so later code can
            // assume it exists.
            workingFolder = (string)CombinePath(GetEnvironmentVariableValue(GetResourceString(1454)), GetResourceString(1466));
            if (!Directory.Exists(workingFolder))
            {
                Directory.CreateDirectory(workingFolder);
            }
            // This selects the first entry, so audioFormatComboBox must already hold at least one
            // item when the form loads.
            audioFormatComboBox.SelectedIndex = 0;
            // The binding lists must exist before they are assigned as DataSource below. StyleGrid
            // also turns off column auto-generation first, so only the columns from AddGridColumns
            // appear.
            clips = new BindingList<VideoItem>();
            outputItems = new BindingList<VideoItem>();
            StyleGrid(clipGrid);
            AddGridColumns(clipGrid);
            StyleGrid(frameGrid);
            AddGridColumns(frameGrid);
            clipGrid.DataSource = clips;
            frameGrid.DataSource = outputItems;
            clipGrid.DragEnter += new DragEventHandler(OnGridDragEnter);
            clipGrid.DragDrop += new DragEventHandler(ImportDroppedFiles);
            // clipGrid reacts to double-clicks, which can start an edit, while frameGrid reacts to
            // single clicks.
            AddDataGridViewCellDoubleClick(clipGrid, new DataGridViewCellEventHandler(OnGridCellClick));
            AddDataGridViewCellClick(frameGrid, new DataGridViewCellEventHandler(HandleCellClick));
            audioPathTextBox.DragEnter += new DragEventHandler(OnInputPathDragEnter);
            audioPathTextBox.DragDrop += new DragEventHandler(OnInputPathDrop);
            minutesUpDown.ValueChanged += new EventHandler(OnMinutesChanged);
            secondsBox.ValueChanged += new EventHandler(OnSecondsChanged);
            SetText(outputPathTextBox, CombinePath(GetAppDomainBaseDirectory(GetCurrentAppDomain()), GetResourceString(1494)));
            outputName = outputPathTextBox.Text;
        }

        private void OnInputPathDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path is used; any further files in the same drop are ignored.
            string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
            SetText(audioPathTextBox, path);
        }

        private void OnInputPathDragEnter(object sender, DragEventArgs e)
        {
            // Accepting only file drops means OnInputPathDrop can cast the dropped data to an
            // array of paths.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void ImportDroppedFiles(object sender, DragEventArgs e)
        {
            Array files = (Array)e.Data.GetData(DataFormats.FileDrop);
            for (int i = 0; i < files.Length; i++)
            {
                string path = files.GetValue(i).ToString();
                VideoItem item = new VideoItem();
                SetUrlItemUrl(item, path);
                // Index is the list count before the add, counting from 0, and Id is one more,
                // counting from 1. With two clips already listed, three dropped files get Index 2,
                // 3, 4 and Id 3, 4, 5.
                SetUrlItemIndex(item, clips.Count);
                SetUrlItemId(item, clips.Count + 1);
                // DownloadTask.None marks entries that are file paths, unlike clipboard lines in
                // OnImportClick, which are marked Download.
                SetUrlItemDownloadTask(item, DownloadTask.None);
                clips.Add(item);
            }
        }

        private void OnGridDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Rolls 60 seconds over into one more on minutesUpDown, so 1:59 stepped up one second
        /// becomes 2:00. This only fires if secondsBox allows the value 60. Setting minutesUpDown
        /// here raises OnMinutesChanged, which can carry again into hoursUpDown.
        /// </summary>
        private void OnSecondsChanged(object sender, EventArgs e)
        {
            if (secondsBox.Value == 60m)
            {
                // Seconds are reset before minutes are raised. The reset raises ValueChanged
                // again, but at 0 the test fails, so the handler does not loop.
                secondsBox.Value = 0m;
                minutesUpDown.Value = minutesUpDown.Value + 1;
            }
        }

        /// <summary>
        /// Same carry one level up: at 60, minutesUpDown resets to 0 and hoursUpDown gains one.
        /// It can be reached from OnSecondsChanged, so 0:59:59 plus one second ends as 1:00:00.
        /// </summary>
        private void OnMinutesChanged(object sender, EventArgs e)
        {
            if (minutesUpDown.Value == 60m)
            {
                // As with seconds, the reset to 0 re-enters this handler harmlessly before the
                // hour is raised.
                minutesUpDown.Value = 0m;
                hoursUpDown.Value = hoursUpDown.Value + 1;
            }
        }

        private void StyleGrid(DataGridView grid)
        {
            // With auto-generation off, binding a list of VideoItem adds no columns of its own;
            // only the columns from AddGridColumns are shown.
            SetDataGridViewAutoGenerateColumns(grid, false);
            SetDataGridViewAllowUserToAddRows(grid, false);
            SetDataGridViewAllowUserToDeleteRows(grid, false);
            SetDataGridViewAllowUserToResizeColumns(grid, true);
            SetDataGridViewAllowUserToResizeRows(grid, false);
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            SetDataGridViewBackgroundColor(grid, GetWhiteColor());
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            SetColumnHeadersHeightSizeMode(grid, DataGridViewColumnHeadersHeightSizeMode.DisableResizing);
            grid.ColumnHeadersHeight = 30;
            SetDataGridViewMultiSelect(grid, true);
            // The grid must not be read-only for BeginEdit in OnGridCellClick to succeed.
            // EditProgrammatically, set below, still keeps typing or clicking from opening an
            // editor by itself.
            SetDataGridViewReadOnly(grid, false);
            SetDataGridViewRowHeadersVisible(grid, false);
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SetDataGridViewEnableHeadersVisualStyles(grid, true);
            SetDataGridViewColumnHeadersVisible(grid, true);
            grid.EditMode = DataGridViewEditMode.EditProgrammatically;
            // Both grids route CellEndEdit to OnGridCellFormatting, so any finished edit is parsed
            // as an Index.
            AddDataGridViewCellEndEdit(grid, new DataGridViewCellEventHandler(OnGridCellFormatting));
        }

        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            // Only the third column added by AddGridColumns, at position 2, becomes editable.
            // Reordering those columns changes which field a double-click edits.
            if (e.ColumnIndex == 2)
            {
                grid.BeginEdit(true);
            }
        }

        private void OnGridCellFormatting(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            object value = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (value == null)
            {
                // An emptied cell shows a message, and the item keeps its previous Index.
                MessageBox.Show(GetResourceString(1518));
                return;
            }
            try
            {
                string text = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                // If the text is not a whole number, int.Parse throws, and the empty catch below
                // discards it. The Index then stays unchanged and no message is shown.
                int index = int.Parse(text);
                DataGridViewRow row = grid.Rows[e.RowIndex];
                VideoItem item = row.DataBoundItem as VideoItem;
                SetUrlItemIndex(item, index);
                // The order check covers the clips list as a whole, after this row's new Index is
                // stored. An out-of-order value is kept; the user is only warned.
                bool valid = ValidateFrameOrder();
                if (!valid)
                {
                    MessageBox.Show(GetResourceString(1542));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// True while the clips' start seconds do not go down from one row to the next, which
        /// LoadFrameImage relies on.
        /// </summary>
        private bool ValidateFrameOrder()
        {
            // Each Index is compared with the one before it, and equal neighbours pass. Indices 0,
            // 2, 2, 5 return true, while 0, 3, 1 return false at i = 2. An empty or single-item
            // list returns true.
            for (int i = 1; i < clips.Count; i++)
            {
                if (clips[i].Index < clips[i - 1].Index)
                {
                    return false;
                }
            }
            return true;
        }

        private void AddGridColumns(DataGridView grid)
        {
            // The grid whose Name matches this resource gets four columns; any other grid gets
            // three. The first column and the column bound to property 1630 are shared by both
            // sets.
            if (grid.Name == GetResourceString(44))
            {
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    SetDataGridViewColumnDataPropertyName(c, GetResourceString(1560));
                    SetDataGridViewColumnHeaderText(c, GetResourceString(1568));
                    // Unlike the other columns, this one is named after its header text rather
                    // than its bound property, so lookups by name must use that resource.
                    SetDataGridViewColumnName(c, GetResourceString(1568));
                    c.FillWeight = 100f;
                    DataGridViewCellStyle cstyle = new DataGridViewCellStyle();
                    cstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    cstyle.WrapMode = DataGridViewTriState.True;
                    c.DefaultCellStyle = cstyle;
                    grid.Columns.Add(c);
                }
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    SetDataGridViewColumnDataPropertyName(c, GetResourceString(1576));
                    SetDataGridViewColumnHeaderText(c, GetResourceString(1586));
                    SetDataGridViewColumnName(c, GetResourceString(1576));
                    // In Fill mode, widths follow FillWeight relative to the total. Here that is
                    // 100 + 556 + 120 + 120 = 896, so this column takes about 556/896, or roughly
                    // 62%, of the width.
                    c.FillWeight = 556f;
                    DataGridViewCellStyle cstyle = new DataGridViewCellStyle();
                    cstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    cstyle.WrapMode = DataGridViewTriState.True;
                    c.DefaultCellStyle = cstyle;
                    grid.Columns.Add(c);
                }
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    SetDataGridViewColumnDataPropertyName(c, GetResourceString(1598));
                    SetDataGridViewColumnHeaderText(c, GetResourceString(1612));
                    SetDataGridViewColumnName(c, GetResourceString(1598));
                    c.FillWeight = 120f;
                    DataGridViewCellStyle cstyle = new DataGridViewCellStyle();
                    cstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    cstyle.WrapMode = DataGridViewTriState.True;
                    c.DefaultCellStyle = cstyle;
                    grid.Columns.Add(c);
                }
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    SetDataGridViewColumnDataPropertyName(c, GetResourceString(1630));
                    SetDataGridViewColumnHeaderText(c, GetResourceString(1650));
                    SetDataGridViewColumnName(c, GetResourceString(1630));
                    c.FillWeight = 120f;
                    DataGridViewCellStyle cstyle = new DataGridViewCellStyle();
                    cstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    cstyle.WrapMode = DataGridViewTriState.True;
                    c.DefaultCellStyle = cstyle;
                    grid.Columns.Add(c);
                }
            }
            else
            {
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    SetDataGridViewColumnDataPropertyName(c, GetResourceString(1560));
                    SetDataGridViewColumnHeaderText(c, GetResourceString(1568));
                    SetDataGridViewColumnName(c, GetResourceString(1568));
                    c.FillWeight = 100f;
                    DataGridViewCellStyle cstyle = new DataGridViewCellStyle();
                    cstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    cstyle.WrapMode = DataGridViewTriState.True;
                    c.DefaultCellStyle = cstyle;
                    grid.Columns.Add(c);
                }
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    SetDataGridViewColumnDataPropertyName(c, GetResourceString(1630));
                    SetDataGridViewColumnHeaderText(c, GetResourceString(1664));
                    SetDataGridViewColumnName(c, GetResourceString(1630));
                    c.FillWeight = 120f;
                    DataGridViewCellStyle cstyle = new DataGridViewCellStyle();
                    cstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    cstyle.WrapMode = DataGridViewTriState.True;
                    c.DefaultCellStyle = cstyle;
                    grid.Columns.Add(c);
                }
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    SetDataGridViewColumnDataPropertyName(c, GetResourceString(1680));
                    SetDataGridViewColumnHeaderText(c, GetResourceString(1692));
                    SetDataGridViewColumnName(c, GetResourceString(1680));
                    c.FillWeight = 120f;
                    DataGridViewCellStyle cstyle = new DataGridViewCellStyle();
                    cstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    cstyle.WrapMode = DataGridViewTriState.True;
                    c.DefaultCellStyle = cstyle;
                    grid.Columns.Add(c);
                }
            }
        }

        private void ClearItems(object sender, EventArgs e)
        {
            // Both grids empty through their bindings. indexByName, framesByIndex and frameIndices
            // are not touched here.
            clips.Clear();
            outputItems.Clear();
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                SetFileDialogFilter(dialog, GetResourceString(1704));
                // Cancelling the dialog leaves the clip list unchanged; the using block still
                // disposes the dialog.
                if (DialogResult.OK != dialog.ShowDialog(this))
                {
                    return;
                }
                string[] files = dialog.FileNames;
                for (int i = 0; i < files.Length; i++)
                {
                    VideoItem item = new VideoItem();
                    SetUrlItemUrl(item, files[i]);
                    // The numbering matches ImportDroppedFiles: Index from 0 and Id from 1, both
                    // continuing from the current count.
                    SetUrlItemIndex(item, clips.Count);
                    SetUrlItemId(item, clips.Count + 1);
                    SetUrlItemDownloadTask(item, DownloadTask.None);
                    clips.Add(item);
                }
            }
        }

        private void OnImportClick(object sender, EventArgs e)
        {
            string text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            // RemoveEmptyEntries drops blank lines, such as those from a trailing separator. Lines
            // are not trimmed, so surrounding spaces stay in the stored Url.
            string[] lines = text.Split(new string[] { GetResourceString(1816) }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                VideoItem item = new VideoItem();
                SetUrlItemUrl(item, lines[i]);
                SetUrlItemIndex(item, clips.Count);
                SetUrlItemId(item, clips.Count + 1);
                // Clipboard lines are the only source here marked for download; files from the
                // dialog or a drop are marked None.
                SetUrlItemDownloadTask(item, DownloadTask.Download);
                clips.Add(item);
            }
        }
    }
}
