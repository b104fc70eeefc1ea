using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Api;
using Segments;

namespace videoGenerator
{
    public partial class Form1 : Form
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label titleLabel;
        private DataGridView clipGrid;
        private Label clipLabel;
        private Panel clipPanel;
        private DataGridView frameGrid;
        private Panel framePanel;
        private Button removeFramesButton;
        private Button addFrameButton;
        private NumericUpDown secondsBox;
        private NumericUpDown minutesUpDown;
        private NumericUpDown hoursUpDown;
        private Label durationLabel;
        private RadioButton drawModeRadio;
        private RadioButton jsonModeRadio;
        private TabPage drawTabPage;
        private TextBox jsonInput;
        private ToolStripButton generateToolButton;
        private GroupBox sourceGroupBox;
        private TabControl mainTabControl;
        private TabPage jsonTabPage;
        private RadioButton firstRadio;
        private ToolStripButton pasteToolButton;
        private ToolStripButton browseToolButton;
        private GroupBox outputGroupBox;
        private TextBox logTextBox;
        private ToolStrip mainToolStrip;
        private Button generateButton;
        private TextBox audioPathTextBox;
        private Button clearFramesButton;
        private Button copyClipsButton;
        private TabPage clipsTabPage;
        private GroupBox audioGroupBox;
        private TextBox outputPathTextBox;
        private Button outputBrowseButton;
        private ComboBox audioFormatComboBox;
        private ToolStripButton clearToolButton;

        private int frameWidth;
        private int frameHeight;
        private string outputName;
        private string logFormat;
        private BindingList<VideoItem> clips;
        private BindingList<VideoItem> outputItems;
        private string workingFolder;
        private int durationSeconds;
        private Pen borderPen;
        private Bitmap currentBitmap;
        private Graphics canvas;
        private Image previewImage;
        private int currentFrame;
        private string currentFile;
        private Dictionary<string, int> indexByName;
        private Dictionary<int, ApiResponse> framesByIndex;
        private List<int> frameIndices;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
