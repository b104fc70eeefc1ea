/*
 * Builds the main window's controls in code: it creates them, sets their size, position, anchoring
 * and captions, nests them in panels, group boxes, tab pages and a tool strip, and wires their
 * events to the form's handler methods. The work runs in a fixed order: create every control field
 * first, pause layout and the batch initialization of grids and numeric boxes, configure and nest
 * each control, then end the batch initialization and resume layout, ending with the form itself.
 * Most control names, several captions and the font family come from GetResourceString by number,
 * while image and icon data come from the form's resource set. The handlers named here run only
 * after this method returns, on user actions or when the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Newtonsoft.Json;

namespace videoGenerator
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// NoInlining makes the JIT compile this as its own method rather than merging it into a
        /// caller, so it keeps its own frame in stack traces and profiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeControls()
        {
            // The resource manager is bound to the Form1 type, so it reads the form's own resource
            // set; here it supplies only the tool-strip images and the window icon.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            // Every control field is created before any property is set, because later steps add
            // controls to parents and to the tool strip by field, and those references must
            // already point at live objects.
            this.titleLabel = new System.Windows.Forms.Label();
            this.clipGrid = new System.Windows.Forms.DataGridView();
            this.clipLabel = new System.Windows.Forms.Label();
            this.clipPanel = new System.Windows.Forms.Panel();
            this.frameGrid = new System.Windows.Forms.DataGridView();
            this.framePanel = new System.Windows.Forms.Panel();
            this.audioFormatComboBox = new System.Windows.Forms.ComboBox();
            this.clearFramesButton = new System.Windows.Forms.Button();
            this.removeFramesButton = new System.Windows.Forms.Button();
            this.copyClipsButton = new System.Windows.Forms.Button();
            this.addFrameButton = new System.Windows.Forms.Button();
            this.secondsBox = new System.Windows.Forms.NumericUpDown();
            this.minutesUpDown = new System.Windows.Forms.NumericUpDown();
            this.hoursUpDown = new System.Windows.Forms.NumericUpDown();
            this.durationLabel = new System.Windows.Forms.Label();
            this.drawModeRadio = new System.Windows.Forms.RadioButton();
            this.jsonModeRadio = new System.Windows.Forms.RadioButton();
            this.drawTabPage = new System.Windows.Forms.TabPage();
            this.jsonInput = new System.Windows.Forms.TextBox();
            this.generateToolButton = new System.Windows.Forms.ToolStripButton();
            this.sourceGroupBox = new System.Windows.Forms.GroupBox();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.clipsTabPage = new System.Windows.Forms.TabPage();
            this.jsonTabPage = new System.Windows.Forms.TabPage();
            this.firstRadio = new System.Windows.Forms.RadioButton();
            this.pasteToolButton = new System.Windows.Forms.ToolStripButton();
            this.browseToolButton = new System.Windows.Forms.ToolStripButton();
            this.outputGroupBox = new System.Windows.Forms.GroupBox();
            this.logTextBox = new System.Windows.Forms.TextBox();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.clearToolButton = new System.Windows.Forms.ToolStripButton();
            this.generateButton = new System.Windows.Forms.Button();
            this.audioPathTextBox = new System.Windows.Forms.TextBox();
            this.audioGroupBox = new System.Windows.Forms.GroupBox();
            this.outputPathTextBox = new System.Windows.Forms.TextBox();
            this.outputBrowseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.clipGrid)).BeginInit();
            // Each container's layout is suspended before children are added, so adding a dozen
            // children and changing sizes doesn't trigger a layout pass per change.
            this.clipPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.frameGrid)).BeginInit();
            this.framePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondsBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursUpDown)).BeginInit();
            this.drawTabPage.SuspendLayout();
            this.sourceGroupBox.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            this.jsonTabPage.SuspendLayout();
            this.outputGroupBox.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.audioGroupBox.SuspendLayout();
            // The form's own layout is suspended last and resumed last, bracketing all the nested
            // suspends.
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            // The family name comes from resource index 0 and is reused by clipLabel and
            // durationLabel, so the three labels share one face at 9.75 points; the final byte is
            // the GDI character set argument.
            this.titleLabel.Font = new System.Drawing.Font((string)GetResourceString(0), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.titleLabel.Location = new System.Drawing.Point(105, 14);
            this.titleLabel.Name = (string)GetResourceString(20);
            // With AutoSize on, this 33 by 13 size is only a starting value; the label resizes to
            // fit its text when layout runs.
            this.titleLabel.Size = new System.Drawing.Size(33, 13);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = (string)GetResourceString(36);
            // 
            // clipGrid
            // 
            this.clipGrid.AllowDrop = true;
            // Anchored top, left and right, the grid widens with the form but keeps its 204-pixel
            // height, so extra window height goes elsewhere.
            this.clipGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clipGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // y = 102 puts the grid just under the tool strip, which sits at y = 74 and is 25
            // high, ending at 99; the grid then spans to 306, ten pixels above the source group
            // box at 316.
            this.clipGrid.Location = new System.Drawing.Point(3, 102);
            this.clipGrid.Name = (string)GetResourceString(44);
            // Rows added to the grid copy this template, so each new row starts 24 pixels tall.
            this.clipGrid.RowTemplate.Height = 24;
            this.clipGrid.Size = new System.Drawing.Size(904, 204);
            this.clipGrid.TabIndex = 8;
            // 
            // clipLabel
            // 
            this.clipLabel.AutoSize = true;
            this.clipLabel.Font = new System.Drawing.Font((string)GetResourceString(0), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.clipLabel.Location = new System.Drawing.Point(205, 14);
            this.clipLabel.Name = (string)GetResourceString(74);
            this.clipLabel.Size = new System.Drawing.Size(33, 13);
            this.clipLabel.TabIndex = 1;
            this.clipLabel.Text = (string)GetResourceString(90);
            // 
            // clipPanel
            // 
            this.clipPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // clipPanel holds only frameGrid, which fills it.
            this.clipPanel.Controls.Add(this.frameGrid);
            this.clipPanel.Location = new System.Drawing.Point(6, 50);
            this.clipPanel.Name = (string)GetResourceString(98);
            this.clipPanel.Size = new System.Drawing.Size(890, 128);
            this.clipPanel.TabIndex = 3;
            // 
            // frameGrid
            // 
            this.frameGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Fill docking overrides the location and size set next; the 890 by 128 values just
            // match the panel so the designer view agrees with the docked result.
            this.frameGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frameGrid.Location = new System.Drawing.Point(0, 0);
            this.frameGrid.Name = (string)GetResourceString(114);
            this.frameGrid.RowTemplate.Height = 24;
            this.frameGrid.Size = new System.Drawing.Size(890, 128);
            this.frameGrid.TabIndex = 0;
            // 
            // framePanel
            // 
            this.framePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // framePanel gathers the duration labels, the three time boxes, the four flat buttons
            // and the format combo into one 39-pixel strip above clipPanel.
            this.framePanel.Controls.Add(this.audioFormatComboBox);
            this.framePanel.Controls.Add(this.clearFramesButton);
            this.framePanel.Controls.Add(this.removeFramesButton);
            this.framePanel.Controls.Add(this.copyClipsButton);
            this.framePanel.Controls.Add(this.addFrameButton);
            this.framePanel.Controls.Add(this.secondsBox);
            this.framePanel.Controls.Add(this.minutesUpDown);
            this.framePanel.Controls.Add(this.hoursUpDown);
            this.framePanel.Controls.Add(this.clipLabel);
            this.framePanel.Controls.Add(this.titleLabel);
            this.framePanel.Controls.Add(this.durationLabel);
            this.framePanel.Location = new System.Drawing.Point(6, 5);
            this.framePanel.Name = (string)GetResourceString(144);
            this.framePanel.Size = new System.Drawing.Size(890, 39);
            this.framePanel.TabIndex = 2;
            // 
            // audioFormatComboBox
            // 
            this.audioFormatComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // DropDownList stops free typing, so SelectedIndex can only be -1 or one of the two
            // items added below.
            this.audioFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.audioFormatComboBox.FormattingEnabled = true;
            // No selection is set here, so the combo opens with SelectedIndex -1 and no text until
            // the user picks one of the two resource strings.
            this.audioFormatComboBox.Items.AddRange(new object[] {
            GetResourceString(160),
            GetResourceString(172)});
            this.audioFormatComboBox.Location = new System.Drawing.Point(771, 9);
            this.audioFormatComboBox.Name = (string)GetResourceString(184);
            this.audioFormatComboBox.Size = new System.Drawing.Size(79, 20);
            this.audioFormatComboBox.TabIndex = 4;
            // Because nothing is selected during setup, CaptureSourceIndex first runs on a user
            // choice, not while the form is being built.
            this.audioFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.CaptureSourceIndex);
            // 
            // clearFramesButton
            // 
            this.clearFramesButton.FlatAppearance.BorderSize = 0;
            // Flat style with a zero border draws these buttons as plain text areas with no
            // visible outline.
            this.clearFramesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // The four buttons sit in one row from x = 296 to x = 505, right of the seconds box,
            // which ends at 234 + 52 = 286.
            this.clearFramesButton.Location = new System.Drawing.Point(468, 6);
            this.clearFramesButton.Name = GetResourceString(202);
            this.clearFramesButton.Size = new System.Drawing.Size(37, 23);
            this.clearFramesButton.TabIndex = 3;
            this.clearFramesButton.Text = "\"/>";
            this.clearFramesButton.UseVisualStyleBackColor = true;
            // The captions below do not tell what the buttons do: removeFramesButton's "Verify"
            // calls RemoveSelectedItems, copyClipsButton's "Generate" calls CopyItemsToOutput, and
            // so on, so look up behavior by the handler, not the caption.
            this.clearFramesButton.Click += new System.EventHandler(this.ClearOutputItems);
            // 
            // removeFramesButton
            // 
            this.removeFramesButton.FlatAppearance.BorderSize = 0;
            this.removeFramesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.removeFramesButton.Location = new System.Drawing.Point(417, 7);
            this.removeFramesButton.Name = GetResourceString(232);
            this.removeFramesButton.Size = new System.Drawing.Size(37, 23);
            this.removeFramesButton.TabIndex = 3;
            this.removeFramesButton.Text = "Verify";
            this.removeFramesButton.UseVisualStyleBackColor = true;
            // The click handler attached is what defines the action; the Text set just above is
            // only display.
            this.removeFramesButton.Click += new System.EventHandler(this.RemoveSelectedItems);
            // 
            // copyClipsButton
            // 
            this.copyClipsButton.FlatAppearance.BorderSize = 0;
            this.copyClipsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.copyClipsButton.Location = new System.Drawing.Point(345, 8);
            this.copyClipsButton.Name = GetResourceString(258);
            this.copyClipsButton.Size = new System.Drawing.Size(64, 23);
            this.copyClipsButton.TabIndex = 3;
            this.copyClipsButton.Text = "Generate";
            this.copyClipsButton.UseVisualStyleBackColor = true;
            this.copyClipsButton.Click += new System.EventHandler(this.CopyItemsToOutput);
            // 
            // addFrameButton
            // 
            this.addFrameButton.FlatAppearance.BorderSize = 0;
            this.addFrameButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addFrameButton.Location = new System.Drawing.Point(296, 8);
            // Like most controls here, the name is a resource string, so code that looks a control
            // up by Name must use the resolved value, not the field name.
            this.addFrameButton.Name = GetResourceString(296);
            this.addFrameButton.Size = new System.Drawing.Size(46, 23);
            this.addFrameButton.TabIndex = 3;
            this.addFrameButton.Text = "Load";
            this.addFrameButton.UseVisualStyleBackColor = true;
            // AddDurationItem is the only handler on this panel attached to a button beside the
            // hour, minute and second boxes.
            this.addFrameButton.Click += new System.EventHandler(this.AddDurationItem);
            // 
            // secondsBox
            // 
            this.secondsBox.Location = new System.Drawing.Point(234, 9);
            // The decimal is built from its four 32-bit parts: low 60, middle 0, high 0, flags 0
            // meaning scale 0 and positive, which gives exactly 60; with the default Minimum of 0
            // the box accepts 0 through 60, 61 values.
            this.secondsBox.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.secondsBox.Name = (string)GetResourceString(322);
            this.secondsBox.Size = new System.Drawing.Size(52, 22);
            this.secondsBox.TabIndex = 2;
            // 
            // minutesUpDown
            // 
            this.minutesUpDown.Location = new System.Drawing.Point(139, 9);
            // Same construction as the seconds box, so minutes also range 0 through 60 inclusive.
            this.minutesUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.minutesUpDown.Name = GetResourceString(346);
            this.minutesUpDown.Size = new System.Drawing.Size(52, 22);
            this.minutesUpDown.TabIndex = 2;
            // 
            // hoursUpDown
            // 
            this.hoursUpDown.Location = new System.Drawing.Point(40, 9);
            // hoursUpDown sets no Maximum, so it keeps the NumericUpDown default of 0 through 100.
            this.hoursUpDown.Name = GetResourceString(370);
            this.hoursUpDown.Size = new System.Drawing.Size(52, 22);
            this.hoursUpDown.TabIndex = 2;
            // 
            // durationLabel
            // 
            this.durationLabel.AutoSize = true;
            this.durationLabel.Font = new System.Drawing.Font((string)GetResourceString(0), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            // At x = 7 this label starts the strip, ahead of the hours box at 40, titleLabel at
            // 105, minutes at 139, clipLabel at 205 and seconds at 234.
            this.durationLabel.Location = new System.Drawing.Point(7, 14);
            this.durationLabel.Name = (string)GetResourceString(390);
            this.durationLabel.Size = new System.Drawing.Size(33, 13);
            this.durationLabel.TabIndex = 1;
            // This caption is a literal, unlike titleLabel and clipLabel, whose text comes from
            // resources.
            this.durationLabel.Text = "5 fps:";
            // 
            // drawModeRadio
            // 
            this.drawModeRadio.AutoSize = true;
            this.drawModeRadio.Location = new System.Drawing.Point(167, 23);
            this.drawModeRadio.Name = (string)GetResourceString(414);
            this.drawModeRadio.Size = new System.Drawing.Size(71, 16);
            this.drawModeRadio.TabIndex = 0;
            this.drawModeRadio.Text = (string)GetResourceString(432);
            this.drawModeRadio.UseVisualStyleBackColor = true;
            // CheckedChanged fires both when this radio becomes checked and when it loses its
            // check, so ShowThirdTab runs on both changes and must read Checked to tell them
            // apart.
            this.drawModeRadio.CheckedChanged += new System.EventHandler(this.ShowThirdTab);
            // 
            // jsonModeRadio
            // 
            this.jsonModeRadio.AutoSize = true;
            this.jsonModeRadio.Location = new System.Drawing.Point(58, 23);
            this.jsonModeRadio.Name = (string)GetResourceString(444);
            this.jsonModeRadio.Size = new System.Drawing.Size(97, 16);
            this.jsonModeRadio.TabIndex = 0;
            this.jsonModeRadio.Text = (string)GetResourceString(462);
            this.jsonModeRadio.UseVisualStyleBackColor = true;
            // ShowSecondTab is wired the same way, firing on both check and uncheck of
            // jsonModeRadio.
            this.jsonModeRadio.CheckedChanged += new System.EventHandler(this.ShowSecondTab);
            // 
            // drawTabPage
            // 
            this.drawTabPage.Controls.Add(this.clipPanel);
            this.drawTabPage.Controls.Add(this.framePanel);
            this.drawTabPage.Location = new System.Drawing.Point(4, 22);
            this.drawTabPage.Name = GetResourceString(482);
            this.drawTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.drawTabPage.Size = new System.Drawing.Size(875, 179);
            // A TabPage's TabIndex does not set its position among the tabs; position follows the
            // order pages are added to mainTabControl, which puts this page third.
            this.drawTabPage.TabIndex = 1;
            this.drawTabPage.Text = GetResourceString(502);
            this.drawTabPage.UseVisualStyleBackColor = true;
            // 
            // jsonInput
            // 
            this.jsonInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jsonInput.Location = new System.Drawing.Point(3, 3);
            this.jsonInput.Multiline = true;
            this.jsonInput.Name = (string)GetResourceString(514);
            this.jsonInput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.jsonInput.Size = new System.Drawing.Size(869, 173);
            this.jsonInput.TabIndex = 0;
            // 
            // generateToolButton
            // 
            this.generateToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // The image key is itself a resource string, so the lookup in the form's resource set
            // depends on that string matching the stored key.
            this.generateToolButton.Image = ((System.Drawing.Image)(resources.GetObject(GetResourceString(534))));
            this.generateToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.generateToolButton.Name = GetResourceString(586);
            this.generateToolButton.Size = new System.Drawing.Size(120, 22);
            this.generateToolButton.Text = "Delete Selected";
            // GenerateClick is this tool button's handler; the caption set above does not describe
            // it.
            this.generateToolButton.Click += new System.EventHandler(this.GenerateClick);
            // 
            // sourceGroupBox
            // 
            this.sourceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // The tab control and all three radios share sourceGroupBox as parent, so WinForms
            // treats the radios as one group where checking one unchecks the others.
            this.sourceGroupBox.Controls.Add(this.mainTabControl);
            this.sourceGroupBox.Controls.Add(this.drawModeRadio);
            this.sourceGroupBox.Controls.Add(this.jsonModeRadio);
            this.sourceGroupBox.Controls.Add(this.firstRadio);
            // sourceGroupBox has no bottom anchor, so it keeps its 255-pixel height when the form
            // grows; only outputGroupBox below it stretches vertically.
            this.sourceGroupBox.Location = new System.Drawing.Point(4, 316);
            this.sourceGroupBox.Name = (string)GetResourceString(648);
            this.sourceGroupBox.Size = new System.Drawing.Size(896, 255);
            this.sourceGroupBox.TabIndex = 11;
            this.sourceGroupBox.TabStop = false;
            this.sourceGroupBox.Text = (string)GetResourceString(670);
            // 
            // mainTabControl
            // 
            this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // Tab order is clips, JSON, draw, so index 0 is the clips tab. SelectedIndex 0
            // below therefore opens on the clips tab, matching firstRadio being checked.
            this.mainTabControl.Controls.Add(this.clipsTabPage);
            this.mainTabControl.Controls.Add(this.jsonTabPage);
            this.mainTabControl.Controls.Add(this.drawTabPage);
            this.mainTabControl.Location = new System.Drawing.Point(7, 46);
            this.mainTabControl.Name = (string)GetResourceString(688);
            // SelectedIndex is set before SyncRadioChecks is attached, so this initial value does
            // not call the handler.
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(883, 205);
            this.mainTabControl.TabIndex = 1;
            // SyncRadioChecks runs on each tab change, user or code, so a handler that changes
            // tabs in response to a radio may trigger it in turn.
            this.mainTabControl.SelectedIndexChanged += new System.EventHandler(this.SyncRadioChecks);
            // 
            // clipsTabPage
            // 
            this.clipsTabPage.Location = new System.Drawing.Point(4, 22);
            this.clipsTabPage.Name = GetResourceString(714);
            this.clipsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.clipsTabPage.Size = new System.Drawing.Size(875, 179);
            // TabIndex 2 here does not move the page; it stays first because it was added first.
            this.clipsTabPage.TabIndex = 2;
            this.clipsTabPage.Text = GetResourceString(734);
            this.clipsTabPage.UseVisualStyleBackColor = true;
            // 
            // jsonTabPage
            // 
            this.jsonTabPage.Controls.Add(this.jsonInput);
            this.jsonTabPage.Location = new System.Drawing.Point(4, 22);
            this.jsonTabPage.Name = GetResourceString(740);
            this.jsonTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.jsonTabPage.Size = new System.Drawing.Size(875, 179);
            // jsonTabPage's TabIndex 0 likewise has no effect on its second position.
            this.jsonTabPage.TabIndex = 0;
            this.jsonTabPage.Text = GetResourceString(760);
            this.jsonTabPage.UseVisualStyleBackColor = true;
            // 
            // firstRadio
            // 
            this.firstRadio.AutoSize = true;
            // Checked is set before ShowFirstTab is attached, so starting checked does not run
            // that handler; the other two radios start unchecked.
            this.firstRadio.Checked = true;
            this.firstRadio.Location = new System.Drawing.Point(7, 24);
            this.firstRadio.Name = (string)GetResourceString(772);
            this.firstRadio.Size = new System.Drawing.Size(35, 16);
            this.firstRadio.TabIndex = 0;
            // TabStop on the checked radio lets keyboard focus enter the group through it.
            this.firstRadio.TabStop = true;
            // This caption uses the same resource index, 734, as the clips tab's text, so the
            // radio and its tab always share a label.
            this.firstRadio.Text = (string)GetResourceString(734);
            this.firstRadio.UseVisualStyleBackColor = true;
            this.firstRadio.CheckedChanged += new System.EventHandler(this.ShowFirstTab);
            // 
            // pasteToolButton
            // 
            this.pasteToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.pasteToolButton.Image = ((System.Drawing.Image)(resources.GetObject(GetResourceString(790))));
            this.pasteToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolButton.Name = GetResourceString(840);
            this.pasteToolButton.Size = new System.Drawing.Size(120, 22);
            // This caption comes from resource index 878 rather than a literal.
            this.pasteToolButton.Text = GetResourceString(878);
            // pasteToolButton's visible text comes from resources, while its siblings use literal
            // captions.
            this.pasteToolButton.Click += new System.EventHandler(this.OnImportClick);
            // 
            // browseToolButton
            // 
            this.browseToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // The same image-key lookup as the other tool buttons, here from resource index 900.
            this.browseToolButton.Image = ((System.Drawing.Image)(resources.GetObject(GetResourceString(900))));
            this.browseToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.browseToolButton.Name = GetResourceString(956);
            this.browseToolButton.Size = new System.Drawing.Size(84, 22);
            this.browseToolButton.Text = "Insert Before";
            // OnBrowseClick handles this button regardless of its caption.
            this.browseToolButton.Click += new System.EventHandler(this.OnBrowseClick);
            // 
            // outputGroupBox
            // 
            this.outputGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.outputGroupBox.Controls.Add(this.logTextBox);
            // y = 577 with height 108 ends at 685, five pixels inside the 690-high client area.
            this.outputGroupBox.Location = new System.Drawing.Point(1, 577);
            this.outputGroupBox.Name = (string)GetResourceString(1016);
            this.outputGroupBox.Size = new System.Drawing.Size(904, 108);
            this.outputGroupBox.TabIndex = 10;
            this.outputGroupBox.TabStop = false;
            // A literal caption, set directly rather than through resources.
            this.outputGroupBox.Text = "Static Text";
            // 
            // logTextBox
            // 
            this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logTextBox.Location = new System.Drawing.Point(3, 18);
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = GetResourceString(1046);
            this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.logTextBox.Size = new System.Drawing.Size(898, 87);
            this.logTextBox.TabIndex = 0;
            // KeyDown on logTextBox goes to HandleKeyDown. A multiline TextBox still receives Enter
            // and Tab only as WinForms allows, unless AcceptsReturn or AcceptsTab are set.
            this.logTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyDown);
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            // Items appear left to right in this order: browse, paste, generate, clear.
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.browseToolButton,
            this.pasteToolButton,
            this.generateToolButton,
            this.clearToolButton});
            // With Dock set to None, the strip stays at this fixed point instead of docking to the
            // form's top edge, so it sits between the audio group box and the clip grid.
            this.mainToolStrip.Location = new System.Drawing.Point(9, 74);
            // The strip's name and text are literals, unlike the resource-based names of its
            // items.
            this.mainToolStrip.Name = "toolStrip1";
            this.mainToolStrip.Size = new System.Drawing.Size(420, 25);
            this.mainToolStrip.TabIndex = 9;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // clearToolButton
            // 
            this.clearToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // Same image handling as the other tool buttons: loaded by resource key, hidden by the
            // text-only display style.
            this.clearToolButton.Image = ((System.Drawing.Image)(resources.GetObject(GetResourceString(1088))));
            this.clearToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clearToolButton.Name = GetResourceString(1138);
            this.clearToolButton.Size = new System.Drawing.Size(84, 22);
            this.clearToolButton.Text = "Append";
            // ClearItems is attached here, while the clear button on the frame strip uses
            // ClearOutputItems, so the two clear actions run different handlers.
            this.clearToolButton.Click += new System.EventHandler(this.ClearItems);
            // 
            // generateButton
            // 
            this.generateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // Anchored top and right, this button keeps its distance from the right edge as the
            // form widens, while the path box to its left stretches.
            this.generateButton.Location = new System.Drawing.Point(783, 12);
            this.generateButton.Name = GetResourceString(1192);
            this.generateButton.Size = new System.Drawing.Size(112, 23);
            this.generateButton.TabIndex = 7;
            this.generateButton.Text = "Open";
            this.generateButton.UseVisualStyleBackColor = true;
            // BeginGeneration is this button's only handler.
            this.generateButton.Click += new System.EventHandler(this.BeginGeneration);
            // 
            // audioPathTextBox
            // 
            this.audioPathTextBox.AllowDrop = true;
            this.audioPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.audioPathTextBox.Location = new System.Drawing.Point(6, 13);
            this.audioPathTextBox.Name = (string)GetResourceString(1230);
            // At x = 6 and 774 wide, the box ends at 780, just short of the button at 783.
            this.audioPathTextBox.Size = new System.Drawing.Size(774, 22);
            this.audioPathTextBox.TabIndex = 6;
            // 
            // audioGroupBox
            // 
            this.audioGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.audioGroupBox.Controls.Add(this.audioPathTextBox);
            this.audioGroupBox.Controls.Add(this.generateButton);
            // The audio group box starts at y = 29, leaving the top strip from 0 to about 28 for
            // the output path box and its button.
            this.audioGroupBox.Location = new System.Drawing.Point(4, 29);
            this.audioGroupBox.Name = (string)GetResourceString(1248);
            this.audioGroupBox.Size = new System.Drawing.Size(903, 41);
            this.audioGroupBox.TabIndex = 12;
            this.audioGroupBox.TabStop = false;
            this.audioGroupBox.Text = (string)GetResourceString(1270);
            // 
            // outputPathTextBox
            // 
            this.outputPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.outputPathTextBox.Location = new System.Drawing.Point(7, 5);
            this.outputPathTextBox.Name = GetResourceString(1304);
            // The output path is read-only, so users cannot type in it; only code can change its
            // text.
            this.outputPathTextBox.ReadOnly = true;
            this.outputPathTextBox.Size = new System.Drawing.Size(777, 22);
            this.outputPathTextBox.TabIndex = 16;
            // 
            // outputBrowseButton
            // 
            this.outputBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.outputBrowseButton.Location = new System.Drawing.Point(787, 4);
            // Anchored like generateButton, this button keeps to the right edge above the audio
            // group box.
            this.outputBrowseButton.Name = GetResourceString(1332);
            this.outputBrowseButton.Size = new System.Drawing.Size(113, 23);
            this.outputBrowseButton.TabIndex = 15;
            this.outputBrowseButton.Text = "Go to Result";
            this.outputBrowseButton.UseVisualStyleBackColor = true;
            // BrowseOutputPath runs when this button is clicked; the text box next to it does not
            // react to clicks itself.
            this.outputBrowseButton.Click += new System.EventHandler(this.BrowseOutputPath);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            // The 909 by 690 client area fits the lowest control: outputGroupBox ends at 685.
            this.ClientSize = new System.Drawing.Size(909, 690);
            // The order children are added sets their z-order, the first added on top, which
            // matters only where controls overlap.
            this.Controls.Add(this.outputPathTextBox);
            this.Controls.Add(this.outputBrowseButton);
            this.Controls.Add(this.audioGroupBox);
            this.Controls.Add(this.clipGrid);
            this.Controls.Add(this.sourceGroupBox);
            this.Controls.Add(this.outputGroupBox);
            this.Controls.Add(this.mainToolStrip);
            // The icon comes from the form's resource set under the fixed key "$this.Icon", not
            // through GetResourceString.
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Video Generator v3.0";
            // OnFormLoad runs when the form is first about to be shown, after this method has
            // finished and every control exists.
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.clipGrid)).EndInit();
            // ResumeLayout(false) lifts the suspension without an immediate layout pass;
            // containers that follow with PerformLayout get one now, the rest on their next layout
            // event.
            this.clipPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.frameGrid)).EndInit();
            this.framePanel.ResumeLayout(false);
            // PerformLayout on framePanel lets its auto-sizing labels compute their real sizes
            // before the form is shown.
            this.framePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondsBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursUpDown)).EndInit();
            this.drawTabPage.ResumeLayout(false);
            this.sourceGroupBox.ResumeLayout(false);
            this.sourceGroupBox.PerformLayout();
            this.mainTabControl.ResumeLayout(false);
            this.jsonTabPage.ResumeLayout(false);
            this.jsonTabPage.PerformLayout();
            this.outputGroupBox.ResumeLayout(false);
            this.outputGroupBox.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.audioGroupBox.ResumeLayout(false);
            this.audioGroupBox.PerformLayout();
            this.ResumeLayout(false);
            // The final PerformLayout lays out the whole form once, after all children and
            // settings are in place.
            this.PerformLayout();

        }
    }
}
