/*
 * Collects an email address, a problem description and the current log, checks them, and posts
 * them with the program, iTunes and OS versions in one web request. The log box is filled from
 * Logger when the form opens and can be emptied through Logger.Clear after a confirmation. The
 * dialog closes with OK only after a successful post; a send error is logged, shown to the user,
 * and leaves the form open for another try.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Windows.Forms;

using iPodRip.controller.itunes;
using iPodRip.controller.logging;

namespace iPodRip.view
{
    /// <summary>
    /// Sends the user's problem description, the log and version details to the report address
    /// (Properties.Settings.Default.ProblemReportUrl) as a form post.
    /// </summary>
    public class ProblemForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.TextBox EmailTextBox;
        private System.Windows.Forms.Label VerifyEmailLabel;
        private System.Windows.Forms.TextBox VerifyEmailTextBox;
        private System.Windows.Forms.Label ProblemLabel;
        private System.Windows.Forms.TextBox ProblemTextBox;
        private System.Windows.Forms.Label LogLabel;
        private System.Windows.Forms.TextBox LogTextBox;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.Label PrivacyLabel;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Button CancellationButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ProblemForm()
        {
            InitializeComponent();

            Text = iPodRip.controller.localization.StringResource.Translate("Report Problem");
            EmailLabel.Text = iPodRip.controller.localization.StringResource.Translate("Email");
            VerifyEmailLabel.Text = iPodRip.controller.localization.StringResource.Translate("Verify Email");
            ProblemLabel.Text = iPodRip.controller.localization.StringResource.Translate("Problem");
            LogLabel.Text = iPodRip.controller.localization.StringResource.Translate("Log");
            PrivacyLabel.Text = iPodRip.controller.localization.StringResource.Translate("Privacy: the provided information is not shared within anyone and will only be used" +
                        " for diagnosing and solving the problem you\'re experiencing.");
            SubmitButton.Text = iPodRip.controller.localization.StringResource.Translate("Submit");
            CancellationButton.Text = iPodRip.controller.localization.StringResource.Translate("Cancel");

            // Loaded once at construction; log entries written later do not appear until the form
            // is opened again.
            LogTextBox.Text = Logger.Load();
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this,
                iPodRip.controller.localization.StringResource.Translate("Are you sure you want to clear the log file?\\n\\nOnce cleared, the log entries canno" +
                        "t be recovered."),
                iPodRip.controller.localization.StringResource.Translate("Clear Log?"), MessageBoxButtons.YesNo);
            // Any answer but Yes leaves the log untouched.
            if ( result != DialogResult.Yes ) return;

            // Empties the stored log and then the box, so a report sent afterwards carries an
            // empty log.
            Logger.Clear();
            LogTextBox.Text = "";
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            string caption = iPodRip.controller.localization.StringResource.Translate("Report Problem");
            // Both fields are compared after trimming, so " a@b " and "a@b" match; an empty
            // address fails even when both fields are empty.
            string email = EmailTextBox.Text.Trim();
            if ( email.Length == 0 || email != VerifyEmailTextBox.Text.Trim() ) {
                MessageBox.Show(this, iPodRip.controller.localization.StringResource.Translate("Email and Verify Email are required and must match."), caption);
                return;
            }
            // Whitespace-only text counts as empty; the untrimmed text is what gets sent.
            if ( ProblemTextBox.Text.Trim().Length == 0 ) {
                MessageBox.Show(this, iPodRip.controller.localization.StringResource.Translate("Problem is required.\\n\\nPlease a detailed summary of the problem and and details that" +
                        " might help reproduce the problem so we can help solve it."), caption);
                return;
            }

            // Six form fields; only the email is sent trimmed, the problem and log go as they
            // stand.
            NameValueCollection values = new NameValueCollection();
            values["email"] = email;
            values["problem"] = ProblemTextBox.Text;
            values["log"] = LogTextBox.Text;
            // The same ProductVersion string the update check compares against the manifest.
            values["version"] = Application.ProductVersion;
            values["itunesVersion"] = iTunesHelper.Version();
            values["osVersion"] = Environment.OSVersion.ToString();

            // The post runs on the UI thread, so the wait cursor stays until it returns or throws.
            Cursor = Cursors.WaitCursor;
            try {
                using ( WebClient client = new WebClient() ) {
                    // UploadValues posts the collection as a URL-encoded form and blocks until the
                    // reply; the using block disposes the client either way.
                    client.UploadValues(Properties.Settings.Default.ProblemReportUrl, values);
                }
            }
            catch ( Exception ex ) {
                // The cursor must be restored here too, because the early return skips the reset
                // after the try.
                Cursor = Cursors.Default;
                // The exception detail goes only to the log; the user sees a short translated
                // message.
                Logger.Log("The problem report could not be sent.", ex);
                MessageBox.Show(this, iPodRip.controller.localization.StringResource.Translate("The problem report could not be sent."), caption);
                return;
            }
            Cursor = Cursors.Default;

            MessageBox.Show(this, iPodRip.controller.localization.StringResource.Translate("The problem report has been sent.\\n\\nWe will respond as soon as we can."),
                iPodRip.controller.localization.StringResource.Translate("Problem Reported"));
            // DialogResult marks the dialog as succeeded for a caller using ShowDialog; Close then
            // ends it.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // This form's designer code never creates components, so only the base disposal does
            // work.
            if ( disposing && (components != null) ) {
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
            this.EmailLabel = new System.Windows.Forms.Label();
            this.EmailTextBox = new System.Windows.Forms.TextBox();
            this.VerifyEmailLabel = new System.Windows.Forms.Label();
            this.VerifyEmailTextBox = new System.Windows.Forms.TextBox();
            this.ProblemLabel = new System.Windows.Forms.Label();
            this.ProblemTextBox = new System.Windows.Forms.TextBox();
            this.LogLabel = new System.Windows.Forms.Label();
            this.LogTextBox = new System.Windows.Forms.TextBox();
            this.ClearButton = new System.Windows.Forms.Button();
            this.PrivacyLabel = new System.Windows.Forms.Label();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CancellationButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // EmailLabel
            // 
            this.EmailLabel.Location = new System.Drawing.Point(12, 15);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.Size = new System.Drawing.Size(92, 13);
            this.EmailLabel.TabIndex = 0;
            this.EmailLabel.Text = "Email";
            // 
            // EmailTextBox
            // 
            this.EmailTextBox.Location = new System.Drawing.Point(110, 12);
            this.EmailTextBox.Name = "EmailTextBox";
            this.EmailTextBox.Size = new System.Drawing.Size(330, 20);
            this.EmailTextBox.TabIndex = 1;
            // 
            // VerifyEmailLabel
            // 
            this.VerifyEmailLabel.Location = new System.Drawing.Point(12, 41);
            this.VerifyEmailLabel.Name = "VerifyEmailLabel";
            this.VerifyEmailLabel.Size = new System.Drawing.Size(92, 13);
            this.VerifyEmailLabel.TabIndex = 2;
            this.VerifyEmailLabel.Text = "Verify Email";
            // 
            // VerifyEmailTextBox
            // 
            this.VerifyEmailTextBox.Location = new System.Drawing.Point(110, 38);
            this.VerifyEmailTextBox.Name = "VerifyEmailTextBox";
            this.VerifyEmailTextBox.Size = new System.Drawing.Size(330, 20);
            this.VerifyEmailTextBox.TabIndex = 3;
            // 
            // ProblemLabel
            // 
            this.ProblemLabel.Location = new System.Drawing.Point(12, 67);
            this.ProblemLabel.Name = "ProblemLabel";
            this.ProblemLabel.Size = new System.Drawing.Size(92, 13);
            this.ProblemLabel.TabIndex = 4;
            this.ProblemLabel.Text = "Problem";
            // 
            // ProblemTextBox
            // 
            this.ProblemTextBox.AcceptsReturn = true;
            this.ProblemTextBox.Location = new System.Drawing.Point(110, 64);
            this.ProblemTextBox.Multiline = true;
            this.ProblemTextBox.Name = "ProblemTextBox";
            this.ProblemTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ProblemTextBox.Size = new System.Drawing.Size(330, 100);
            this.ProblemTextBox.TabIndex = 5;
            // 
            // LogLabel
            // 
            this.LogLabel.Location = new System.Drawing.Point(12, 173);
            this.LogLabel.Name = "LogLabel";
            this.LogLabel.Size = new System.Drawing.Size(92, 13);
            this.LogLabel.TabIndex = 6;
            this.LogLabel.Text = "Log";
            // 
            // LogTextBox
            // 
            this.LogTextBox.Location = new System.Drawing.Point(110, 170);
            this.LogTextBox.Multiline = true;
            this.LogTextBox.Name = "LogTextBox";
            this.LogTextBox.ReadOnly = true;
            this.LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.LogTextBox.Size = new System.Drawing.Size(330, 120);
            this.LogTextBox.TabIndex = 7;
            this.LogTextBox.WordWrap = false;
            // 
            // ClearButton
            // 
            this.ClearButton.Location = new System.Drawing.Point(12, 196);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(75, 23);
            this.ClearButton.TabIndex = 8;
            this.ClearButton.Text = "Clear";
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // PrivacyLabel
            // 
            this.PrivacyLabel.Location = new System.Drawing.Point(12, 300);
            this.PrivacyLabel.Name = "PrivacyLabel";
            this.PrivacyLabel.Size = new System.Drawing.Size(428, 30);
            this.PrivacyLabel.TabIndex = 9;
            this.PrivacyLabel.Text = "Privacy";
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(284, 340);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 10;
            this.SubmitButton.Text = "Submit";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CancellationButton
            // 
            this.CancellationButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancellationButton.Location = new System.Drawing.Point(365, 340);
            this.CancellationButton.Name = "CancellationButton";
            this.CancellationButton.Size = new System.Drawing.Size(75, 23);
            this.CancellationButton.TabIndex = 11;
            this.CancellationButton.Text = "Cancel";
            this.CancellationButton.UseVisualStyleBackColor = true;
            // 
            // ProblemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancellationButton;
            this.ClientSize = new System.Drawing.Size(452, 375);
            this.Controls.Add(this.CancellationButton);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.PrivacyLabel);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.LogTextBox);
            this.Controls.Add(this.LogLabel);
            this.Controls.Add(this.ProblemTextBox);
            this.Controls.Add(this.ProblemLabel);
            this.Controls.Add(this.VerifyEmailTextBox);
            this.Controls.Add(this.VerifyEmailLabel);
            this.Controls.Add(this.EmailTextBox);
            this.Controls.Add(this.EmailLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProblemForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Problem";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
