/*
 * Static helpers on Form1, each of which casts object arguments to a concrete WinForms, collection
 * or base-library type and then does one thing: set a property, attach a handler, read a value or
 * make a call. Callers use them both to build the form (property setters, event wiring, EndInit,
 * ResumeLayout and PerformLayout) and at run time (drag and drop, grid cell events, the VideoItem
 * collection, file dialogs, clipboard text and app folders). The parameters are typed as object,
 * so a wrong type is caught only when the method runs, as an InvalidCastException, and a null
 * target as a NullReferenceException. Getters also return object, and the caller must cast the
 * result back to the type it expects. Every method is marked NoInlining, so each one stays a
 * separate call frame.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Segments;
using Api;
using Stubs;
using Newtonsoft.Json;

namespace videoGenerator
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Attaches the handler without raising it. If SetRadioButtonChecked later changes the same
        /// button's state, the handler runs at that point, even during setup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddRadioCheckedChanged(object control, object handler)
        {
            ((RadioButton)control).CheckedChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageLocation(object control, Point value)
        {
            ((TabPage)control).Location = value;
        }

        /// <summary>
        /// The cast to Control accepts any control, so one helper serves tab pages, group boxes and
        /// the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlPadding(object control, Padding value)
        {
            ((Control)control).Padding = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageIndex(object control, int value)
        {
            ((TabPage)control).TabIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageVisualStyleBackColor(object control, bool value)
        {
            ((TabPage)control).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBoxMultiline(object control, bool value)
        {
            ((TextBoxBase)control).Multiline = value;
        }

        /// <summary>
        /// A TextBox shows these bars only when SetTextBoxMultiline has made it multiline.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBoxScrollBars(object control, ScrollBars value)
        {
            ((TextBox)control).ScrollBars = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemDisplayStyle(object item, ToolStripItemDisplayStyle value)
        {
            ((ToolStripItem)item).DisplayStyle = value;
        }

        /// <summary>
        /// ResourceManager.GetObject returns null when no resource has that name, and a non-string
        /// name throws on the cast. Callers cast the result, for example to Image or Icon, before
        /// passing it to SetToolStripItemImage or SetFormIcon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object resources, object name)
        {
            return ((ResourceManager)resources).GetObject((string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemImage(object item, object image)
        {
            ((ToolStripItem)item).Image = (Image)image;
        }

        /// <summary>
        /// Used with SetToolStripItemImageTransparentColor, so pixels of exactly this color in a
        /// tool strip image are drawn as transparent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetMagentaColor()
        {
            return Color.Magenta;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemImageTransparentColor(object item, Color value)
        {
            ((ToolStripItem)item).ImageTransparentColor = value;
        }

        /// <summary>
        /// The (string) cast lets a null name through unchanged, while any other non-string object
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object item, object name)
        {
            ((ToolStripItem)item).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemSize(object item, Size value)
        {
            ((ToolStripItem)item).Size = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemText(object item, object text)
        {
            ((ToolStripItem)item).Text = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItemClick(object item, object handler)
        {
            ((ToolStripItem)item).Click += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxTabStop(object control, bool value)
        {
            ((GroupBox)control).TabStop = value;
        }

        /// <summary>
        /// Setting the index raises SelectedIndexChanged only for handlers that
        /// AddTabControlSelectedIndexChanged has already attached. The order of these two calls
        /// therefore decides whether the handler runs during setup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabControlSelectedIndex(object control, int value)
        {
            ((TabControl)control).SelectedIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTabControlSelectedIndexChanged(object control, object handler)
        {
            ((TabControl)control).SelectedIndexChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Checking one button in a group unchecks its siblings, so any CheckedChanged handler can
        /// fire for both buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioButtonChecked(object control, bool value)
        {
            ((RadioButton)control).Checked = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioButtonTabStop(object control, bool value)
        {
            ((RadioButton)control).TabStop = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlKeyDown(object control, object handler)
        {
            ((Control)control).KeyDown += (KeyEventHandler)handler;
        }

        /// <summary>
        /// Returns the live item collection rather than a copy, so adding to it through
        /// AddToolStripItemRange changes the strip itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolStripItems(object toolStrip)
        {
            return ((ToolStrip)toolStrip).Items;
        }

        /// <summary>
        /// The range must be an actual ToolStripItem array. An object[] holding items does not
        /// satisfy the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItemRange(object items, object range)
        {
            ((ToolStripItemCollection)items).AddRange((ToolStripItem[])range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBoxReadOnly(object control, bool value)
        {
            ((TextBoxBase)control).ReadOnly = value;
        }

        /// <summary>
        /// The size the form was designed at. WinForms compares it with the current font or DPI, as
        /// chosen by SetContainerAutoScaleMode, to work out the scale factor. For example, 6x13
        /// designed against a current 12x26 doubles control sizes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContainerAutoScaleDimensions(object control, SizeF value)
        {
            ((ContainerControl)control).AutoScaleDimensions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContainerAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl)control).AutoScaleMode = value;
        }

        /// <summary>
        /// SystemColors.Control follows the user's system theme, so the back color can differ from
        /// one machine to another.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlDefaultColor()
        {
            return SystemColors.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlBackColor(object control, Color value)
        {
            ((Control)control).BackColor = value;
        }

        /// <summary>
        /// Sets the area inside the borders and title bar, so the outer window ends up larger than
        /// this size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        /// <summary>
        /// Returns the live child collection. A control added through it becomes a child of the
        /// target and leaves any parent it had before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlCollection(object control)
        {
            return ((Control)control).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormIcon(object form, object icon)
        {
            ((Form)form).Icon = (Icon)icon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormLoad(object form, object handler)
        {
            ((Form)form).Load += (EventHandler)handler;
        }

        /// <summary>
        /// Ends an ISupportInitialize batch, as used by components such as DataGridView and
        /// NumericUpDown. The cast throws for a component that does not implement the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndComponentInit(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

        /// <summary>
        /// With performLayout true, layout requests that were held back since SuspendLayout run
        /// now; with false they wait until the next layout pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Makes the same call as ResumeControlLayout, with the same effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayoutAlt(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayoutAlt(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Only forwards to Bootstrapper.WarmUp and adds nothing of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunAppStartup()
        {
            Bootstrapper.WarmUp();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetRedColor()
        {
            return Color.Red;
        }

        /// <summary>
        /// Returns null when the variable is not defined. CombinePath casts null through but then
        /// throws, so callers must check the result first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnvironmentVariableValue(object name)
        {
            return Environment.GetEnvironmentVariable((string)name);
        }

        /// <summary>
        /// Path.Combine inserts a separator when needed: "C:\data" and "out" give "C:\data\out". If
        /// the second part is rooted, it is returned alone, so "C:\data" and "D:\x" give "D:\x".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePath(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// Directory.CreateDirectory creates any missing parent folders and does not fail if the
        /// folder already exists. The DirectoryInfo it returns is passed back as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDirectoryPath(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        /// <summary>
        /// A value of -1 clears the selection, and an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListControlSelectedIndex(object control, int value)
        {
            ((ListControl)control).SelectedIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewDataSource(object grid, object source)
        {
            ((DataGridView)grid).DataSource = source;
        }

        /// <summary>
        /// Drag events are raised only when the control's AllowDrop is true. SetDragEventEffect
        /// decides in DragEnter whether DragDrop follows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlDragEnter(object control, object handler)
        {
            ((Control)control).DragEnter += (DragEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlDragDrop(object control, object handler)
        {
            ((Control)control).DragDrop += (DragEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDataGridViewCellDoubleClick(object grid, object handler)
        {
            ((DataGridView)grid).CellDoubleClick += (DataGridViewCellEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDataGridViewCellClick(object grid, object handler)
        {
            ((DataGridView)grid).CellClick += (DataGridViewCellEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddNumericUpDownValueChanged(object control, object handler)
        {
            ((NumericUpDown)control).ValueChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentAppDomain()
        {
            return AppDomain.CurrentDomain;
        }

        /// <summary>
        /// BaseDirectory is the application's base folder, normally with a trailing separator.
        /// CombinePath accepts it with or without that separator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppDomainBaseDirectory(object domain)
        {
            return ((AppDomain)domain).BaseDirectory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// The data object can be checked with IsDataObjectPresent and read with GetDataObjectData.
        /// An array result can then be walked with GetArrayLength and GetArrayValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDragEventData(object args)
        {
            return ((DragEventArgs)args).Data;
        }

        /// <summary>
        /// IDataObject.GetData returns null when the data is not available in the requested format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataObjectData(object data, object format)
        {
            return ((IDataObject)data).GetData((string)format);
        }

        /// <summary>
        /// Array.GetValue boxes the element. An index outside 0..Length-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayValue(object array, int index)
        {
            return ((Array)array).GetValue(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDataObjectPresent(object data, object format)
        {
            return ((IDataObject)data).GetDataPresent((string)format);
        }

        /// <summary>
        /// With DragDropEffects.None the drop is refused and DragDrop is not raised; Copy or Move
        /// allows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDragEventEffect(object args, DragDropEffects value)
        {
            ((DragEventArgs)args).Effect = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUrlItemUrl(object item, object url)
        {
            ((VideoItem)item).Url = (string)url;
        }

        /// <summary>
        /// The cast requires the object to be a Collection&lt;VideoItem&gt; or a subclass of it. A
        /// List&lt;VideoItem&gt; would throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetUrlItemCount(object items)
        {
            return ((Collection<VideoItem>)items).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUrlItemIndex(object item, int value)
        {
            ((VideoItem)item).Index = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUrlItemId(object item, int value)
        {
            ((VideoItem)item).Id = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUrlItemDownloadTask(object item, DownloadTask task)
        {
            ((VideoItem)item).SetDownloadTask(task);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetArrayLength(object array)
        {
            return ((Array)array).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal GetNumericUpDownValue(object control)
        {
            return ((NumericUpDown)control).Value;
        }

        /// <summary>
        /// Decimal equality compares values, not scale, so 1.0m and 1.00m are equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DecimalEquals(decimal left, decimal right)
        {
            return left == right;
        }

        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException when the value lies outside its Minimum
        /// to Maximum range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNumericUpDownValue(object control, decimal value)
        {
            ((NumericUpDown)control).Value = value;
        }

        /// <summary>
        /// Increments a copy and returns it, so the caller's variable is unchanged: 2.5 gives 3.5.
        /// At decimal.MaxValue it throws OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal IncrementDecimal(decimal value)
        {
            return ++value;
        }

        /// <summary>
        /// With false, the grid builds no columns from the data source, and only columns added
        /// through AddDataGridViewColumn appear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewAutoGenerateColumns(object grid, bool value)
        {
            ((DataGridView)grid).AutoGenerateColumns = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewAllowUserToAddRows(object grid, bool value)
        {
            ((DataGridView)grid).AllowUserToAddRows = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewAllowUserToDeleteRows(object grid, bool value)
        {
            ((DataGridView)grid).AllowUserToDeleteRows = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewAllowUserToResizeColumns(object grid, bool value)
        {
            ((DataGridView)grid).AllowUserToResizeColumns = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewAllowUserToResizeRows(object grid, bool value)
        {
            ((DataGridView)grid).AllowUserToResizeRows = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewAutoSizeColumnsMode(object grid, DataGridViewAutoSizeColumnsMode value)
        {
            ((DataGridView)grid).AutoSizeColumnsMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewBackgroundColor(object grid, Color value)
        {
            ((DataGridView)grid).BackgroundColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewBorderStyle(object grid, BorderStyle value)
        {
            ((DataGridView)grid).BorderStyle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewCellBorderStyle(object grid, DataGridViewCellBorderStyle value)
        {
            ((DataGridView)grid).CellBorderStyle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewColumnHeadersBorderStyle(object grid, DataGridViewHeaderBorderStyle value)
        {
            ((DataGridView)grid).ColumnHeadersBorderStyle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewColumnHeadersHeight(object grid, int value)
        {
            ((DataGridView)grid).ColumnHeadersHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewMultiSelect(object grid, bool value)
        {
            ((DataGridView)grid).MultiSelect = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewReadOnly(object grid, bool value)
        {
            ((DataGridView)grid).ReadOnly = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewRowHeadersVisible(object grid, bool value)
        {
            ((DataGridView)grid).RowHeadersVisible = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewSelectionMode(object grid, DataGridViewSelectionMode value)
        {
            ((DataGridView)grid).SelectionMode = value;
        }

        /// <summary>
        /// Returns the live style object, so later changes through
        /// SetDataGridViewCellStyleAlignment apply to the grid's headers directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewColumnHeadersDefaultCellStyle(object grid)
        {
            return ((DataGridView)grid).ColumnHeadersDefaultCellStyle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewCellStyleAlignment(object style, DataGridViewContentAlignment value)
        {
            ((DataGridViewCellStyle)style).Alignment = value;
        }

        /// <summary>
        /// Column header styles such as alignment and colors take full effect only when header
        /// visual styles are turned off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewEnableHeadersVisualStyles(object grid, bool value)
        {
            ((DataGridView)grid).EnableHeadersVisualStyles = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewColumnHeadersVisible(object grid, bool value)
        {
            ((DataGridView)grid).ColumnHeadersVisible = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewEditMode(object grid, DataGridViewEditMode value)
        {
            ((DataGridView)grid).EditMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDataGridViewCellEndEdit(object grid, object handler)
        {
            ((DataGridView)grid).CellEndEdit += (DataGridViewCellEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCellEventColumnIndex(object args)
        {
            return ((DataGridViewCellEventArgs)args).ColumnIndex;
        }

        /// <summary>
        /// Returns false when the current cell cannot enter edit mode, for example when it is
        /// read-only. With no current cell, DataGridView throws InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BeginDataGridViewEdit(object grid, bool selectAll)
        {
            return ((DataGridView)grid).BeginEdit(selectAll);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewRows(object grid)
        {
            return ((DataGridView)grid).Rows;
        }

        /// <summary>
        /// A row index of -1 means a column header was clicked, and a column index of -1 means a
        /// row header was clicked. Passing -1 to GetDataGridViewRowAt throws
        /// ArgumentOutOfRangeException, so callers check for it first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCellEventRowIndex(object args)
        {
            return ((DataGridViewCellEventArgs)args).RowIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewRowAt(object rows, int index)
        {
            return ((DataGridViewRowCollection)rows)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewRowCells(object row)
        {
            return ((DataGridViewRow)row).Cells;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewCellAt(object cells, int index)
        {
            return ((DataGridViewCellCollection)cells)[index];
        }

        /// <summary>
        /// Cell values can be null, for example in a new or empty row, and casting the result to
        /// string then gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewCellValue(object cell)
        {
            return ((DataGridViewCell)cell).Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object text)
        {
            return MessageBox.Show((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ConvertToDouble(object text)
        {
            return Convert.ToDouble((string)text);
        }

        /// <summary>
        /// DataBoundItem is the source object behind the row. It is null when the grid is unbound
        /// or the row is the new-row placeholder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewRowDataBoundItem(object row)
        {
            return ((DataGridViewRow)row).DataBoundItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlName(object control)
        {
            return ((Control)control).Name;
        }

        /// <summary>
        /// Compares ordinal string values after casting. Two nulls are equal, but null and "" are
        /// not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object left, object right)
        {
            return (string)left == (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataGridViewColumns(object grid)
        {
            return ((DataGridView)grid).Columns;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewColumnDataPropertyName(object column, object name)
        {
            ((DataGridViewColumn)column).DataPropertyName = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewColumnHeaderText(object column, object text)
        {
            ((DataGridViewColumn)column).HeaderText = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewColumnName(object column, object name)
        {
            ((DataGridViewColumn)column).Name = (string)name;
        }

        /// <summary>
        /// FillWeight sets width only in Fill auto-size mode, as proportions: weights 100 and 300
        /// split the free width 1:3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewColumnFillWeight(object column, float value)
        {
            ((DataGridViewColumn)column).FillWeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewCellStyleWrapMode(object style, DataGridViewTriState value)
        {
            ((DataGridViewCellStyle)style).WrapMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataGridViewBandDefaultCellStyle(object band, object style)
        {
            ((DataGridViewBand)band).DefaultCellStyle = (DataGridViewCellStyle)style;
        }

        /// <summary>
        /// Columns.Add returns the new column's index. A column whose Name is already in the grid
        /// is still accepted, so lookups by name find the first match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddDataGridViewColumn(object columns, object column)
        {
            return ((DataGridViewColumnCollection)columns).Add((DataGridViewColumn)column);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearUrlItems(object items)
        {
            ((Collection<VideoItem>)items).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOpenFileDialogMultiselect(object dialog, bool value)
        {
            ((OpenFileDialog)dialog).Multiselect = value;
        }

        /// <summary>
        /// The filter pairs a label with a pattern, separated by '|', as in "Text|*.txt|All|*.*". A
        /// badly formed string throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileDialogFilter(object dialog, object filter)
        {
            ((FileDialog)dialog).Filter = (string)filter;
        }

        /// <summary>
        /// Blocks until the dialog closes and returns OK or Cancel. FileNames is meaningful only
        /// after OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowCommonDialog(object dialog, object owner)
        {
            return ((CommonDialog)dialog).ShowDialog((IWin32Window)owner);
        }

        /// <summary>
        /// With Multiselect on, this holds every chosen path; otherwise it holds at most one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileDialogFileNames(object dialog)
        {
            return ((FileDialog)dialog).FileNames;
        }

        /// <summary>
        /// Clipboard.GetText returns an empty string rather than null when the clipboard holds no
        /// text, and it requires an STA thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClipboardText()
        {
            return Clipboard.GetText();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsStringNullOrEmpty(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// With RemoveEmptyEntries, "a\n\nb" split on "\n" gives "a" and "b"; with None it gives
        /// "a", "" and "b". The separators must come as a string array, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitString(object text, object separators, StringSplitOptions options)
        {
            return ((string)text).Split((string[])separators, options);
        }

        /// <summary>
        /// Refresh invalidates the control and repaints it at once, without waiting for the message
        /// loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshControl(object control)
        {
            ((Control)control).Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearTextBox(object control)
        {
            ((TextBoxBase)control).Clear();
        }

        /// <summary>
        /// Both dictionary clears keep capacity and remove all entries. The casts require these
        /// exact key and value types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearStringIntDictionary(object dictionary)
        {
            ((Dictionary<string, int>)dictionary).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearIntRecordDictionary(object dictionary)
        {
            ((Dictionary<int, ApiResponse>)dictionary).Clear();
        }
    }
}
