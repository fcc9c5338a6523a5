/*
 * A fixed, centred modal dialog built in code by InitializeComponent. The constructor then
 * replaces the English captions set there with the results of StringResource.Translate. Retry is
 * the AcceptButton and Cancel the CancelButton, so Enter gives OK and Escape gives Cancel, the
 * same as clicking them.
 */
using System;
using System.Windows.Forms;

namespace iPodRip.view.ripping
{
    /// <summary>
    /// Asks the user to configure iTunes to copy files into its music folder. Retry gives
    /// DialogResult.OK, Cancel gives Cancel.
    /// </summary>
    public class NotConfiguredForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label HeadingLabel;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Button RetryButton;
        private System.Windows.Forms.Button CancellationButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NotConfiguredForm()
        {
            // This must come first: the label and button fields stay null until
            // InitializeComponent creates them, so the Text assignments below would throw
            // NullReferenceException.
            InitializeComponent();

            HeadingLabel.Text = iPodRip.controller.localization.StringResource.Translate("Configuration Required");
            // MessageLabel gets no Text in InitializeComponent, so this translated string is the
            // only text it ever shows.
            MessageLabel.Text = iPodRip.controller.localization.StringResource.Translate("iTunes must be configured to \\\"Copy files to iTunes Music folder when adding to libr" +
                        "ary\\\".  Open iTunes, click the Edit menu and select Preferences.  Click the" +
                        " advanced tab, and check the option.");
            RetryButton.Text = iPodRip.controller.localization.StringResource.Translate("Retry");
            CancellationButton.Text = iPodRip.controller.localization.StringResource.Translate("Cancel");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so it stays null and the null check is
            // what keeps this from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.HeadingLabel = new System.Windows.Forms.Label();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.RetryButton = new System.Windows.Forms.Button();
            this.CancellationButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // HeadingLabel
            // 
            this.HeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeadingLabel.Location = new System.Drawing.Point(12, 9);
            this.HeadingLabel.Name = "HeadingLabel";
            this.HeadingLabel.Size = new System.Drawing.Size(360, 24);
            this.HeadingLabel.TabIndex = 0;
            this.HeadingLabel.Text = "Configuration Required";
            // 
            // MessageLabel
            // 
            this.MessageLabel.Location = new System.Drawing.Point(12, 38);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(360, 60);
            this.MessageLabel.TabIndex = 1;
            // 
            // RetryButton
            // 
            this.RetryButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.RetryButton.Location = new System.Drawing.Point(216, 106);
            this.RetryButton.Name = "RetryButton";
            this.RetryButton.Size = new System.Drawing.Size(75, 23);
            this.RetryButton.TabIndex = 2;
            this.RetryButton.Text = "Retry";
            this.RetryButton.UseVisualStyleBackColor = true;
            // 
            // CancellationButton
            // 
            this.CancellationButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancellationButton.Location = new System.Drawing.Point(297, 106);
            this.CancellationButton.Name = "CancellationButton";
            this.CancellationButton.Size = new System.Drawing.Size(75, 23);
            this.CancellationButton.TabIndex = 3;
            this.CancellationButton.Text = "Cancel";
            this.CancellationButton.UseVisualStyleBackColor = true;
            // 
            // NotConfiguredForm
            // 
            this.AcceptButton = this.RetryButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancellationButton;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.Controls.Add(this.CancellationButton);
            this.Controls.Add(this.RetryButton);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.HeadingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotConfiguredForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iRip";
            this.ResumeLayout(false);

        }
    }
}
