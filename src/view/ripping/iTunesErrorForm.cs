/*
 * A modal dialog offered after the connection to iTunes fails. Each button sets a DialogResult in
 * InitializeComponent, and the ShowDialog below turns that result into a ResponseEnum. The Folder
 * button borrows DialogResult.Yes as its code. Captions are translated after the controls exist.
 * Enter picks Retry and Escape picks Cancel.
 */
using System;
using System.Windows.Forms;

namespace iPodRip.view.ripping
{
    /// <summary>
    /// Offers a way on after the connection to iTunes failed: retry, rip to a folder instead, or cancel.
    /// </summary>
    public class iTunesErrorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Cancel is the first member, so it is value 0 and default(ResponseEnum).
        /// </summary>
        public enum ResponseEnum { Cancel, Retry, RipToFolder }

        private System.Windows.Forms.Label HeadingLabel;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Button RetryButton;
        private System.Windows.Forms.Button FolderButton;
        private System.Windows.Forms.Button CancellationButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public iTunesErrorForm()
        {
            // Must run before the caption assignments, which would otherwise hit null fields.
            InitializeComponent();

            HeadingLabel.Text = iPodRip.controller.localization.StringResource.Translate("iTunes Failed");
            MessageLabel.Text = iPodRip.controller.localization.StringResource.Translate("The connection to iTunes failed.\\n\\nCheck to ensure that iTunes does not have any di" +
                        "alogs open.  If so, close them and retry.");
            RetryButton.Text = iPodRip.controller.localization.StringResource.Translate("Retry");
            FolderButton.Text = iPodRip.controller.localization.StringResource.Translate("Folder");
            CancellationButton.Text = iPodRip.controller.localization.StringResource.Translate("Cancel");
        }

        /// <summary>
        /// Shows the form modally and maps the button pressed to a response. Closing the form
        /// counts as Cancel.
        /// </summary>
        public new ResponseEnum ShowDialog(IWin32Window owner)
        {
            // ShowDialog is hidden with new, not overridden, so this mapping runs only when it is
            // called through an iTunesErrorForm reference; a call through a Form variable gets the
            // raw DialogResult.
            DialogResult result = base.ShowDialog(owner);
            if (result == DialogResult.Retry) return ResponseEnum.Retry;
            // Yes is the code FolderButton sets in InitializeComponent; if one is changed without
            // the other, the Folder choice falls through to Cancel.
            if (result == DialogResult.Yes) return ResponseEnum.RipToFolder;
            // Every other result ends here, including the Cancel button, Escape and closing the
            // window.
            return ResponseEnum.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so the check skips the call and only the base
            // form is disposed.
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
            this.FolderButton = new System.Windows.Forms.Button();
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
            this.HeadingLabel.Text = "iTunes Failed";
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
            // FolderButton
            // 
            this.FolderButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.FolderButton.Location = new System.Drawing.Point(216, 106);
            this.FolderButton.Name = "FolderButton";
            this.FolderButton.Size = new System.Drawing.Size(75, 23);
            this.FolderButton.TabIndex = 3;
            this.FolderButton.Text = "Folder";
            this.FolderButton.UseVisualStyleBackColor = true;
            // 
            // CancellationButton
            // 
            this.CancellationButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancellationButton.Location = new System.Drawing.Point(297, 106);
            this.CancellationButton.Name = "CancellationButton";
            this.CancellationButton.Size = new System.Drawing.Size(75, 23);
            this.CancellationButton.TabIndex = 4;
            this.CancellationButton.Text = "Cancel";
            this.CancellationButton.UseVisualStyleBackColor = true;
            // 
            // iTunesErrorForm
            // 
            this.AcceptButton = this.RetryButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancellationButton;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.Controls.Add(this.CancellationButton);
            this.Controls.Add(this.FolderButton);
            this.Controls.Add(this.RetryButton);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.HeadingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "iTunesErrorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iRip";
            this.ResumeLayout(false);

        }
    }
}
