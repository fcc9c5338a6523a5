/*
 * Shows a text label over a stretched gradient background, with a thin blue bar that grows across
 * the top during a timed wait. Sleep blocks its caller in 50 ms steps while pumping UI messages,
 * and passes the elapsed fraction to PercentComplete, which sizes ProgressLabel over BarLabel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace iPodRip.view
{
    public class Panel : UserControl
    {
        #region PublicMembers
        public Panel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes LabelText rather than the control's own text.
        /// </summary>
        public string Text
        {
            get { return LabelText.Text; }
            set { LabelText.Text = value; }
        }

        private double PercentComplete
        {
            set
            {
                try
                {
                    ProgressLabel.Location = BarLabel.Location;
                    ProgressLabel.Height = BarLabel.Height;
                    // For example, 0.5 on the 338 px designer bar gives a 169 px fill.
                    ProgressLabel.Width = (int) (BarLabel.Width*value);
                    ProgressLabel.Visible = (value >= 0); //If value <0, hide it
                    Refresh();
                }
                catch (Exception) //This shouldn't happen
                {
                }
            }
        }

        /// <summary>
        /// With zero or negative milliseconds the loop never runs and the bar is hidden at once;
        /// for 1000 ms it is about half full after 500 ms.
        /// </summary>
        public void Sleep(double milliseconds)
        {
            try
            {
                PercentComplete = 0;
                var start = DateTime.Now;
                DateTime end = start.AddMilliseconds(milliseconds);
                while (DateTime.Now < end)
                {
                    Thread.Sleep(50);
                    // Keeps the form repainting and responsive during the wait, so other UI events
                    // can run inside this call.
                    Application.DoEvents();
                    double timePassed = (DateTime.Now - start).TotalMilliseconds;
                    double percentPassed = timePassed/milliseconds;
                    PercentComplete = percentPassed;
                }
                PercentComplete = -1; //Turn off the bar
            }
            catch (Exception) //This shouldn't happen
            {
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.BarLabel = new Label();
            this.LabelText = new Label();
            this.ProgressLabel = new Label();
            this.SuspendLayout();
            // 
            // BarLabel
            // 
            this.BarLabel.Anchor = ((System.Windows.Forms.AnchorStyles)
                                    ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.BarLabel.BackColor = System.Drawing.Color.White;
            this.BarLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BarLabel.Location = new System.Drawing.Point(-1, 0);
            this.BarLabel.Name = "BarLabel";
            this.BarLabel.Size = new System.Drawing.Size(338, 3);
            this.BarLabel.TabIndex = 0;
            // 
            // LabelText
            // 
            this.LabelText.Anchor = ((System.Windows.Forms.AnchorStyles)
                                     ((((AnchorStyles.Top | AnchorStyles.Bottom)
                                        | AnchorStyles.Left)
                                       | AnchorStyles.Right)));
            this.LabelText.AutoEllipsis = true;
            this.LabelText.BackColor = System.Drawing.Color.Transparent;
            this.LabelText.Location = new System.Drawing.Point(3, 3);
            this.LabelText.Name = "LabelText";
            this.LabelText.Size = new System.Drawing.Size(330, 57);
            this.LabelText.TabIndex = 1;
            this.LabelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProgressLabel
            // 
            this.ProgressLabel.BackColor = System.Drawing.Color.Blue;
            this.ProgressLabel.Location = new System.Drawing.Point(31, 18);
            this.ProgressLabel.Name = "ProgressLabel";
            this.ProgressLabel.Size = new System.Drawing.Size(73, 10);
            this.ProgressLabel.TabIndex = 2;
            this.ProgressLabel.Visible = false;
            // 
            // Panel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.LargeGadient;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Controls.Add(this.ProgressLabel);
            this.Controls.Add(this.BarLabel);
            this.Controls.Add(this.LabelText);
            this.DoubleBuffered = true;
            this.Name = "Panel";
            this.Size = new System.Drawing.Size(336, 60);
            this.ResumeLayout(false);
        }

        private Label BarLabel;
        private Label LabelText;
        private Label ProgressLabel;
        #endregion
    }
}
