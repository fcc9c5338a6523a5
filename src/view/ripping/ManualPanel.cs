/*
 * Forwards the Import click and the search box's text changes as its own events, and leaves the
 * filtering and importing to whatever subscribes. The owner drives it through properties: Status
 * sets the text, CanImport enables the button, and IsWorking shows or hides the marquee bar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using iPodRip.controller.localization;

namespace iPodRip.view.ripping
{
    /// <summary>
    /// The bar at the bottom of the manual import window: a status line, a search box that filters
    /// the track list, a sign that an import is running, and the Import button.
    /// </summary>
    public class ManualPanel : UserControl
    {
        private Label StatusLabel;
        private ProgressBar WorkingProgressBar;
        private Label SearchLabel;
        private TextBox FilterTextBox;
        private Button ImportButton;
        private bool isWorking = false;

        private IContainer components = null;

        public event EventHandler ImportClicked;
        public event EventHandler FilterChanged;

        public ManualPanel()
        {
            InitializeComponent();

            ImportButton.Text = StringResource.Translate("Import");
            SearchLabel.Text = StringResource.Translate("Search");
        }

        public string Status
        {
            get { return StatusLabel.Text; }
            // The label has AutoEllipsis set, so text too long for the line is cut off with an
            // ellipsis.
            set { StatusLabel.Text = value; }
        }

        /// <summary>The search box's text as typed; setting it to a different text raises FilterChanged.</summary>
        public string Filter
        {
            get { return FilterTextBox.Text; }
            set { FilterTextBox.Text = value; }
        }

        public bool CanImport
        {
            get { return ImportButton.Enabled; }
            // A disabled button takes no clicks, so ImportClicked is not raised while this is
            // false.
            set { ImportButton.Enabled = value; }
        }

        /// <summary>Shows a moving bar while an import runs.</summary>
        public bool IsWorking
        {
            get { return isWorking; }
            set
            {
                // Stored in its own field because the bar's Visible reads false whenever the panel
                // or a parent is hidden. The getter would then disagree with the last value set.
                isWorking = value;
                WorkingProgressBar.Visible = value;
            }
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            ImportClicked?.Invoke(this, e);
        }

        private void FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            // Raised on every text change, so it fires once per keystroke while the user types.
            FilterChanged?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.StatusLabel = new System.Windows.Forms.Label();
            this.WorkingProgressBar = new System.Windows.Forms.ProgressBar();
            this.SearchLabel = new System.Windows.Forms.Label();
            this.FilterTextBox = new System.Windows.Forms.TextBox();
            this.ImportButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatusLabel.AutoEllipsis = true;
            this.StatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.StatusLabel.Location = new System.Drawing.Point(3, 0);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(290, 34);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WorkingProgressBar
            // 
            this.WorkingProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.WorkingProgressBar.Location = new System.Drawing.Point(299, 11);
            this.WorkingProgressBar.Name = "WorkingProgressBar";
            this.WorkingProgressBar.Size = new System.Drawing.Size(60, 12);
            this.WorkingProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.WorkingProgressBar.TabIndex = 1;
            this.WorkingProgressBar.Visible = false;
            // 
            // SearchLabel
            // 
            this.SearchLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.SearchLabel.BackColor = System.Drawing.Color.Transparent;
            this.SearchLabel.Location = new System.Drawing.Point(362, 9);
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Size = new System.Drawing.Size(48, 16);
            this.SearchLabel.TabIndex = 2;
            this.SearchLabel.Text = "Search";
            this.SearchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FilterTextBox
            // 
            this.FilterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.FilterTextBox.Location = new System.Drawing.Point(413, 7);
            this.FilterTextBox.Name = "FilterTextBox";
            this.FilterTextBox.Size = new System.Drawing.Size(160, 20);
            this.FilterTextBox.TabIndex = 3;
            this.FilterTextBox.TextChanged += new System.EventHandler(this.FilterTextBox_TextChanged);
            // 
            // ImportButton
            // 
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.ImportButton.Location = new System.Drawing.Point(579, 5);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(75, 23);
            this.ImportButton.TabIndex = 4;
            this.ImportButton.Text = "Import";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // ManualPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ImportButton);
            this.Controls.Add(this.FilterTextBox);
            this.Controls.Add(this.SearchLabel);
            this.Controls.Add(this.WorkingProgressBar);
            this.Controls.Add(this.StatusLabel);
            this.DoubleBuffered = true;
            this.Name = "ManualPanel";
            this.Size = new System.Drawing.Size(659, 34);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
