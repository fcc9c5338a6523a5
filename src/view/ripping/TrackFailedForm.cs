/*
 * A modal dialog shown when one track could not be copied. The caller's message appears
 * untranslated under a translated heading. Enter chooses Retry. No CancelButton is set, so Escape
 * picks none of the three results, and closing the window gives DialogResult.Cancel, which none of
 * the buttons returns.
 */
using System;
using System.Windows.Forms;

namespace iPodRip.view.ripping
{
    /// <summary>
    /// Asks what to do with a track that failed to copy: Retry, Skip (DialogResult.Ignore) or Abort.
    /// </summary>
    public class TrackFailedForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label HeadingLabel;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Button RetryButton;
        private System.Windows.Forms.Button SkipButton;
        private System.Windows.Forms.Button AbortButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TrackFailedForm(string message)
        {
            // Creates the controls before the lines below write to them; before this call those
            // fields are null.
            InitializeComponent();

            HeadingLabel.Text = iPodRip.controller.localization.StringResource.Translate("The current track failed to copy.");
            // The caller's text is shown as given, not passed through Translate; a null message
            // leaves the label empty.
            MessageLabel.Text = message;
            RetryButton.Text = iPodRip.controller.localization.StringResource.Translate("Retry");
            SkipButton.Text = iPodRip.controller.localization.StringResource.Translate("Skip");
            AbortButton.Text = iPodRip.controller.localization.StringResource.Translate("Abort");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only base.Dispose does any work here.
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
            this.SkipButton = new System.Windows.Forms.Button();
            this.AbortButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // HeadingLabel
            // 
            this.HeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeadingLabel.Location = new System.Drawing.Point(12, 9);
            this.HeadingLabel.Name = "HeadingLabel";
            this.HeadingLabel.Size = new System.Drawing.Size(360, 24);
            this.HeadingLabel.TabIndex = 0;
            this.HeadingLabel.Text = "The current track failed to copy.";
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
            this.RetryButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.RetryButton.Location = new System.Drawing.Point(135, 106);
            this.RetryButton.Name = "RetryButton";
            this.RetryButton.Size = new System.Drawing.Size(75, 23);
            this.RetryButton.TabIndex = 2;
            this.RetryButton.Text = "Retry";
            this.RetryButton.UseVisualStyleBackColor = true;
            // 
            // SkipButton
            // 
            this.SkipButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.SkipButton.Location = new System.Drawing.Point(216, 106);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(75, 23);
            this.SkipButton.TabIndex = 3;
            this.SkipButton.Text = "Skip";
            this.SkipButton.UseVisualStyleBackColor = true;
            // 
            // AbortButton
            // 
            this.AbortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.AbortButton.Location = new System.Drawing.Point(297, 106);
            this.AbortButton.Name = "AbortButton";
            this.AbortButton.Size = new System.Drawing.Size(75, 23);
            this.AbortButton.TabIndex = 4;
            this.AbortButton.Text = "Abort";
            this.AbortButton.UseVisualStyleBackColor = true;
            // 
            // TrackFailedForm
            // 
            this.AcceptButton = this.RetryButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.Controls.Add(this.AbortButton);
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.RetryButton);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.HeadingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrackFailedForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iRip";
            this.ResumeLayout(false);

        }
    }
}
