/*
 * Runs the start screen: after it is first shown it warns about a running iTunes, shows the nag
 * dialog for an unregistered copy and checks for updates, then a one-shot timer starts a blocking
 * loop that waits for a connected device and enables the two start buttons. Starting a rip hides
 * this window and hands the device and destination to an automatic or manual ripping form, while a
 * second timer polls for the device; losing it goes through DeviceError, which notifies that form
 * and restarts the search.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SharePodLib;

using iPodRip.model.autoupdate;
using iPodRip.model.registration;
using iPodRip.model.ripper;
using iPodRip.controller.browser;
using iPodRip.controller.itunes;
using iPodRip.controller.logging;
using iPodRip.controller.registration;
using iPodRip.view.registration;
using iPodRip.view.ripping;

using StringResource = iPodRip.controller.localization.StringResource;

namespace iPodRip.view
{
    /// <summary>
    /// The main window: finds the device, takes the destination and starts either ripping form.
    /// </summary>
    public class WelcomeForm : Form
    {
        /// <summary>
        /// Milliseconds between two looks for a device that is not there.
        /// </summary>
        private const int DEVICE_RETRY_INTERVAL = 3000;

        /// <summary>
        /// Owns the two timers, so disposing the form disposes them too.
        /// </summary>
        private IContainer components = null;
        private Label WelcomeLabel;
        private Label DestinationLabel;
        private RadioButton iTunesRadioButton;
        private RadioButton FolderRadioButton;
        private Label DestinationDescriptionLabel;
        private TextBox FolderTextBox;
        private Button BrowseButton;
        private CheckBox OrganizeCheckBox;
        private Button AutomaticButton;
        private Label AutomaticDescriptionLabel;
        private Button ManualButton;
        private Label ManualDescriptionLabel;
        private Panel StatusPanel;
        private Timer SearchTimer;
        private Timer DeviceTimer;

        /// <summary>
        /// The connected device, or null while searching; set only by lookForDevice and passed to
        /// whichever ripping form is opened.
        /// </summary>
        private IPod device = null;
        /// <summary>
        /// Created once here and given to every ripping form, so one nag dialog instance serves the
        /// whole run.
        /// </summary>
        private NagForm nagForm = null;
        /// <summary>
        /// The open ripping form or null; cleared both by DeviceError and by that form's FormClosed
        /// handler.
        /// </summary>
        private Form rippingForm = null;

        public WelcomeForm()
        {
            InitializeComponent();

            WelcomeLabel.Text = StringResource.Translate("Welcome");
            DestinationLabel.Text = StringResource.Translate("Destination:");
            iTunesRadioButton.Text = StringResource.Translate("iTunes");
            FolderRadioButton.Text = StringResource.Translate("Folder");
            BrowseButton.Text = StringResource.Translate("Browse");
            OrganizeCheckBox.Text = StringResource.Translate("Organize files in folders by Artist and Album");
            AutomaticButton.Text = StringResource.Translate("Automatic Recovery");
            AutomaticDescriptionLabel.Text = StringResource.Translate("Add all original songs and playlists to your iTunes library from your device.");
            ManualButton.Text = StringResource.Translate("Manual Import");
            ManualDescriptionLabel.Text = StringResource.Translate("Search through your device and import the songs and playlists you want.");

            nagForm = new NagForm();
            // Called by hand so the description and folder controls match the default iTunes
            // choice before the window appears; both arguments go unused.
            Destination_CheckedChanged(null, null);
        }

        /// <summary>
        /// Shows the window again after a ripping form closed. Abort means the run ended with an
        /// error, so the problem report is offered.
        /// </summary>
        public void Show(DialogResult dialogResult)
        {
            Show();
            if (dialogResult == DialogResult.Abort)
            {
                if (MessageBox.Show(this, StringResource.Translate("An application exception occured."), StringResource.Translate("Report Problem"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    new ProblemForm().ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Closes the open ripping form as if its device had gone, then looks for the device again.
        /// </summary>
        public void DeviceError()
        {
            // The poll timer stops first so its ticks cannot call this again while the form is
            // being told.
            DeviceTimer.Enabled = false;
            Form form = rippingForm;
            // The field is cleared before the form is notified, so anything that runs during
            // DeviceDisconnected already sees no open ripping form.
            rippingForm = null;
            if (form is AutomaticForm) ((AutomaticForm)form).DeviceDisconnected();
            if (form is ManualForm) ((ManualForm)form).DeviceDisconnected();
            // Restarts the search through the timer, which fires once about 100 ms later and calls
            // lookForDevice.
            SearchTimer.Enabled = true;
        }

        /// <summary>
        /// Looks for the device until one is found or the window closes, sleeping on the status
        /// panel between tries. The start buttons stay disabled until then.
        /// </summary>
        private void lookForDevice()
        {
            device = null;
            AutomaticButton.Enabled = false;
            ManualButton.Enabled = false;
            StatusPanel.Text = StringResource.Translate("Looking for iPod Device ...");
            // Refresh paints the new text now, because the loop below keeps the UI thread busy.
            StatusPanel.Refresh();

            while (!IsDisposed && Visible)
            {
                device = IPod.GetConnectedIPod();
                if (null != device) break;
                StatusPanel.Text = StringResource.Translate("No iPod found! Plug in your iPod...");
                StatusPanel.Sleep(DEVICE_RETRY_INTERVAL);
            }
            // Leaving here keeps both start buttons disabled, so no rip can start without a
            // device.
            if (null == device || IsDisposed) return;

            // The family name with underscores turned into spaces, then a second line such as "120
            // songs, 8 playlists" from the device's track and playlist counts.
            StatusPanel.Text = device.DeviceInfo.Family.ToString().Replace('_', ' ') + "\n" +
                device.Tracks.Count + " songs, " + device.Playlists.Count + " playlists";
            AutomaticButton.Enabled = true;
            ManualButton.Enabled = true;
        }

        /// <summary>
        /// Asks about iTunes, the registration and updates, then looks for the device. Once only:
        /// Mono raises Shown again each time the window comes back.
        /// </summary>
        private void WelcomeForm_Shown(object sender, EventArgs e)
        {
            Shown -= new EventHandler(WelcomeForm_Shown);
            if (iTunesHelper.IsRunning())
            {
                MessageBox.Show(this, StringResource.Translate("iTunes is currently running.\\n\\nWe suggest that you close iTunes before continuing."), StringResource.Translate("iTunes is Running"));
            }
            if (!Registrar.IsRegistered)
            {
                nagForm.ShowDialog(this);
            }
            checkForUpdates();
            // The search starts from the timer instead of here, so this handler returns and the
            // window finishes showing first.
            SearchTimer.Enabled = true;
        }

        /// <summary>
        /// Checks the manifest at most once a day and offers a newer release for download.
        /// </summary>
        private void checkForUpdates()
        {
            // Less than 24 hours since the last stamp skips the check.
            if (DateTime.Now - Registration.LastUpdateCheck < TimeSpan.FromDays(1)) return;

            Manifest manifest = Manifest.Load(Properties.Settings.Default.ManifestUrl);
            // The stamp is written and saved before the result is looked at, so a null manifest or
            // one without a release also waits a full day before the next try.
            Registration.LastUpdateCheck = DateTime.Now;
            Registrar.SaveRegistration();
            if (null == manifest || null == manifest.Release) return;

            try
            {
                // Version compares part by part as numbers, so 1.2.10 counts as newer than 1.2.9;
                // a malformed version string throws and ends in the catch below.
                if (new Version(manifest.Release.Version) > new Version(Application.ProductVersion))
                {
                    if (MessageBox.Show(this, "iRip " + manifest.Release.Version + " is available. Download it now?", StringResource.Translate("Updates"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        BrowserHelper.Show(manifest.Release.Url);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("WelcomeForm.checkForUpdates failed.", ex);
            }
        }

        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            // Switched off at once so this tick runs only one search; lookForDevice does its own
            // retrying.
            SearchTimer.Enabled = false;
            lookForDevice();
        }

        private void DeviceTimer_Tick(object sender, EventArgs e)
        {
            // Polled every DEVICE_RETRY_INTERVAL ms while a ripping form is open; a null result
            // counts as the device being gone.
            if (null == IPod.GetConnectedIPod())
            {
                DeviceError();
            }
        }

        /// <summary>
        /// Both radio buttons call this, so one change of destination runs it twice; the result
        /// depends only on FolderRadioButton, so both runs agree.
        /// </summary>
        private void Destination_CheckedChanged(object sender, EventArgs e)
        {
            if (FolderRadioButton.Checked)
            {
                DestinationDescriptionLabel.Text = StringResource.Translate("Copy each file from the iPod device and place it in the directory specified above.  " +
                        "These files will be named as they are stored in the iPod file system.");
            }
            else
            {
                DestinationDescriptionLabel.Text = StringResource.Translate("Copy each file from the iPod device and automatically import it into your iTunes lib" +
                        "rary.");
            }
            // The folder path, browse and organize controls are usable only for a folder
            // destination.
            FolderTextBox.Enabled = FolderRadioButton.Checked;
            BrowseButton.Enabled = FolderRadioButton.Checked;
            OrganizeCheckBox.Enabled = FolderRadioButton.Checked;
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = StringResource.Translate("Select the folder to place all ripped music:");
            // The dialog opens at the typed folder; a cancelled dialog leaves the text as it was.
            dialog.SelectedPath = FolderTextBox.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                FolderTextBox.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Hides this window and shows the ripping form; a folder destination needs a folder.
        /// </summary>
        private void openRippingForm(bool automatic)
        {
            RipToEnum ripTo = FolderRadioButton.Checked ? RipToEnum.Folder : RipToEnum.iTunes;
            string folder = FolderTextBox.Text.Trim();
            // Only an empty path is refused here; any other path is passed on as typed.
            if (ripTo == RipToEnum.Folder && folder == "")
            {
                MessageBox.Show(this, StringResource.Translate("The folder does not exist:"), StringResource.Translate("Folder Does Not Exist"));
                return;
            }

            Hide();
            if (automatic)
            {
                rippingForm = new AutomaticForm(this, device, nagForm, ripTo, folder, OrganizeCheckBox.Checked);
            }
            else
            {
                rippingForm = new ManualForm(this, device, nagForm, ripTo, folder);
            }
            // Subscribed before Show, so closing this form always stops the device poll and clears
            // the field.
            rippingForm.FormClosed += new FormClosedEventHandler(rippingForm_FormClosed);
            rippingForm.Show();
            DeviceTimer.Enabled = true;
        }

        private void rippingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // With the poll stopped, a device unplugged after the rip no longer leads to
            // DeviceError.
            DeviceTimer.Enabled = false;
            rippingForm = null;
        }

        private void AutomaticButton_Click(object sender, EventArgs e)
        {
            openRippingForm(true);
        }

        private void ManualButton_Click(object sender, EventArgs e)
        {
            openRippingForm(false);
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
        /// The start buttons begin disabled and the search timer begins stopped; its 100 ms
        /// interval only delays the start of each search.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeForm));
            this.WelcomeLabel = new System.Windows.Forms.Label();
            this.DestinationLabel = new System.Windows.Forms.Label();
            this.iTunesRadioButton = new System.Windows.Forms.RadioButton();
            this.FolderRadioButton = new System.Windows.Forms.RadioButton();
            this.DestinationDescriptionLabel = new System.Windows.Forms.Label();
            this.FolderTextBox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.OrganizeCheckBox = new System.Windows.Forms.CheckBox();
            this.AutomaticButton = new System.Windows.Forms.Button();
            this.AutomaticDescriptionLabel = new System.Windows.Forms.Label();
            this.ManualButton = new System.Windows.Forms.Button();
            this.ManualDescriptionLabel = new System.Windows.Forms.Label();
            this.StatusPanel = new iPodRip.view.Panel();
            this.SearchTimer = new System.Windows.Forms.Timer(this.components);
            this.DeviceTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // WelcomeLabel
            // 
            this.WelcomeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WelcomeLabel.Location = new System.Drawing.Point(12, 9);
            this.WelcomeLabel.Name = "WelcomeLabel";
            this.WelcomeLabel.Size = new System.Drawing.Size(312, 24);
            this.WelcomeLabel.TabIndex = 0;
            this.WelcomeLabel.Text = "Welcome";
            this.WelcomeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DestinationLabel
            // 
            this.DestinationLabel.Location = new System.Drawing.Point(12, 42);
            this.DestinationLabel.Name = "DestinationLabel";
            this.DestinationLabel.Size = new System.Drawing.Size(80, 20);
            this.DestinationLabel.TabIndex = 1;
            this.DestinationLabel.Text = "Destination:";
            // 
            // iTunesRadioButton
            // 
            this.iTunesRadioButton.Checked = true;
            this.iTunesRadioButton.Location = new System.Drawing.Point(98, 40);
            this.iTunesRadioButton.Name = "iTunesRadioButton";
            this.iTunesRadioButton.Size = new System.Drawing.Size(80, 20);
            this.iTunesRadioButton.TabIndex = 2;
            this.iTunesRadioButton.Text = "iTunes";
            this.iTunesRadioButton.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // FolderRadioButton
            // 
            this.FolderRadioButton.Location = new System.Drawing.Point(184, 40);
            this.FolderRadioButton.Name = "FolderRadioButton";
            this.FolderRadioButton.Size = new System.Drawing.Size(80, 20);
            this.FolderRadioButton.TabIndex = 3;
            this.FolderRadioButton.Text = "Folder";
            this.FolderRadioButton.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // FolderTextBox
            // 
            this.FolderTextBox.Location = new System.Drawing.Point(15, 66);
            this.FolderTextBox.Name = "FolderTextBox";
            this.FolderTextBox.Size = new System.Drawing.Size(228, 20);
            this.FolderTextBox.TabIndex = 4;
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new System.Drawing.Point(249, 64);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(75, 23);
            this.BrowseButton.TabIndex = 5;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // OrganizeCheckBox
            // 
            this.OrganizeCheckBox.Checked = true;
            this.OrganizeCheckBox.Location = new System.Drawing.Point(15, 92);
            this.OrganizeCheckBox.Name = "OrganizeCheckBox";
            this.OrganizeCheckBox.Size = new System.Drawing.Size(309, 20);
            this.OrganizeCheckBox.TabIndex = 6;
            this.OrganizeCheckBox.Text = "Organize files in folders by Artist and Album";
            // 
            // DestinationDescriptionLabel
            // 
            this.DestinationDescriptionLabel.Location = new System.Drawing.Point(12, 116);
            this.DestinationDescriptionLabel.Name = "DestinationDescriptionLabel";
            this.DestinationDescriptionLabel.Size = new System.Drawing.Size(312, 44);
            this.DestinationDescriptionLabel.TabIndex = 7;
            // 
            // AutomaticButton
            // 
            this.AutomaticButton.Enabled = false;
            this.AutomaticButton.Location = new System.Drawing.Point(12, 168);
            this.AutomaticButton.Name = "AutomaticButton";
            this.AutomaticButton.Size = new System.Drawing.Size(120, 36);
            this.AutomaticButton.TabIndex = 8;
            this.AutomaticButton.Text = "Automatic Recovery";
            this.AutomaticButton.UseVisualStyleBackColor = true;
            this.AutomaticButton.Click += new System.EventHandler(this.AutomaticButton_Click);
            // 
            // AutomaticDescriptionLabel
            // 
            this.AutomaticDescriptionLabel.Location = new System.Drawing.Point(138, 168);
            this.AutomaticDescriptionLabel.Name = "AutomaticDescriptionLabel";
            this.AutomaticDescriptionLabel.Size = new System.Drawing.Size(186, 36);
            this.AutomaticDescriptionLabel.TabIndex = 9;
            // 
            // ManualButton
            // 
            this.ManualButton.Enabled = false;
            this.ManualButton.Location = new System.Drawing.Point(12, 212);
            this.ManualButton.Name = "ManualButton";
            this.ManualButton.Size = new System.Drawing.Size(120, 36);
            this.ManualButton.TabIndex = 10;
            this.ManualButton.Text = "Manual Import";
            this.ManualButton.UseVisualStyleBackColor = true;
            this.ManualButton.Click += new System.EventHandler(this.ManualButton_Click);
            // 
            // ManualDescriptionLabel
            // 
            this.ManualDescriptionLabel.Location = new System.Drawing.Point(138, 212);
            this.ManualDescriptionLabel.Name = "ManualDescriptionLabel";
            this.ManualDescriptionLabel.Size = new System.Drawing.Size(186, 36);
            this.ManualDescriptionLabel.TabIndex = 11;
            // 
            // StatusPanel
            // 
            this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusPanel.Location = new System.Drawing.Point(0, 258);
            this.StatusPanel.Name = "StatusPanel";
            this.StatusPanel.Size = new System.Drawing.Size(336, 60);
            this.StatusPanel.TabIndex = 12;
            // 
            // SearchTimer
            // 
            this.SearchTimer.Interval = 100;
            this.SearchTimer.Tick += new System.EventHandler(this.SearchTimer_Tick);
            // 
            // DeviceTimer
            // 
            this.DeviceTimer.Interval = DEVICE_RETRY_INTERVAL;
            this.DeviceTimer.Tick += new System.EventHandler(this.DeviceTimer_Tick);
            // 
            // WelcomeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(336, 318);
            this.Controls.Add(this.StatusPanel);
            this.Controls.Add(this.ManualDescriptionLabel);
            this.Controls.Add(this.ManualButton);
            this.Controls.Add(this.AutomaticDescriptionLabel);
            this.Controls.Add(this.AutomaticButton);
            this.Controls.Add(this.DestinationDescriptionLabel);
            this.Controls.Add(this.OrganizeCheckBox);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.FolderTextBox);
            this.Controls.Add(this.FolderRadioButton);
            this.Controls.Add(this.iTunesRadioButton);
            this.Controls.Add(this.DestinationLabel);
            this.Controls.Add(this.WelcomeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "WelcomeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iRip";
            this.Shown += new System.EventHandler(this.WelcomeForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
