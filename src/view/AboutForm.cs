/*
 * Fills a fixed dialog with the product name and version taken from the application, then picks
 * the registration line and the user name by asking Registrar whether this copy is registered.
 */
using System.ComponentModel;
using System.Windows.Forms;
using iPodRip.controller.localization;
using iPodRip.controller.registration;
using iPodRip.model.registration;

namespace iPodRip.view
{
    /// <summary>
    /// Shows the program's name and version and whether this copy is registered, and to whom.
    /// </summary>
    public class AboutForm : Form
    {
        private Label NameLabel;
        private Label VersionLabel;
        private Label RegistrationLabel;
        private Label UserNameLabel;
        private Button OKButton;

        private IContainer components = null;

        public AboutForm()
        {
            InitializeComponent();

            NameLabel.Text = Application.ProductName;
            VersionLabel.Text = "Version " + Application.ProductVersion;
            if (Registrar.IsRegistered)
            {
                // Only the caption goes through Translate; the registered name is shown exactly as
                // stored.
                RegistrationLabel.Text = StringResource.Translate("This copy of iPodRip is registered to:");
                UserNameLabel.Text = Registration.UserName;
            }
            else
            {
                RegistrationLabel.Text = StringResource.Translate("This copy of iPodRip is unregistered!");
                UserNameLabel.Text = "";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Escape both close the dialog
        /// with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.NameLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.RegistrationLabel = new System.Windows.Forms.Label();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NameLabel
            // 
            this.NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NameLabel.Location = new System.Drawing.Point(12, 12);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(296, 24);
            this.NameLabel.TabIndex = 0;
            this.NameLabel.Text = "iPodRip";
            this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VersionLabel
            // 
            this.VersionLabel.Location = new System.Drawing.Point(12, 40);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(296, 18);
            this.VersionLabel.TabIndex = 1;
            this.VersionLabel.Text = "Version";
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // RegistrationLabel
            // 
            this.RegistrationLabel.Location = new System.Drawing.Point(12, 70);
            this.RegistrationLabel.Name = "RegistrationLabel";
            this.RegistrationLabel.Size = new System.Drawing.Size(296, 18);
            this.RegistrationLabel.TabIndex = 2;
            this.RegistrationLabel.Text = "This copy of iPodRip is unregistered!";
            this.RegistrationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UserNameLabel.Location = new System.Drawing.Point(12, 90);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new System.Drawing.Size(296, 18);
            this.UserNameLabel.TabIndex = 3;
            this.UserNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(122, 120);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(320, 155);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.UserNameLabel);
            this.Controls.Add(this.RegistrationLabel);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.NameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About iRip";
            this.ResumeLayout(false);

        }
    }
}
