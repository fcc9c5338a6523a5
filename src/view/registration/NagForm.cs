/*
 * Shows the registration state in a small fixed dialog. A registered copy shows the user name; any
 * other copy shows its trial track count out of 100. UpdateTracks reads Registrar and Registration
 * afresh on every call. The constructor calls it once, and Register calls it again after the modal
 * RegistrationEntryForm closes, so a registration made there shows at once. Continue carries
 * DialogResult.OK and is both the accept and the cancel button, so Enter, Escape and Continue all
 * close a modal NagForm with OK.
 */
using System;
using System.Windows.Forms;

using iPodRip.controller.registration;
using iPodRip.model.registration;

namespace iPodRip.view.registration
{
    /// <summary>
    /// Shows whether this copy is registered, and for an unregistered copy how many of the
    /// 100 trial tracks have been used.
    /// </summary>
    public class NagForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label DetailLabel;
        private System.Windows.Forms.Button RegisterButton;
        private System.Windows.Forms.Button ContinueButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NagForm()
        {
            // Creates the controls, so the captions and UpdateTracks below must come after this
            // call.
            InitializeComponent();

            // Replaces the designer's English captions with translated ones.
            RegisterButton.Text = iPodRip.controller.localization.StringResource.Translate("Register");
            ContinueButton.Text = iPodRip.controller.localization.StringResource.Translate("Continue");
            UpdateTracks();
        }

        /// <summary>
        /// Refreshes the registration state and the trial count. Call from the UI thread only.
        /// </summary>
        public void UpdateTracks()
        {
            if (Registrar.IsRegistered)
            {
                StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("This copy of iPodRip is registered to:");
                DetailLabel.Text = Registration.UserName;
            }
            else
            {
                StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("This copy of iPodRip is unregistered!");
                // 100 is the trial limit checked by Ripper.isTrialExpired.
                DetailLabel.Text = Registration.TrackCount + " / 100";
            }
        }

        /// <summary>
        /// Opens the registration entry modally, then refreshes the state shown.
        /// </summary>
        public void Register()
        {
            // The using block disposes the entry form once its modal loop ends, whatever result it
            // returned.
            using (RegistrationEntryForm registrationEntryForm = new RegistrationEntryForm())
            {
                registrationEntryForm.ShowDialog();
            }
            // Runs whether the user registered or cancelled, so the labels always match the
            // current state.
            UpdateTracks();
        }

        private void RegisterButton_Click(object sender, System.EventArgs e)
        {
            Register();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.StatusLabel = new System.Windows.Forms.Label();
            this.DetailLabel = new System.Windows.Forms.Label();
            this.RegisterButton = new System.Windows.Forms.Button();
            this.ContinueButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusLabel.Location = new System.Drawing.Point(12, 9);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(320, 24);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DetailLabel
            // 
            this.DetailLabel.Location = new System.Drawing.Point(12, 38);
            this.DetailLabel.Name = "DetailLabel";
            this.DetailLabel.Size = new System.Drawing.Size(320, 24);
            this.DetailLabel.TabIndex = 1;
            this.DetailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // RegisterButton
            // 
            this.RegisterButton.Location = new System.Drawing.Point(90, 72);
            this.RegisterButton.Name = "RegisterButton";
            this.RegisterButton.Size = new System.Drawing.Size(75, 23);
            this.RegisterButton.TabIndex = 2;
            this.RegisterButton.Text = "Register";
            this.RegisterButton.UseVisualStyleBackColor = true;
            this.RegisterButton.Click += new System.EventHandler(this.RegisterButton_Click);
            // 
            // ContinueButton
            // 
            this.ContinueButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ContinueButton.Location = new System.Drawing.Point(179, 72);
            this.ContinueButton.Name = "ContinueButton";
            this.ContinueButton.Size = new System.Drawing.Size(75, 23);
            this.ContinueButton.TabIndex = 3;
            this.ContinueButton.Text = "Continue";
            this.ContinueButton.UseVisualStyleBackColor = true;
            // 
            // NagForm
            // 
            this.AcceptButton = this.ContinueButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ContinueButton;
            this.ClientSize = new System.Drawing.Size(344, 107);
            this.Controls.Add(this.ContinueButton);
            this.Controls.Add(this.RegisterButton);
            this.Controls.Add(this.DetailLabel);
            this.Controls.Add(this.StatusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NagForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iRip";
            this.ResumeLayout(false);

        }
    }
}
