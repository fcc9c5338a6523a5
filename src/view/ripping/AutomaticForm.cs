/*
 * Runs an automatic import of everything on an iPod. On a one-shot timer tick it queues one job
 * holding every device track plus one job per ordinary playlist, then starts a Ripper. The Ripper
 * reports progress through events that may arrive off the UI thread, so each handler re-enters
 * itself on the UI thread through Invoke before touching controls. The failure and configuration
 * handlers show modal dialogs and pass the user's choice back to the ripper through the event
 * arguments. Closing the form stops the ripper and shows the parent WelcomeForm with the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using SharePodLib;
using SharePodLib.Parsers.iTunesDB;

using iPodRip.model;
using iPodRip.model.ripper;

using iPodRip.view.registration;

using iPodRip.controller.logging;
using iPodRip.controller.ripper;

namespace iPodRip.view.ripping
{
	public class AutomaticForm : System.Windows.Forms.Form
	{		
		private System.Windows.Forms.Label AutomaticLabel;
		private System.Windows.Forms.Label TracksLabel;
		private System.Windows.Forms.ProgressBar ProgressBar;
		private System.Windows.Forms.Label CurrentLabel;
		private System.Windows.Forms.Label TrackLabel;
		private System.Windows.Forms.Timer StartTimer;
        private System.Windows.Forms.Panel StatusLabel;
        private System.Windows.Forms.Button CancellationButton;
        private PictureBox CheckPictureBox;
		
		/// <summary>
		/// Shown again when this form closes: with dialogResult from AutomaticForm_FormClosed, or
		/// without arguments from DeviceDisconnected.
		/// </summary>
		private WelcomeForm parent = null;
		private IPod device = null;
		private Ripper ripper = null;
		/// <summary>
		/// Number of TrackCompleted events handled. It drives ProgressBar.Value and the tracks-left
		/// text, measured against the ProgressBar.Maximum set in BuildJobQueue.
		/// </summary>
		private int trackCompleteCount = 0;
		private NagForm nagForm = null;
		/// <summary>
		/// Last answer from the not-configured dialog, kept so the off-UI-thread branch can copy it
		/// into the event arguments after Invoke returns.
		/// </summary>
		private bool notConfiguredRetry = false;
		/// <summary>
		/// Last answer from the track-failed dialog. The ripper receives this value, which is the
		/// previous answer or Abort if there was none, when the Invoke call throws.
		/// </summary>
		private FailureResponseEnum trackFailedResponse = FailureResponseEnum.Abort;
        /// <summary>
        /// Result handed to the parent on close: Cancel by default, Abort after an error stop, OK
        /// after a completed run.
        /// </summary>
        private DialogResult dialogResult = DialogResult.Cancel;
        private ListBox lstFailed;
        private Label lblFailed;
        /// <summary>
        /// Titles of the tracks the user chose to skip, listed under the completion message.
        /// </summary>
        private List<string> failedTracks = null;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Wires every ripper event to the handlers below before anything is queued. AutoStart is
		/// off, and the ripper runs only after StartTimer_Tick builds the queue and calls Start.
		/// </summary>
		public AutomaticForm(WelcomeForm parent, IPod device, NagForm nagForm, RipToEnum ripTo, string ripToFolder, bool ripToFolderDirs)
		{
			this.parent = parent;
			this.device = device;
			this.nagForm = nagForm;
			InitializeComponent();

            AutomaticLabel.Text = iPodRip.controller.localization.StringResource.Translate("Automatic Recovery");
            CurrentLabel.Text = iPodRip.controller.localization.StringResource.Translate("Currently Importing:");
            CancellationButton.Text = iPodRip.controller.localization.StringResource.Translate("Cancel");
			
			ripper = new Ripper(device);
			ripper.RipTo = ripTo;
			ripper.RipToFolder = ripToFolder;
			ripper.RipToFolderDirs = ripToFolderDirs;
			ripper.AutoStart = false;
			ripper.Starting += new EventHandler(ripperQueue_Starting);
            ripper.TrackStarted += new EventHandler(ripperQueue_TrackStarted);
			ripper.TrackCompleted += new EventHandler(ripperQueue_TrackCompleted);
            ripper.TrackFailed += new EventHandler(ripperQueue_TrackFailed); 
			ripper.Started += new EventHandler(ripperQueue_Started);
			ripper.Stopped += new EventHandler(ripperQueue_Stopped);
			ripper.Expired += new EventHandler(ripperQueue_Expired);
			ripper.Idle += new EventHandler(ripperQueue_Idle);
			ripper.NotConfigured += new EventHandler(ripperQueue_NotConfigured);
			
			TracksLabel.Text = "";
			TrackLabel.Text = "";
            dialogResult = DialogResult.Cancel;
            failedTracks = new List<string>();
		}

        private void ripperQueue_TrackFailed(object sender, System.EventArgs eventArgs)
        {
            TrackFailedEventArgs e = (TrackFailedEventArgs)eventArgs;

            if (this.InvokeRequired)
            {
                try
                {
                    // Invoke blocks until the UI-thread pass has shown the dialog and stored the
                    // answer, so the next line reads that answer. If Invoke throws, the exception
                    // is swallowed and the previously stored response is passed on.
                    this.Invoke(new EventHandler(ripperQueue_TrackFailed), new object[] { sender, eventArgs });
                }
                catch (System.Exception) { }
                e.FailureResponse = trackFailedResponse;
            }
            else
            {
                TrackFailedForm trackFailedForm = new TrackFailedForm(e.Message);
                DialogResult dlgResult = trackFailedForm.ShowDialog(this);

                // Retry maps to Retry and Ignore maps to Skip. Any other dialog result maps to
                // Abort.
                trackFailedResponse = FailureResponseEnum.Abort;
                if (dlgResult == DialogResult.Retry) trackFailedResponse = FailureResponseEnum.Retry;
                if (dlgResult == DialogResult.Ignore) trackFailedResponse = FailureResponseEnum.Skip;
                if (dlgResult == DialogResult.Ignore)
                {
                    // TrackLabel still holds the title that TrackStarted set for the failing
                    // track, so that title is what gets recorded.
                    failedTracks.Add(TrackLabel.Text);
                }
            }
        }
				
		private void AutomaticForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The form is disabled and repainted before Stop is called, so it shows as inactive
			// while the ripper shuts down.
			Enabled = false;
			Refresh();
			
			ripper.Stop();
			
			parent.Show(dialogResult);
		}

        /// <summary>
        /// Stops the ripper and closes the form, which also runs AutomaticForm_FormClosed, then
        /// shows the parent again without a result.
        /// </summary>
        public void DeviceDisconnected()
        {
            ripper.Stop();
            Close();

            parent.Show();
        }

		private void ripperQueue_NotConfigured(object sender, System.EventArgs eventArgs) 
        {
            NotConfiguredEventArgs e = (NotConfiguredEventArgs)eventArgs;
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(ripperQueue_NotConfigured), new object[]{sender, eventArgs});

                // As with track failures, the UI-thread pass stores the dialog answer and it is
                // copied into e.Retry here. An OK answer means retry.
                e.Retry = notConfiguredRetry;
			}
			else
			{
				NotConfiguredForm notConfiguredForm = new NotConfiguredForm();
				DialogResult ret = notConfiguredForm.ShowDialog(this);
				notConfiguredRetry = ret == DialogResult.OK;
                e.Retry = notConfiguredRetry;
			}
		}
		
		private void ripperQueue_Expired(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(ripperQueue_Expired), new object[]{sender, e});
			}
			else
			{
                TracksLabel.Text = iPodRip.controller.localization.StringResource.Translate("Paused. Demo expired!");

				RegistrationRequiredForm registrationRequiredForm = new RegistrationRequiredForm();
				if (registrationRequiredForm.ShowDialog(this) == DialogResult.OK)
				{
					RegistrationEntryForm registrationEntryForm = new RegistrationEntryForm();
					registrationEntryForm.ShowExpiredDialog();
				}
				
				// Called whether or not the user went on to the registration entry dialog.
				nagForm.UpdateTracks();
			}
		}
		
		private void ripperQueue_TrackStarted(object sender, System.EventArgs e)
		{
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler(ripperQueue_TrackStarted), new object[] { sender, e });
                }
                catch (System.Exception) { }
            }
            else
            {
                QueueTrackEventArgs TrackEvent = (QueueTrackEventArgs)e;

                TrackLabel.Text = TrackEvent.Track.Track.Title;
                // Example: with Maximum 10 and 3 tracks completed this shows "7 tracks left...", a
                // count that includes the track just starting.
                TracksLabel.Text = (ProgressBar.Maximum - trackCompleteCount).ToString() + " " + iPodRip.controller.localization.StringResource.Translate("tracks left...");

                StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Importing");

                Refresh();
            }
		}
		
		private void ripperQueue_TrackCompleted(object sender, System.EventArgs e)
		{
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler(ripperQueue_TrackCompleted), new object[] { sender, e });
                }
                catch (System.Exception) { }
            }
            else
            {
                nagForm.UpdateTracks();

                // Example: with Maximum 10, the tenth completion fills the bar and shows "10
                // tracks completed" instead of a tracks-left count. TrackLabel stays empty until
                // the next TrackStarted.
                trackCompleteCount++;
                ProgressBar.Value = trackCompleteCount;
                TrackLabel.Text = "";
                if (trackCompleteCount == ProgressBar.Maximum)
                {
                    TracksLabel.Text = trackCompleteCount.ToString() + " " + iPodRip.controller.localization.StringResource.Translate("tracks completed");
                }
                else
                {
                    TracksLabel.Text = (ProgressBar.Maximum - trackCompleteCount).ToString() + " " + iPodRip.controller.localization.StringResource.Translate("tracks left...");
                }

                Refresh();
            }
		}
		
		private void ripperQueue_Starting(object sender, System.EventArgs e)
		{
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler(ripperQueue_Starting), new object[] { sender, e });
                }
                catch (System.Exception) { }
            }
            else
            {
                StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Starting");
                Refresh();
            }
		}

		private void ripperQueue_Started(object sender, System.EventArgs e)
		{
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler(ripperQueue_Started), new object[] { sender, e });
                }
                catch (System.Exception) { }
            }
            else
            {
                // CurrentLabel is hidden in the designer and becomes visible only once the ripper
                // reports Started.
                CurrentLabel.Visible = true;
                StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Started");
                Refresh();
            }
		}

		private void ripperQueue_Idle(object sender, System.EventArgs e)
		{
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler(ripperQueue_Idle), new object[] { sender, e });
                }
                catch (System.Exception) { }
            }
            else
            {
                CurrentLabel.Text = "";

                // An empty stopping reason counts as completion. A non-empty reason is lowercased,
                // so it selects the completion layout below only if it exactly equals the
                // translated "Completed" text.
                string stoppingReason = ripper.StoppingReasonText.ToLower();
                if (stoppingReason == "") stoppingReason = iPodRip.controller.localization.StringResource.Translate("Completed");
                StatusLabel.Text = stoppingReason;

                if (ripper.StopReason == StopReasonEnum.Error)
                {
                    // An error stop appends the ripper's message, and the parent receives Abort
                    // when the form closes.
                    StatusLabel.Text += "  " + ripper.ErrorMessage;
                    dialogResult = DialogResult.Abort;
                }

                // From here the same button dismisses the form. Clicking it still runs
                // CancelButton_Click, which closes with the dialogResult set in this handler.
                CancellationButton.Text = iPodRip.controller.localization.StringResource.Translate("Okay");
                if (stoppingReason == iPodRip.controller.localization.StringResource.Translate("Completed"))
                {
                    AutomaticLabel.Visible = false;
                    TracksLabel.Visible = false;
                    CheckPictureBox.Visible = true;
                    ProgressBar.Visible = false;
                    if (failedTracks.Count == 0)
                    {
                        CurrentLabel.Text = iPodRip.controller.localization.StringResource.Translate("All songs and playlists imported successfully!");
                    }
                    else
                    {
                        CurrentLabel.Text = iPodRip.controller.localization.StringResource.Translate("Songs and playlists imported successfully");
                        lblFailed.Visible = true;
                        lstFailed.Visible = true;
                        foreach (string track in failedTracks)
                        {
                            lstFailed.Items.Add(track);
                        }
                        // The failed list sits at y 226 and is 186 high, so it ends at 412, below
                        // the 237-pixel client area; the form is enlarged to show it.
                        Height = 490;
                    }
                    TrackLabel.Text = iPodRip.controller.localization.StringResource.Translate("Be sure to check your music and playlists before syncing iTunes with your iPod.");

                    dialogResult = DialogResult.OK;											
                }							

                // A NotConfigured stop closes the form at once, which runs
                // AutomaticForm_FormClosed and returns the current dialogResult to the parent.
                if (ripper.StopReason == StopReasonEnum.NotConfigured)
                {
                    Close();
                }
                else Refresh();
            }
		}

		private void ripperQueue_Stopped(object sender, System.EventArgs e)
		{
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler(ripperQueue_Stopped), new object[] { sender, e });
                }
                catch (System.Exception) { }
            }
            else
            {
                // Any reason other than Completed first shows Error, and only ConnectTimeout then
                // asks the user what to do.
                if (ripper.StopReason != StopReasonEnum.Completed)
                {
                    StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Error");

                    if (ripper.StopReason == StopReasonEnum.ConnectTimeout)
                    {
                        iTunesErrorForm errorForm = new iTunesErrorForm();
                        iTunesErrorForm.ResponseEnum res = errorForm.ShowDialog(this);
                        // Each answer returns early, so Refresh is skipped. Cancel stops and
                        // closes the form, Retry restarts with the same settings, and RipToFolder
                        // switches to an iRip folder with subfolders under My Music before
                        // restarting. Any other answer returns with no change.
                        if (res == iTunesErrorForm.ResponseEnum.Cancel)
                        {
                            CancelButton_Click(null, null);
                            return;
                        }
                        if (res == iTunesErrorForm.ResponseEnum.Retry)
                        {
                            ripper.Start();
                            return;
                        }
                        if (res == iTunesErrorForm.ResponseEnum.RipToFolder)
                        {
                            ripper.RipTo = RipToEnum.Folder;
                            ripper.RipToFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + System.IO.Path.DirectorySeparatorChar + "iRip";
                            ripper.RipToFolderDirs = true;
                            ripper.Start();
                            return;
                        }
                        return;
                    }
                }
                else
                {
                    StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Completed");
                }

                Refresh();
            }
		}
		
		/// <summary>
		/// The queue order is fixed: first a job with a null playlist holding every device track,
		/// then one job per playlist that is not smart, podcast or master. ProgressBar.Maximum is
		/// the device track count, so playlist jobs do not raise it.
		/// </summary>
		private void BuildJobQueue()
		{
            StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Loading iTunes database...");

			List<QueueTrack> allTracks = new List<QueueTrack>();

			foreach (Track track in device.Tracks)
			{
				allTracks.Add(new QueueTrack(track));
			}
			
			ripper.Queue.Add(new QueueJob(null, allTracks));
			
			foreach (Playlist playList in device.Playlists)
			{
				if (!playList.IsSmartPlaylist && 
				    !playList.IsPodcastPlaylist &&
				    !playList.IsMaster)
				{					
					List<QueueTrack> playListTracks = new List<QueueTrack>();
					foreach (Track track in playList.Tracks)
					{
						playListTracks.Add(new QueueTrack(track));
					}

					QueueJob playListJob = new QueueJob(new QueuePlayList(playList), playListTracks);
					ripper.Queue.Add(playListJob);
				}
			}

			ProgressBar.Maximum = allTracks.Count;
			
			StatusLabel.Text = "";			
		}
		
		private void CancelButton_Click(object sender, System.EventArgs e)
		{
            // The button is disabled first so a second click cannot repeat the stop. Close then
            // runs AutomaticForm_FormClosed, which calls Stop again and shows the parent.
            CancellationButton.Enabled = false;

            StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Stopping");
            ripper.Stop();
					
			Close();
		}
		
		private void StartTimer_Tick(object sender, System.EventArgs e)
		{
			// The designer enables this timer at 500 ms. Disabling it on the first tick makes the
			// queue build and the ripper start happen exactly once, outside the constructor.
			StartTimer.Enabled = false;
			
			BuildJobQueue();			

			StatusLabel.Text = iPodRip.controller.localization.StringResource.Translate("Starting");
			ripper.Start();		
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The ripper is stopped by the close
			// handlers, not by Dispose.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutomaticForm));
            this.AutomaticLabel = new System.Windows.Forms.Label();
            this.TracksLabel = new System.Windows.Forms.Label();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.CurrentLabel = new System.Windows.Forms.Label();
            this.TrackLabel = new System.Windows.Forms.Label();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.CancellationButton = new System.Windows.Forms.Button();
            this.CheckPictureBox = new System.Windows.Forms.PictureBox();
            this.lstFailed = new System.Windows.Forms.ListBox();
            this.lblFailed = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.CheckPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // AutomaticLabel
            // 
            this.AutomaticLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutomaticLabel.Location = new System.Drawing.Point(12, 9);
            this.AutomaticLabel.Name = "AutomaticLabel";
            this.AutomaticLabel.Size = new System.Drawing.Size(362, 24);
            this.AutomaticLabel.TabIndex = 2;
            this.AutomaticLabel.Text = "Automatic Recovery";
            this.AutomaticLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TracksLabel
            // 
            this.TracksLabel.Location = new System.Drawing.Point(12, 33);
            this.TracksLabel.Name = "TracksLabel";
            this.TracksLabel.Size = new System.Drawing.Size(362, 25);
            this.TracksLabel.TabIndex = 3;
            this.TracksLabel.Text = "0 tracks left ...";
            this.TracksLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(12, 70);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(362, 23);
            this.ProgressBar.TabIndex = 4;
            // 
            // CurrentLabel
            // 
            this.CurrentLabel.Location = new System.Drawing.Point(12, 96);
            this.CurrentLabel.Name = "CurrentLabel";
            this.CurrentLabel.Size = new System.Drawing.Size(362, 23);
            this.CurrentLabel.TabIndex = 5;
            this.CurrentLabel.Text = "Currently Importing:";
            this.CurrentLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.CurrentLabel.Visible = false;
            // 
            // TrackLabel
            // 
            this.TrackLabel.Location = new System.Drawing.Point(25, 131);
            this.TrackLabel.Name = "TrackLabel";
            this.TrackLabel.Size = new System.Drawing.Size(337, 33);
            this.TrackLabel.TabIndex = 6;
            this.TrackLabel.Text = "xxxxxxxxx";
            this.TrackLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // StartTimer
            // 
            this.StartTimer.Enabled = true;
            this.StartTimer.Interval = 500;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // CancellationButton
            // 
            this.CancellationButton.Location = new System.Drawing.Point(156, 170);
            this.CancellationButton.Name = "CancellationButton";
            this.CancellationButton.Size = new System.Drawing.Size(75, 23);
            this.CancellationButton.TabIndex = 13;
            this.CancellationButton.Text = "Cancel";
            this.CancellationButton.UseVisualStyleBackColor = true;
            this.CancellationButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // CheckPictureBox
            // 
            this.CheckPictureBox.Image = global::iPodRip.Properties.Resources.Check;
            this.CheckPictureBox.Location = new System.Drawing.Point(147, 8);
            this.CheckPictureBox.Name = "CheckPictureBox";
            this.CheckPictureBox.Size = new System.Drawing.Size(90, 90);
            this.CheckPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.CheckPictureBox.TabIndex = 14;
            this.CheckPictureBox.TabStop = false;
            this.CheckPictureBox.Visible = false;
            // 
            // lstFailed
            // 
            this.lstFailed.FormattingEnabled = true;
            this.lstFailed.Location = new System.Drawing.Point(15, 226);
            this.lstFailed.Name = "lstFailed";
            this.lstFailed.Size = new System.Drawing.Size(359, 186);
            this.lstFailed.TabIndex = 15;
            this.lstFailed.Visible = false;
            // 
            // lblFailed
            // 
            this.lblFailed.AutoSize = true;
            this.lblFailed.Location = new System.Drawing.Point(12, 207);
            this.lblFailed.Name = "lblFailed";
            this.lblFailed.Size = new System.Drawing.Size(74, 13);
            this.lblFailed.TabIndex = 16;
            this.lblFailed.Text = "Failed Tracks:";
            this.lblFailed.Visible = false;
            // 
            // StatusLabel
            // 
            this.StatusLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StatusLabel.BackgroundImage")));
            this.StatusLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusLabel.Location = new System.Drawing.Point(0, 203);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(386, 34);
            this.StatusLabel.TabIndex = 12;
            // 
            // AutomaticForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(386, 237);
            this.ControlBox = false;
            this.Controls.Add(this.lblFailed);
            this.Controls.Add(this.lstFailed);
            this.Controls.Add(this.CheckPictureBox);
            this.Controls.Add(this.CancellationButton);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.TrackLabel);
            this.Controls.Add(this.CurrentLabel);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.TracksLabel);
            this.Controls.Add(this.AutomaticLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutomaticForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iRip";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutomaticForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.CheckPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
