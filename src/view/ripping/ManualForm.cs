/*
 * Shows the playlists and tracks of a connected device and queues the ones the user picks for
 * ripping. The constructor builds a Ripper for the device, subscribes to its events and starts it.
 * After that, user actions such as menus, the import panel, double-clicks and the hover button add
 * QueueJobs to ripper.Queue. The ripper reports progress through events that may arrive off the UI
 * thread; each handler re-enters itself through Invoke and then updates row icons and the status
 * text. The status text falls back to the last persisted summary three seconds after any other
 * message is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;
using SharePodLib;
using SharePodLib.Parsers.iTunesDB;
using iPodRip.controller.browser;
using iPodRip.controller.localization;
using iPodRip.controller.registration;
using iPodRip.controller.ripper;
using iPodRip.model.ripper;
using iPodRip.view.registration;
using iPodRip.Properties;
using Timer = System.Windows.Forms.Timer;

namespace iPodRip.view.ripping
{
    public class ManualForm : Form
    {
        /// <summary>
        /// Owns the popup menus, image list and timer created in InitializeComponent; Dispose
        /// releases them through this container.
        /// </summary>
        private IContainer components;

        private ImageList ImageList;

        private MenuStrip MainMenu;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ContextMenuStrip TracksPopupMenu;
        private ToolStripMenuItem RipTracksMenu;
        private DataListView TrackListView;
        private OLVColumn NameColumn;
        private OLVColumn ArtistColumn;
        private OLVColumn AlbumColumn;
        private OLVColumn RatingColumn;
        private OLVColumn PlaysColumn;
        private OLVColumn TimeColumn;
        private DataListView PlayListListView;
        private OLVColumn PlaylistsColumn;
        private ContextMenuStrip PlaylistPopupMenu;
        private ToolStripMenuItem RipPlayListsMenu;
        private ToolStripMenuItem faqToolStripMenuItem;
        private ToolStripMenuItem fileToolStripMenuItem1;
        private ToolStripMenuItem CloseMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripMenuItem AboutMenuItem;
        /// <summary>
        /// The form that opened this one; it is shown again when this form closes or the device
        /// goes away.
        /// </summary>
        private WelcomeForm parent = null;
        private IPod device = null;
        private Ripper ripper = null;
        private NagForm nagForm = null;
        private ToolStripMenuItem RegisterMenuItem;
        private ManualPanel ManualPanel;
        private Timer StatusTimer;
        private ToolStripSeparator AboutSeparator;
        /// <summary>
        /// Carries the NotConfiguredForm answer from the UI thread back to the ripper thread, which
        /// reads it once the synchronous Invoke returns.
        /// </summary>
        private bool notConfiguredRetry = false;
        /// <summary>
        /// Carries the TrackFailedForm answer across threads in the same way; it starts as Abort.
        /// </summary>
        private FailureResponseEnum trackFailedResponse = FailureResponseEnum.Abort;
        private ToolStripMenuItem ReportProblemMenu;
        private ToolStripMenuItem FAQMenuItem;
        private PictureBox cmdRipPlaylist;
        private DateTime lastStatusDate;
        /// <summary>
        /// The persisted status summary, which StatusTimer_Tick puts back after a transient
        /// message; empty until the first setStatus call with persist set to true.
        /// </summary>
        private string lastStatus = "";

        public ManualForm(WelcomeForm parent, IPod device, NagForm nagForm, RipToEnum ripTo, string ripToFolder)
        {
            this.parent = parent;
            this.device = device;
            this.nagForm = nagForm;

            // Must run before the lines below, because they use TrackListView and RatingColumn,
            // which it creates.
            InitializeComponent();

            TrackListView.Sort();
            // Five group limits yield six rating groups, so labels run from "0" to "5".
            RatingColumn.MakeGroupies(new uint[] { 1, 2, 3, 4, 5 }, new string[] { "0", "1", "2", "3", "4", "5" });
            RatingColumn.Renderer = new MultiImageRenderer(Resources.Star, 5, 0, 5);

            ripper = new Ripper(device);
            ripper.RipTo = ripTo;
            ripper.RipToFolder = ripToFolder;
            // All handlers are attached before Start so that no early event from the ripper is
            // lost.
            ripper.TrackCompleted += ripperQueue_TrackCompleted;
            ripper.TrackStarted += ripperQueue_TrackStarted;
            ripper.TrackSkipped += ripperQueue_TrackSkipped;
            ripper.TrackFailed += ripperQueue_TrackFailed;
            ripper.Starting += ripperQueue_Starting;
            ripper.Started += ripperQueue_Started;
            ripper.Stopped += ripperQueue_Stopped;
            ripper.Expired += ripperQueue_Expired;
            ripper.NotConfigured += ripperQueue_NotConfigured;
            ripper.Idle += ripperQueue_Idle;
            ripper.Start();

            // Runs last: it fills the playlist list and selects its first row, which raises
            // SelectedIndexChanged and loads that playlist's tracks.
            displayDeviceDetails();
        }

        private void ManualForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The ripper is stopped before the parent is shown again, so no ripping continues
            // behind the welcome form.
            Status = StringResource.Translate("Stopping");
            ripper.Stop();
            parent.Show();
        }

        /// <summary>
        /// Raised on the ripper's thread. The ripper waits for e.FailureResponse to decide whether
        /// to retry, skip or abort the failed track.
        /// </summary>
        private void ripperQueue_TrackFailed(object sender, EventArgs eventArgs)
        {
            var e = (TrackFailedEventArgs)eventArgs;

            if (InvokeRequired)
            {
                try
                {
                    // Invoke blocks until the dialog on the UI thread has closed and stored its
                    // answer in trackFailedResponse.
                    Invoke(new EventHandler(ripperQueue_TrackFailed), new object[] { sender, eventArgs });
                }
                catch (Exception)
                {
                    // too late...already closed...
                }
                // Copies the answer into the event args for the ripper. If Invoke threw, the value
                // left from the previous failure, or Abort at first, is passed on.
                e.FailureResponse = trackFailedResponse;
            }
            else
            {
                var f = new TrackFailedForm(e.Message);
                var r = f.ShowDialog(this);

                // Starts from Abort, so any dialog result other than Retry or Ignore aborts. For
                // example, Retry maps to Retry, Ignore maps to Skip, and Cancel maps to Abort.
                trackFailedResponse = FailureResponseEnum.Abort;
                if (r == DialogResult.Retry) trackFailedResponse = FailureResponseEnum.Retry;
                else if (r == DialogResult.Ignore) trackFailedResponse = FailureResponseEnum.Skip;
            }
        }

        private void ripperQueue_Idle(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    Invoke(new EventHandler(ripperQueue_Idle), new object[] { sender, e });
                }
                catch (Exception)
                {
                    // too late...already closed...
                }
            }
            else
            {
                // The ripper has gone idle, so the panel leaves its working state whatever the
                // stop reason was.
                ManualPanel.IsWorking = false;

                if (ripper.StopReason == StopReasonEnum.Error)
                {
                    Status = ripper.ErrorMessage;
                    // Hands the error to the welcome form, which owns device error handling.
                    parent.DeviceError();
                }
                else if (ripper.StopReason != StopReasonEnum.None)
                {
                    // Any stop reason other than Error or None reloads the track list so its icons
                    // match the ripper's state.
                    loadTracks();
                }
                else
                {
                    Status = StringResource.Translate("Completed");
                }
            }
        }

        private void ripperQueue_NotConfigured(object sender, EventArgs eventArgs)
        {
            var e = (NotConfiguredEventArgs)eventArgs;

            if (this.InvokeRequired)
            {
                // Invoke blocks until the dialog closes, so notConfiguredRetry holds this prompt's
                // answer when the next line reads it.
                this.Invoke(new EventHandler(ripperQueue_NotConfigured), new object[] { sender, eventArgs });
                e.Retry = notConfiguredRetry;
            }
            else
            {
                var f = new NotConfiguredForm();
                var r = f.ShowDialog(this);
                // Only OK asks the ripper to retry; any other result declines.
                notConfiguredRetry = (r == DialogResult.OK);
                e.Retry = notConfiguredRetry;
            }
        }

        private void ripperQueue_Expired(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ripperQueue_Expired), new object[] { sender, e });
            }
            else
            {
                ManualPanel.IsWorking = false;

                // Shown when the ripper reports that the unregistered trial is over; OK opens
                // registration entry.
                var form = new RegistrationRequiredForm();
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    var regForm = new RegistrationEntryForm();
                    regForm.ShowExpiredDialog();
                }

                // Refreshes the nag form's track count after the ripper stopped.
                nagForm.UpdateTracks();

                // The track list is reloaded only if registration did not happen, so row icons
                // reflect the stopped queue.
                if (!Registrar.IsRegistered)
                {
                    loadTracks();
                }
            }
        }

        private void ripperQueue_Starting(object sender, EventArgs e)
        {
            // Only marshals to the UI thread; there is no UI work for this event.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ripperQueue_Starting), new object[] { sender, e });
            }
        }

        private void ripperQueue_Started(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ripperQueue_Started), new object[] { sender, e });
            }
            else Status = StringResource.Translate("Started");
        }

        private void ripperQueue_Stopped(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ripperQueue_Stopped), new object[] { sender, e });
            }
            else
            {
                // Every stop reason except Completed is shown as an error. Only ConnectTimeout
                // also offers recovery choices.
                if (ripper.StopReason != StopReasonEnum.Completed)
                {
                    Status = StringResource.Translate("Error");

                    if (ripper.StopReason == StopReasonEnum.ConnectTimeout)
                    {
                        var iTunesError = new iTunesErrorForm();
                        var response = iTunesError.ShowDialog(this);

                        if (response == iTunesErrorForm.ResponseEnum.Cancel)
                        {
                            // return to welcome form
                            Close();
                            // Close raises FormClosed, which stops the ripper and shows the
                            // welcome form.
                            return;
                        }
                        else if (response == iTunesErrorForm.ResponseEnum.Retry)
                        {
                            // retry ripping
                            ripper.Start();
                            // Each recovery path returns before the panel leaves its working
                            // state, because ripping resumes.
                            return;
                        }
                        else if (response == iTunesErrorForm.ResponseEnum.RipToFolder)
                        {
                            // retry ripping to "My Music"
                            ripper.RipTo = RipToEnum.Folder;
                            // The folder is "iRip" under the user's My Music folder, with
                            // per-artist or per-album subfolders enabled through RipToFolderDirs.
                            ripper.RipToFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + Path.DirectorySeparatorChar + "iRip";
                            ripper.RipToFolderDirs = true;
                            ripper.Start();
                            return;
                        }
                    }
                }
                else
                {
                    Status = StringResource.Translate("Stopped");
                }

                ManualPanel.IsWorking = false;
            }
        }

        private void ripperQueue_TrackSkipped(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ripperQueue_TrackSkipped), new object[] { sender, e });
            }
            else
            {
                // The event args wrap a QueueTrack; its Track is the database track used to find
                // rows in the list.
                var args = (QueueTrackEventArgs)e;
                var track = args.Track.Track;
                updateTrackStatus(track);
            }
        }

        private void ripperQueue_TrackStarted(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ripperQueue_TrackStarted), new object[] { sender, e });
            }
            else
            {
                // Marks the panel busy. The Idle and Stopped handlers clear this again.
                ManualPanel.IsWorking = true;

                var args = (QueueTrackEventArgs)e;
                var track = args.Track.Track;
                updateTrackStatus(track);
                Status = StringResource.Translate("Importing") + " " + track.Title;
            }
        }

        private void ripperQueue_TrackCompleted(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ripperQueue_TrackCompleted), new object[] { sender, e });
            }
            else
            {
                var args = (QueueTrackEventArgs)e;
                var track = args.Track.Track;
                updateTrackStatus(track);
                nagForm.UpdateTracks();
                // Shows an empty status; three seconds later StatusTimer_Tick restores the
                // persisted summary.
                Status = "";
            }
        }

        /// <summary>
        /// Called from outside the form when the device is removed; it stops ripping before
        /// closing.
        /// </summary>
        public void DeviceDisconnected()
        {
            ripper.Stop();
            Close();
            parent.Show();
        }

        private void loadPlayLists()
        {
            PlayListListView.Items.Clear();

            // Sorts playlists by upper-cased name, so the list order ignores case.
            SortedList<string, Playlist> playLists = new SortedList<string, Playlist>();
            foreach (var playlist in device.Playlists)
            {
                int i = 0;
                // Appends a counter so that names equal apart from case still get distinct keys.
                // For example, "Rock" and "ROCK" become "ROCK0" and "ROCK1", and no Add throws for
                // a duplicate key.
                while (playLists.ContainsKey(playlist.Name.ToUpper() + i))
                {
                    i++;
                }

                playLists.Add(playlist.Name.ToUpper() + i, playlist);
            }

            foreach (var playlist in playLists.Values)
            {
                // Smart playlists are never listed, so they can't be picked for ripping.
                if (!playlist.IsSmartPlaylist)
                {
                    var item = new OLVListItem(null, playlist.Name, null);
                    item.Tag = playlist;

                    if (playlist.IsMaster)
                    {
                        item.ImageKey = "Music";
                        // The master library playlist is inserted at the top whatever its sort
                        // position.
                        PlayListListView.Items.Insert(0, item);
                    }
                    else
                    {
                        item.ImageKey = "UserPlaylist";
                        PlayListListView.Items.Add(item);
                    }
                }
            }

            if (PlayListListView.Items.Count > 0)
            {
                // Selecting row 0 raises SelectedIndexChanged, which loads that playlist's tracks.
                PlayListListView.SelectedIndex = 0;
            }

            PlayListListView.Refresh();
        }

        /// <summary>
        /// Matches rows by DBId rather than by object reference, and updates every row with that
        /// id.
        /// </summary>
        private void updateTrackStatus(Track track)
        {
            foreach (OLVListItem item in TrackListView.Items)
            {
                if (track.DBId == ((Track)item.RowObject).DBId)
                {
                    updateTrackStatus(item);
                }
            }
        }

        private void updateTrackStatus(OLVListItem listViewItem)
        {
            // Tolerates a missing row; the method is a no-op then.
            if (null == listViewItem) return;

            // A status not listed here leaves the row's icon unchanged.
            switch (ripper.TrackStatus((Track)listViewItem.RowObject))
            {
                case TrackStatusEnum.None:
                    // The empty key clears the row's icon.
                    listViewItem.ImageKey = "";
                    break;
                case TrackStatusEnum.Queued:
                    // The keys are the ImageList's own names, which are never translated.
                    listViewItem.ImageKey = "Queued";
                    break;
                case TrackStatusEnum.Ripping:
                    listViewItem.ImageKey = "Ripping";
                    break;
                case TrackStatusEnum.Completed:
                    listViewItem.ImageKey = "Completed";
                    break;
            }
        }

        private void loadTracks()
        {
            TrackListView.Items.Clear();

            // With no playlist selected the list stays empty, but the status summary is still
            // refreshed to show zero items.
            if (PlayListListView.SelectedItems.Count == 0)
            {
                calculateSelections();
                return;
            }

            // An empty filter shows the playlist's full track list; otherwise only matching tracks
            // are bound.
            if (Filter == "")
            {
                var listViewItem = PlayListListView.SelectedItems[0];
                var playlist = (Playlist)listViewItem.Tag;
                var tracks = playlist.Tracks;
                TrackListView.SetObjects(tracks);

                foreach (OLVListItem item in TrackListView.Items)
                {
                    // Row icons are set from the ripper's current status after binding, because
                    // SetObjects creates fresh rows.
                    updateTrackStatus(item);
                }
            }
            else
            {
                var listViewItem = PlayListListView.SelectedItems[0];
                var playlist = (Playlist)listViewItem.Tag;
                var tracks = new List<Track>();

                foreach (var track in playlist.Tracks)
                {
                    // The filter and the fields are compared in lower case. Title, album and album
                    // artist are searched; the artist column is not.
                    if (track.Title.ToLower().Contains(Filter.ToLower()) || 
                        track.Album.ToLower().Contains(Filter.ToLower()) ||
                        track.AlbumArtist.ToLower().Contains(Filter.ToLower()))
                    {
                        tracks.Add(track);
                    }
                }

                TrackListView.SetObjects(tracks);

                foreach (OLVListItem item in TrackListView.Items)
                {
                    updateTrackStatus(item);
                }
            }

            // The summary covers the tracks now shown, after filtering.
            calculateSelections();

            if (TrackListView.Items.Count > 0)
            {
                // Sizes the title column to its content only when there are rows to measure.
                NameColumn.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        /// <summary>
        /// Sums every listed row, not only the selected ones, and stores the result as the
        /// persisted status.
        /// </summary>
        private void calculateSelections()
        {
            int count = TrackListView.Items.Count;
            long seconds = 0, bytes = 0;

            foreach (OLVListItem item in TrackListView.Items)
            {
                var track = (Track)item.RowObject;
                bytes += track.FileSize.ByteCount;
                seconds += track.Length.Seconds;
            }

            // Example: 5400 summed seconds gives 1.50 hours, and 1,572,864,000 bytes gives 1500.0
            // MB.
            double hours = seconds / 60.0 / 60.0;
            double megabytes = bytes / 1024.0 / 1024.0;

            // Below 1024 MB the size is shown in MB. Otherwise it is divided again, so 1500 MB is
            // shown as "1.5 GB".
            if (megabytes < 1024)
            {
                setStatus(count + " " + StringResource.Translate("items") +
                          ", " + hours.ToString("N02") + " " + StringResource.Translate("hours") +
                          ", " + megabytes.ToString("N01") + " MB", true);
            }
            else
            {
                double gigabytes = megabytes / 1024.0;

                setStatus(count + " " + StringResource.Translate("items") +
                          ", " + hours.ToString("N02") + " " + StringResource.Translate("hours") +
                          ", " + gigabytes.ToString("N01") + " GB", true);
            }
        }

        private void displayDeviceDetails()
        {
            // The device family enum name becomes the window title with underscores turned into
            // spaces; for example, A_B becomes "A B".
            this.Text = "iRip - " + device.DeviceInfo.Family.ToString().Replace('_', ' ');

            loadPlayLists();
            configureImportButton();
        }

        /// <summary>
        /// Decides whether the panel's import button is enabled.
        /// </summary>
        private void configureImportButton()
        {
            if (TrackListView.SelectedItems.Count == 0)
            {
                // With no tracks selected, import means importing the selected playlist, so it is
                // allowed whenever one is selected.
                CanImport = PlayListListView.SelectedItems.Count > 0;
                return;
            }

            var canImport = false;

            // With tracks selected, import is allowed if at least one of them is not yet queued,
            // ripping or completed.
            foreach (OLVListItem listViewItem in TrackListView.SelectedItems)
            {
                var status = ripper.TrackStatus((Track)listViewItem.RowObject);
                if (status == TrackStatusEnum.None)
                {
                    canImport = true;
                    break;
                }
            }

            CanImport = canImport;
        }

        private string Status
        {
            get { return ManualPanel.Status; }
            // Every status change records the time and restarts the timer. Switching it off and on
            // resets the three-second countdown.
            set
            {
                lastStatusDate = DateTime.Now;
                ManualPanel.Status = value;
                StatusTimer.Enabled = false;
                StatusTimer.Enabled = true;
            }
        }

        private void setStatus(string message, bool persist)
        {
            // Only persisted messages become the fallback text that the timer restores.
            if (persist) lastStatus = message;
            Status = message;
        }

        /// <summary>
        /// The filter text lives in the panel; this property reads and writes it there.
        /// </summary>
        private string Filter
        {
            get { return ManualPanel.Filter; }
            set { ManualPanel.Filter = value; }
        }

        private bool CanImport
        {
            get { return ManualPanel.CanImport; }
            set { ManualPanel.CanImport = value; }
        }

        #region Events

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PlayListListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A newly chosen playlist is always shown unfiltered.
            Filter = "";
            loadTracks();
            configureImportButton();
        }

        private void RipTracksMenu_Click(object sender, EventArgs e)
        {
            ripSelectedTracks();
        }

        private void RipPlayListsMenu_Click(object sender, EventArgs e)
        {
            ripSelectedPlayLists();
        }

        private void FilterTextbox_TextChanged(object sender, EventArgs e)
        {
            loadTracks();
        }

        private void faqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrowserHelper.ShowFAQ();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrowserHelper.ShowAbout();
        }

        private void ManualForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter imports only when tracks are selected; it does not import a selected playlist
            // alone.
            if (e.KeyChar == '\r')
            {
                if (TrackListView.SelectedItems.Count > 0)
                {
                    ManualPanel_ImportClicked(null, null);
                }
            }

            // Key char 1 selects every track row. KeyPreview on the form lets it see keys before
            // the focused control does.
            if (e.KeyChar == 1)
            {
                TrackListView.SelectAll();
            }
        }

        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            var form = new AboutForm();
            form.ShowDialog(this);
        }

        private void RegisterMenuItem_Click(object sender, EventArgs e)
        {
            nagForm.Register();
        }

        private void ManualPanel_ImportClicked(object sender, EventArgs e)
        {
            // A track selection takes precedence over a playlist selection. A playlist is imported
            // only when exactly one is selected.
            if (TrackListView.SelectedItems.Count > 0)
            {
                ripSelectedTracks();
            }
            else if (PlayListListView.SelectedItems.Count == 1)
            {
                ripSelectedPlayLists();
            }

            // Re-evaluated after queuing, because the selected tracks are now Queued and may no
            // longer be importable.
            configureImportButton();
        }

        private void ManualPanel_FilterChanged(object sender, EventArgs e)
        {
            loadTracks();
        }

        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            // Fires once per restart; it falls back to the persisted summary if one exists.
            StatusTimer.Enabled = false;
            if (lastStatus != "") Status = lastStatus;
        }

        private void TrackListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            configureImportButton();
        }

        #endregion

        private void PlayListListView_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the small rip button beside the hovered playlist row and hides it when the
            // pointer is over no row.
            var hitItem = PlayListListView.GetItemAt(e.X, e.Y);

            if (hitItem != null)
            {
                var r = PlayListListView.ClientRectangle;

                // Placed at the list's right edge. Its Y is the row's top plus the list's top
                // offset within the form, plus 7 pixels.
                cmdRipPlaylist.Location = new Point(r.X + r.Width - cmdRipPlaylist.Width,
                    PlayListListView.GetItemRect(hitItem.Index).Y + PlayListListView.Location.Y + 7);

                cmdRipPlaylist.Visible = true;
            }
            else
            {
                cmdRipPlaylist.Visible = false;
            }
        }

        private void cmdRipPlaylist_Click(object sender, EventArgs e)
        {
            // With multi-select off, selecting the row replaces any previous selection, so only
            // the hovered playlist gets queued.
            PlayListListView.MultiSelect = false;

            // Finds the row by probing above the button by twice its height; with the designer's
            // 9-pixel button, that is 18 pixels up.
            int index = PlayListListView.GetItemAt(cmdRipPlaylist.Location.X, cmdRipPlaylist.Location.Y - cmdRipPlaylist.Size.Height * 2).Index;
            PlayListListView.Items[index].Selected = true;

            PlayListListView.MultiSelect = true;

            ripSelectedPlayLists();
            CanImport = false;
        }

        private void cmdRipPlaylist_MouseDown(object sender, MouseEventArgs e)
        {
            // Swaps the button image while pressed; MouseUp restores the normal image.
            cmdRipPlaylist.Image = Resources.download_white;
        }

        private void cmdRipPlaylist_MouseUp(object sender, MouseEventArgs e)
        {
            cmdRipPlaylist.Image = Resources.download_square;
        }

        private void ripSelectedTracks()
        {
            // Uses the single selected playlist; all queued tracks are filed under it.
            var playlist = (Playlist)PlayListListView.SelectedItem.Tag;
            var queuePlaylist = new QueuePlayList(playlist);

            var tracks = new List<QueueTrack>();

            foreach (OLVListItem listViewItem in TrackListView.SelectedItems)
            {
                var dbTrack = (Track)listViewItem.RowObject;

                // Only tracks the ripper doesn't already know are queued, so re-importing a row
                // never duplicates it.
                if (ripper.TrackStatus(dbTrack) == TrackStatusEnum.None)
                {
                    tracks.Add(new QueueTrack(dbTrack));
                    // Shows the icon at once, before the ripper raises any event for the track.
                    listViewItem.ImageKey = "Queued";
                }
            }

            var queueJob = new QueueJob(queuePlaylist, tracks);
            ripper.Queue.Add(queueJob);
        }

        private void ripSelectedPlayLists()
        {
            foreach (ListViewItem listViewItem in PlayListListView.SelectedItems)
            {
                var playlist = (Playlist)listViewItem.Tag;
                var queuePlayList = new QueuePlayList(playlist);

                var tracks = new List<QueueTrack>();

                // Whole-playlist import queues every track without checking its current status.
                foreach (var track in playlist.Tracks)
                {
                    tracks.Add(new QueueTrack(track));
                }

                var queueJob = new QueueJob(queuePlayList, tracks);
                ripper.Queue.Add(queueJob);
            }

            // Reloads the track list so the newly queued tracks show their icons.
            loadTracks();
        }

        private void ReportProblemMenu_Click(object sender, EventArgs e)
        {
            var form = new ProblemForm();
            form.ShowDialog(this);
        }

        private void FAQMenuItem_Click(object sender, EventArgs e)
        {
            BrowserHelper.ShowFAQ();
        }

        private void TrackListView_DoubleClick(object sender, EventArgs e)
        {
            ripSelectedTracks();
        }

        private void ManualForm_Load(object sender, EventArgs e)
        {

        }

        private void ManualPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Releases the designer-created components before the base form disposes its controls.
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
        /// Builds the controls. The ImageList key names "Queued", "Music", "Ripping", "Completed"
        /// and "UserPlaylist" are the ones the icon code relies on. It also sets the timer to 3000
        /// ms and turns on KeyPreview for the Enter and select-all keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualForm));
            this.TracksPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RipTracksMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.RegisterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportProblemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.FAQMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PlaylistPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RipPlayListsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusTimer = new System.Windows.Forms.Timer(this.components);
            this.PlayListListView = new BrightIdeasSoftware.DataListView();
            this.PlaylistsColumn = new BrightIdeasSoftware.OLVColumn();
            this.TrackListView = new BrightIdeasSoftware.DataListView();
            this.NameColumn = new BrightIdeasSoftware.OLVColumn();
            this.ArtistColumn = new BrightIdeasSoftware.OLVColumn();
            this.AlbumColumn = new BrightIdeasSoftware.OLVColumn();
            this.RatingColumn = new BrightIdeasSoftware.OLVColumn();
            this.PlaysColumn = new BrightIdeasSoftware.OLVColumn();
            this.TimeColumn = new BrightIdeasSoftware.OLVColumn();
            this.cmdRipPlaylist = new System.Windows.Forms.PictureBox();
            this.ManualPanel = new iPodRip.view.ripping.ManualPanel();
            this.TracksPopupMenu.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.PlaylistPopupMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PlayListListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdRipPlaylist)).BeginInit();
            this.SuspendLayout();
            // 
            // TracksPopupMenu
            // 
            this.TracksPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RipTracksMenu});
            this.TracksPopupMenu.Name = "TracksPopupMenu";
            this.TracksPopupMenu.Size = new System.Drawing.Size(195, 26);
            // 
            // RipTracksMenu
            // 
            this.RipTracksMenu.Name = "RipTracksMenu";
            this.RipTracksMenu.Size = new System.Drawing.Size(194, 22);
            this.RipTracksMenu.Text = "&Import Selected Tracks";
            this.RipTracksMenu.Click += new System.EventHandler(this.RipTracksMenu_Click);
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "Queued");
            this.ImageList.Images.SetKeyName(1, "Music");
            this.ImageList.Images.SetKeyName(2, "Ripping");
            this.ImageList.Images.SetKeyName(3, "Completed");
            this.ImageList.Images.SetKeyName(4, "UserPlaylist");
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.helpToolStripMenuItem1});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(844, 24);
            this.MainMenu.TabIndex = 3;
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CloseMenuItem});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem1.Text = "&File";
            // 
            // CloseMenuItem
            // 
            this.CloseMenuItem.Name = "CloseMenuItem";
            this.CloseMenuItem.Size = new System.Drawing.Size(103, 22);
            this.CloseMenuItem.Text = "&Close";
            this.CloseMenuItem.Click += new System.EventHandler(this.CloseMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RegisterMenuItem,
            this.ReportProblemMenu,
            this.FAQMenuItem,
            this.AboutSeparator,
            this.AboutMenuItem});
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem1.Text = "&Help";
            // 
            // RegisterMenuItem
            // 
            this.RegisterMenuItem.Name = "RegisterMenuItem";
            this.RegisterMenuItem.Size = new System.Drawing.Size(221, 22);
            this.RegisterMenuItem.Text = "&Register Software";
            this.RegisterMenuItem.Click += new System.EventHandler(this.RegisterMenuItem_Click);
            // 
            // ReportProblemMenu
            // 
            this.ReportProblemMenu.Name = "ReportProblemMenu";
            this.ReportProblemMenu.Size = new System.Drawing.Size(221, 22);
            this.ReportProblemMenu.Text = "Report a &Problem";
            this.ReportProblemMenu.Click += new System.EventHandler(this.ReportProblemMenu_Click);
            // 
            // FAQMenuItem
            // 
            this.FAQMenuItem.Name = "FAQMenuItem";
            this.FAQMenuItem.Size = new System.Drawing.Size(221, 22);
            this.FAQMenuItem.Text = "Frequently Asked Questions";
            this.FAQMenuItem.Click += new System.EventHandler(this.FAQMenuItem_Click);
            // 
            // AboutSeparator
            // 
            this.AboutSeparator.Name = "AboutSeparator";
            this.AboutSeparator.Size = new System.Drawing.Size(218, 6);
            // 
            // AboutMenuItem
            // 
            this.AboutMenuItem.Name = "AboutMenuItem";
            this.AboutMenuItem.Size = new System.Drawing.Size(221, 22);
            this.AboutMenuItem.Text = "&About iRip";
            this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.faqToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // faqToolStripMenuItem
            // 
            this.faqToolStripMenuItem.Name = "faqToolStripMenuItem";
            this.faqToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.faqToolStripMenuItem.Text = "&FAQ";
            this.faqToolStripMenuItem.Click += new System.EventHandler(this.faqToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // PlaylistPopupMenu
            // 
            this.PlaylistPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RipPlayListsMenu});
            this.PlaylistPopupMenu.Name = "TracksPopupMenu";
            this.PlaylistPopupMenu.Size = new System.Drawing.Size(151, 26);
            // 
            // RipPlayListsMenu
            // 
            this.RipPlayListsMenu.Name = "RipPlayListsMenu";
            this.RipPlayListsMenu.Size = new System.Drawing.Size(150, 22);
            this.RipPlayListsMenu.Text = "&Import Playlist";
            this.RipPlayListsMenu.Click += new System.EventHandler(this.RipPlayListsMenu_Click);
            // 
            // StatusTimer
            // 
            this.StatusTimer.Interval = 3000;
            this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
            // 
            // PlayListListView
            // 
            this.PlayListListView.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AllColumns.Add(this.PlaylistsColumn);
            this.PlayListListView.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.PlayListListView.AlwaysGroupByColumn = null;
            this.PlayListListView.AlwaysGroupBySortOrder = System.Windows.Forms.SortOrder.None;
            this.PlayListListView.AutoArrange = false;
            this.PlayListListView.BackColor = System.Drawing.Color.White;
            this.PlayListListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PlaylistsColumn});
            this.PlayListListView.ContextMenuStrip = this.PlaylistPopupMenu;
            this.PlayListListView.DataSource = null;
            this.PlayListListView.Dock = System.Windows.Forms.DockStyle.Left;
            this.PlayListListView.EmptyListMsg = "No playlists.";
            this.PlayListListView.FullRowSelect = true;
            this.PlayListListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.PlayListListView.HideSelection = false;
            this.PlayListListView.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.PlayListListView.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.PlayListListView.LastSortColumn = null;
            this.PlayListListView.LastSortOrder = System.Windows.Forms.SortOrder.None;
            this.PlayListListView.Location = new System.Drawing.Point(0, 24);
            this.PlayListListView.Name = "PlayListListView";
            this.PlayListListView.ShowGroups = false;
            this.PlayListListView.ShowImagesOnSubItems = true;
            this.PlayListListView.Size = new System.Drawing.Size(185, 495);
            this.PlayListListView.SmallImageList = this.ImageList;
            this.PlayListListView.SortGroupItemsByPrimaryColumn = false;
            this.PlayListListView.TabIndex = 5;
            this.PlayListListView.TileSize = new System.Drawing.Size(16, 16);
            this.PlayListListView.UpdateSpaceFillingColumnsWhenDraggingColumnDivider = true;
            this.PlayListListView.UseCompatibleStateImageBehavior = false;
            this.PlayListListView.View = System.Windows.Forms.View.Details;
            this.PlayListListView.SelectedIndexChanged += new System.EventHandler(this.PlayListListView_SelectedIndexChanged);
            this.PlayListListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PlayListListView_MouseMove);
            // 
            // PlaylistsColumn
            // 
            this.PlaylistsColumn.AspectName = null;
            this.PlaylistsColumn.FillsFreeSpace = true;
            this.PlaylistsColumn.IsEditable = false;
            this.PlaylistsColumn.Text = "Playlists";
            this.PlaylistsColumn.Width = 400;
            // 
            // TrackListView
            // 
            this.TrackListView.AllColumns.Add(this.NameColumn);
            this.TrackListView.AllColumns.Add(this.ArtistColumn);
            this.TrackListView.AllColumns.Add(this.AlbumColumn);
            this.TrackListView.AllColumns.Add(this.RatingColumn);
            this.TrackListView.AllColumns.Add(this.PlaysColumn);
            this.TrackListView.AllColumns.Add(this.TimeColumn);
            this.TrackListView.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(254)))));
            this.TrackListView.AlwaysGroupByColumn = null;
            this.TrackListView.AlwaysGroupBySortOrder = System.Windows.Forms.SortOrder.None;
            this.TrackListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TrackListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.ArtistColumn,
            this.AlbumColumn,
            this.RatingColumn,
            this.PlaysColumn,
            this.TimeColumn});
            this.TrackListView.ContextMenuStrip = this.TracksPopupMenu;
            this.TrackListView.DataSource = null;
            this.TrackListView.EmptyListMsg = "No tracks.";
            this.TrackListView.FullRowSelect = true;
            this.TrackListView.GridLines = true;
            this.TrackListView.HideSelection = false;
            this.TrackListView.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.TrackListView.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.TrackListView.LargeImageList = this.ImageList;
            this.TrackListView.LastSortColumn = null;
            this.TrackListView.LastSortOrder = System.Windows.Forms.SortOrder.None;
            this.TrackListView.Location = new System.Drawing.Point(184, 24);
            this.TrackListView.Name = "TrackListView";
            this.TrackListView.OwnerDraw = true;
            this.TrackListView.ShowGroups = false;
            this.TrackListView.ShowImagesOnSubItems = true;
            this.TrackListView.Size = new System.Drawing.Size(661, 461);
            this.TrackListView.SmallImageList = this.ImageList;
            this.TrackListView.SortGroupItemsByPrimaryColumn = false;
            this.TrackListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.TrackListView.TabIndex = 4;
            this.TrackListView.UpdateSpaceFillingColumnsWhenDraggingColumnDivider = true;
            this.TrackListView.UseAlternatingBackColors = true;
            this.TrackListView.UseCompatibleStateImageBehavior = false;
            this.TrackListView.View = System.Windows.Forms.View.Details;
            this.TrackListView.SelectedIndexChanged += new System.EventHandler(this.TrackListView_SelectedIndexChanged);
            this.TrackListView.DoubleClick += new System.EventHandler(this.TrackListView_DoubleClick);
            // 
            // NameColumn
            // 
            this.NameColumn.AspectName = "Title";
            this.NameColumn.FillsFreeSpace = true;
            this.NameColumn.MinimumWidth = 60;
            this.NameColumn.Text = "Name";
            this.NameColumn.UseInitialLetterForGroup = true;
            // 
            // ArtistColumn
            // 
            this.ArtistColumn.AspectName = "Artist";
            this.ArtistColumn.FillsFreeSpace = true;
            this.ArtistColumn.IsEditable = false;
            this.ArtistColumn.Text = "Artist";
            // 
            // AlbumColumn
            // 
            this.AlbumColumn.AspectName = "Album";
            this.AlbumColumn.FillsFreeSpace = true;
            this.AlbumColumn.IsEditable = false;
            this.AlbumColumn.Text = "Album";
            // 
            // RatingColumn
            // 
            this.RatingColumn.AspectName = "Rating.StarRating";
            this.RatingColumn.IsEditable = false;
            this.RatingColumn.Text = "Rating";
            this.RatingColumn.Width = 85;
            // 
            // PlaysColumn
            // 
            this.PlaysColumn.AspectName = "PlayCount";
            this.PlaysColumn.IsEditable = false;
            this.PlaysColumn.Text = "Plays";
            this.PlaysColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TimeColumn
            // 
            this.TimeColumn.AspectName = "Length";
            this.TimeColumn.IsEditable = false;
            this.TimeColumn.Text = "Time";
            this.TimeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cmdRipPlaylist
            // 
            this.cmdRipPlaylist.Image = global::iPodRip.Properties.Resources.download_square;
            this.cmdRipPlaylist.Location = new System.Drawing.Point(60, 169);
            this.cmdRipPlaylist.Name = "cmdRipPlaylist";
            this.cmdRipPlaylist.Size = new System.Drawing.Size(9, 9);
            this.cmdRipPlaylist.TabIndex = 8;
            this.cmdRipPlaylist.TabStop = false;
            this.cmdRipPlaylist.Visible = false;
            this.cmdRipPlaylist.Click += new System.EventHandler(this.cmdRipPlaylist_Click);
            this.cmdRipPlaylist.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmdRipPlaylist_MouseDown);
            this.cmdRipPlaylist.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmdRipPlaylist_MouseUp);
            // 
            // ManualPanel
            // 
            this.ManualPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ManualPanel.BackgroundImage")));
            this.ManualPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ManualPanel.CanImport = true;
            this.ManualPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ManualPanel.Filter = "";
            this.ManualPanel.IsWorking = false;
            this.ManualPanel.Location = new System.Drawing.Point(185, 485);
            this.ManualPanel.Name = "ManualPanel";
            this.ManualPanel.Size = new System.Drawing.Size(659, 34);
            this.ManualPanel.Status = "0 items, 0.00 hours, 0MB";
            this.ManualPanel.TabIndex = 6;
            this.ManualPanel.ImportClicked += new System.EventHandler(this.ManualPanel_ImportClicked);
            this.ManualPanel.FilterChanged += new System.EventHandler(this.ManualPanel_FilterChanged);
            this.ManualPanel.Load += new System.EventHandler(this.ManualPanel_Load);
            // 
            // ManualForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(844, 519);
            this.Controls.Add(this.cmdRipPlaylist);
            this.Controls.Add(this.ManualPanel);
            this.Controls.Add(this.PlayListListView);
            this.Controls.Add(this.TrackListView);
            this.Controls.Add(this.MainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.MainMenu;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "ManualForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iRip";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ManualForm_FormClosed);
            this.Load += new System.EventHandler(this.ManualForm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ManualForm_KeyPress);
            this.TracksPopupMenu.ResumeLayout(false);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.PlaylistPopupMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PlayListListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdRipPlaylist)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
