/*
 * Collects a name and serial code and passes them to Registrar.Register, which decides whether
 * they are accepted. The form is shown modally, either through plain ShowDialog or through
 * ShowExpiredDialog, which first replaces the heading. If the details are accepted, it thanks the
 * user and closes with DialogResult.OK. If they are refused, it shows a hint and stays open.
 * Cancel or Escape closes it with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

using iPodRip.controller.registration;

namespace iPodRip.view.registration
{
    /// <summary>
    /// Takes the name and serial code and hands them to Registrar.Register.
    /// </summary>
    public class RegistrationEntryForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label HeadingLabel;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label CodeLabel;
        private System.Windows.Forms.TextBox CodeTextBox;
        private System.Windows.Forms.Button RegisterButton;
        private System.Windows.Forms.Button CancellationButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RegistrationEntryForm()
        {
            InitializeComponent();

            // This heading is the default, and ShowExpiredDialog overwrites it, so that call must
            // come after construction.
            HeadingLabel.Text = iPodRip.controller.localization.StringResource.Translate("Enter the name and serial number used to register.");
            NameLabel.Text = iPodRip.controller.localization.StringResource.Translate("Name:");
            CodeLabel.Text = iPodRip.controller.localization.StringResource.Translate("Code:");
            RegisterButton.Text = iPodRip.controller.localization.StringResource.Translate("Register");
            CancellationButton.Text = iPodRip.controller.localization.StringResource.Translate("Cancel");
        }

        /// <summary>
        /// Shows the form modally under the "Demo expired!" heading, once the trial has run out.
        /// </summary>
        public void ShowExpiredDialog()
        {
            HeadingLabel.Text = iPodRip.controller.localization.StringResource.Translate("Demo expired!");
            // The result that ShowDialog returns is dropped here, so a caller that needs it reads
            // the form's DialogResult property after this returns.
            ShowDialog();
        }

        /// <summary>
        /// A refused name or code leaves the form open for another try.
        /// </summary>
        private void RegisterButton_Click(object sender, System.EventArgs e)
        {
            // Both texts are passed exactly as typed, and this form does no trimming or other
            // clean-up of its own.
            if (Registrar.Register(NameTextBox.Text, CodeTextBox.Text))
            {
                MessageBox.Show(this, iPodRip.controller.localization.StringResource.Translate("Thank you for your support!"), iPodRip.controller.localization.StringResource.Translate("Thank You!"));
                // The Register button has no DialogResult of its own, so success must set OK here
                // for the caller of ShowDialog to see it.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // No DialogResult is set on this path, so the modal loop keeps running and the
                // entered text stays in place for correction.
                MessageBox.Show(this, iPodRip.controller.localization.StringResource.Translate("Attention:  To ensure accuracy, please copy and paste both name and serial code from" +
                        " the purchase email.  Both of these values must match the email exactly."), iPodRip.controller.localization.StringResource.Translate("Invalid"));
            }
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
            this.NameLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.CodeLabel = new System.Windows.Forms.Label();
            this.CodeTextBox = new System.Windows.Forms.TextBox();
            this.RegisterButton = new System.Windows.Forms.Button();
            this.CancellationButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // HeadingLabel
            // 
            this.HeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeadingLabel.Location = new System.Drawing.Point(12, 9);
            this.HeadingLabel.Name = "HeadingLabel";
            this.HeadingLabel.Size = new System.Drawing.Size(360, 40);
            this.HeadingLabel.TabIndex = 0;
            // 
            // NameLabel
            // 
            this.NameLabel.Location = new System.Drawing.Point(12, 58);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(60, 20);
            this.NameLabel.TabIndex = 1;
            this.NameLabel.Text = "Name:";
            // 
            // NameTextBox
            // 
            this.NameTextBox.Location = new System.Drawing.Point(78, 55);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(294, 20);
            this.NameTextBox.TabIndex = 2;
            // 
            // CodeLabel
            // 
            this.CodeLabel.Location = new System.Drawing.Point(12, 87);
            this.CodeLabel.Name = "CodeLabel";
            this.CodeLabel.Size = new System.Drawing.Size(60, 20);
            this.CodeLabel.TabIndex = 3;
            this.CodeLabel.Text = "Code:";
            // 
            // CodeTextBox
            // 
            this.CodeTextBox.Location = new System.Drawing.Point(78, 84);
            this.CodeTextBox.Name = "CodeTextBox";
            this.CodeTextBox.Size = new System.Drawing.Size(294, 20);
            this.CodeTextBox.TabIndex = 4;
            // 
            // RegisterButton
            // 
            this.RegisterButton.Location = new System.Drawing.Point(216, 118);
            this.RegisterButton.Name = "RegisterButton";
            this.RegisterButton.Size = new System.Drawing.Size(75, 23);
            this.RegisterButton.TabIndex = 5;
            this.RegisterButton.Text = "Register";
            this.RegisterButton.UseVisualStyleBackColor = true;
            this.RegisterButton.Click += new System.EventHandler(this.RegisterButton_Click);
            // 
            // CancellationButton
            // 
            this.CancellationButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancellationButton.Location = new System.Drawing.Point(297, 118);
            this.CancellationButton.Name = "CancellationButton";
            this.CancellationButton.Size = new System.Drawing.Size(75, 23);
            this.CancellationButton.TabIndex = 6;
            this.CancellationButton.Text = "Cancel";
            this.CancellationButton.UseVisualStyleBackColor = true;
            // 
            // RegistrationEntryForm
            // 
            this.AcceptButton = this.RegisterButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancellationButton;
            this.ClientSize = new System.Drawing.Size(384, 153);
            this.Controls.Add(this.CancellationButton);
            this.Controls.Add(this.RegisterButton);
            this.Controls.Add(this.CodeTextBox);
            this.Controls.Add(this.CodeLabel);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.HeadingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationEntryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "iRip";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
