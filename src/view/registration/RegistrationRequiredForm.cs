/*
 * Tells the user the trial is used up, shows how many tracks have been handled, and asks whether
 * to register. It takes no action itself: Register closes the modal dialog with OK and Cancel
 * closes it with Cancel. Enter and Escape map onto those two buttons, so the caller acts on the
 * returned result.
 */
using System;
using System.Windows.Forms;

using iPodRip.model.registration;

namespace iPodRip.view.registration
{
    /// <summary>
    /// Shown when the trial has run out. Register gives DialogResult.OK, Cancel gives Cancel.
    /// </summary>
    public class RegistrationRequiredForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label HeadingLabel;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Label RegisteringLabel;
        private System.Windows.Forms.Button RegisterButton;
        private System.Windows.Forms.Button CancellationButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RegistrationRequiredForm()
        {
            InitializeComponent();

            HeadingLabel.Text = iPodRip.controller.localization.StringResource.Translate("Registration Required!");
            // Translate runs on the template before the count is put in, so every translation must
            // keep the %d token. With TrackCount at 100, the untranslated text reads "You have
            // used iPodRip for 100 songs." The count is read once here, so the text shows the
            // value from when the form was built.
            MessageLabel.Text = iPodRip.controller.localization.StringResource.Translate("You have used iPodRip for %d songs. You must register to continue using the" +
                        " application. Registration is easy and takes less than two minutes.").Replace("%d", Registration.TrackCount.ToString());
            RegisteringLabel.Text = iPodRip.controller.localization.StringResource.Translate("Registering is quick, easy, secure, and enables iPodRip for unlimited use.");
            RegisterButton.Text = iPodRip.controller.localization.StringResource.Translate("Register");
            CancellationButton.Text = iPodRip.controller.localization.StringResource.Translate("Cancel");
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
            this.HeadingLabel = new System.Windows.Forms.Label();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.RegisteringLabel = new System.Windows.Forms.Label();
            this.RegisterButton = new System.Windows.Forms.Button();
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
            this.HeadingLabel.Text = "Registration Required!";
            // 
            // MessageLabel
            // 
            this.MessageLabel.Location = new System.Drawing.Point(12, 38);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(360, 45);
            this.MessageLabel.TabIndex = 1;
            // 
            // RegisteringLabel
            // 
            this.RegisteringLabel.Location = new System.Drawing.Point(12, 88);
            this.RegisteringLabel.Name = "RegisteringLabel";
            this.RegisteringLabel.Size = new System.Drawing.Size(360, 30);
            this.RegisteringLabel.TabIndex = 2;
            // 
            // RegisterButton
            // 
            this.RegisterButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.RegisterButton.Location = new System.Drawing.Point(216, 124);
            this.RegisterButton.Name = "RegisterButton";
            this.RegisterButton.Size = new System.Drawing.Size(75, 23);
            this.RegisterButton.TabIndex = 3;
            this.RegisterButton.Text = "Register";
            this.RegisterButton.UseVisualStyleBackColor = true;
            // 
            // CancellationButton
            // 
            this.CancellationButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancellationButton.Location = new System.Drawing.Point(297, 124);
            this.CancellationButton.Name = "CancellationButton";
            this.CancellationButton.Size = new System.Drawing.Size(75, 23);
            this.CancellationButton.TabIndex = 4;
            this.CancellationButton.Text = "Cancel";
            this.CancellationButton.UseVisualStyleBackColor = true;
            // 
            // RegistrationRequiredForm
            // 
            this.AcceptButton = this.RegisterButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancellationButton;
            this.ClientSize = new System.Drawing.Size(384, 159);
            this.Controls.Add(this.CancellationButton);
            this.Controls.Add(this.RegisterButton);
            this.Controls.Add(this.RegisteringLabel);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.HeadingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationRequiredForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iRip";
            this.ResumeLayout(false);

        }
    }
}
