/*
 * Drives the manual ripping window against a device built with TestDevice, reading its private
 * controls by field name through Ui.Field and answering every dialog through Ui.Answer. Open
 * builds the window as the welcome window would and always closes both afterwards, while Column
 * and Status read back what the lists and the status line show. The tests check that only the
 * selected tracks are copied into an artist and album folder tree, that playlists and the text
 * filter narrow the track list, and that the status line adds up counts, hours and sizes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using SharePodLib;
using iPodRip.controller.registration;
using iPodRip.model.registration;
using iPodRip.model.ripper;
using iPodRip.view;
using iPodRip.view.registration;
using iPodRip.view.ripping;
using Xunit;

namespace iPodRip.Tests
{
    public class ManualFormTests
    {
        /// <summary>
        /// Opens the manual window as the welcome window does, runs the test on it and closes both.
        /// </summary>
        private static void Open(string folder, Action<ManualForm> test)
        {
            // Every dialog the window raises is answered with Cancel, so none of them blocks the
            // test.
            Ui.Answer(f => DialogResult.Cancel);
            WelcomeForm welcome = new WelcomeForm();
            // The window takes whatever device IPod.GetConnectedIPod finds, so the test device
            // must be plugged before Open is called.
            ManualForm form = new ManualForm(welcome, IPod.GetConnectedIPod(), new NagForm(), RipToEnum.Folder, folder);
            try
            {
                form.Show();
                test(form);
            }
            finally
            {
                // Closing in finally means a failing assertion never leaves windows open for the
                // next test.
                form.Close();
                welcome.Close();
            }
        }

        private static string[] Column(DataListView list, int column)
        {
            // Returns the text of one column for every row in display order; column 0 gives the
            // track titles.
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        private static string Status(ManualForm form)
        {
            // The status label lives inside the ManualPanel field, so it is reached in two steps.
            return Ui.Field<Label>(Ui.Field<ManualPanel>(form, "ManualPanel"), "StatusLabel").Text;
        }

        [Fact]
        public void ImportsSelectedTracksIntoTheFolder()
        {
            // The list sorts tracks by title, so rows 0, 1 and 2 are Alpha, Beta and Gamma.
            new TestDevice().Track(1, "Alpha", "Band", "First").Track(2, "Beta", "Band", "First").Track(3, "Gamma", "Band", "Second")
                .Playlist("iPod", true, false, 1, 2, 3).Plug();
            string folder = TestDevice.NewFolder("manual");
            // The import can change the stored track count, so the old value is written back and
            // saved in finally.
            long trackCount = Registration.TrackCount;
            try
            {
                Open(folder, form =>
                {
                    DataListView tracks = Ui.Field<DataListView>(form, "TrackListView");
                    Button import = Ui.Field<Button>(Ui.Field<ManualPanel>(form, "ManualPanel"), "ImportButton");
                    // Selecting rows 0 and 2 picks Alpha and Gamma and leaves Beta out.
                    tracks.Items[0].Selected = true;
                    tracks.Items[2].Selected = true;
                    Assert.True(import.Enabled);

                    import.PerformClick();

                    // The click marks only the chosen rows Queued at once, while Beta keeps an
                    // empty image key.
                    Assert.Equal(new[] { "Queued", "", "Queued" }, tracks.Items.Cast<ListViewItem>().Select(i => i.ImageKey));
                    Assert.False(import.Enabled);
                    // Each file goes under its artist and album folders and is named "artist -
                    // title.mp3".
                    string alpha = Path.Combine(folder, "Band", "First", "Band - Alpha.mp3"), gamma = Path.Combine(folder, "Band", "Second", "Band - Gamma.mp3");
                    // Copying goes on after the click returns, so the test waits until both rows
                    // read Completed.
                    Ui.WaitFor(() => tracks.Items[0].ImageKey == "Completed" && tracks.Items[2].ImageKey == "Completed");
                    Assert.True(File.Exists(alpha) && File.Exists(gamma));
                    // Exactly two files under the folder means Beta was never copied.
                    Assert.Equal(2, Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Length);
                    Assert.Equal("", tracks.Items[1].ImageKey);
                    // No dialog came up during the whole import.
                    Assert.Empty(Ui.Seen);
                });
            }
            finally
            {
                Registration.TrackCount = trackCount;
                Registrar.SaveRegistration();
            }
        }

        [Fact]
        public void ListsPlaylistsAndFiltersTracks()
        {
            // Red Song carries stars, plays and a length so that every column of its row can be
            // checked.
            new TestDevice().Track(1, "Red Song", "Band", "Colors", stars: 4, plays: 7, lengthMs: 215000)
                .Track(2, "Blue Song", "Band", "Colors").Track(3, "Night", "Other", "Dark")
                .Playlist("Favorites", false, true, 1).Playlist("Mix", false, false, 1).Playlist("MIX", false, false, 2)
                .Playlist("Songs", true, false, 1, 2, 3).Plug();
            Open(TestDevice.NewFolder("manual"), form =>
            {
                DataListView playlists = Ui.Field<DataListView>(form, "PlayListListView");
                DataListView tracks = Ui.Field<DataListView>(form, "TrackListView");
                TextBox search = Ui.Field<TextBox>(Ui.Field<ManualPanel>(form, "ManualPanel"), "FilterTextBox");

                // Favorites, built with its second flag set, is not listed; Mix and MIX differ
                // only in case and both stay.
                Assert.Equal(new[] { "Songs", "Mix", "MIX" }, Column(playlists, 0));
                Assert.Equal(new[] { "Blue Song", "Night", "Red Song" }, Column(tracks, 0));
                // A length of 215000 ms is 215 seconds, shown as 3:35.
                Assert.Equal(new[] { "Red Song", "Band", "Colors", "4", "7", "3:35" }, tracks.Items[2].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

                // The filter ignores case and also matches albums: "dark" finds Night through its
                // album Dark.
                search.Text = "song";
                Assert.Equal(new[] { "Blue Song", "Red Song" }, Column(tracks, 0));
                search.Text = "dark";
                Assert.Equal(new[] { "Night" }, Column(tracks, 0));
                search.Text = "Dark";
                Assert.Equal(new[] { "Night" }, Column(tracks, 0));
                search.Text = "";
                // An empty filter brings every track back.
                Assert.Equal(3, tracks.Items.Count);

                // Index 2 is MIX, which holds only track 2.
                playlists.SelectedIndex = 2;
                Assert.Equal(new[] { "Blue Song" }, Column(tracks, 0));
            });
        }

        [Fact]
        public void StatusLineTotalsTheListedTracks()
        {
            // The three listed lengths add to 3600000 + 1800000 + 900999 = 6300999 ms, about
            // 1.7503 hours, which the status shows as 1.75.
            TestDevice device = new TestDevice().Track(1, "One", "Band", "A", lengthMs: 3600000).Track(2, "Two", "Band", "A", lengthMs: 1800000)
                .Track(3, "Three", "Band", "A", lengthMs: 900999).Track(4, "Huge", "Band", "B", lengthMs: 1800000)
                .Playlist("iPod", true, false, 1, 2, 3).Playlist("Big", false, false, 4);
            // Files of 1, 2 and 1.5 MiB make the 4.5 MB total for the three listed tracks.
            File.WriteAllBytes(device.TrackFile(1), new byte[1048576]);
            File.WriteAllBytes(device.TrackFile(2), new byte[2097152]);
            File.WriteAllBytes(device.TrackFile(3), new byte[1572864]);
            // SetLength gives the file 1536 MiB without a buffer of that size being written, and
            // the status shows it as 1.5 GB.
            using (FileStream huge = File.OpenWrite(device.TrackFile(4))) huge.SetLength(1536L << 20);
            device.Plug();
            Open(TestDevice.NewFolder("manual"), form =>
            {
                // The totals appear some time after the list loads, so the test polls for up to
                // 10000 ms.
                Ui.WaitFor(() => Status(form) == "3 items, 1.75 hours, 4.5 MB", 10000);
                // Selecting Big lists only track 4, whose 1800000 ms make 0.50 hours.
                Ui.Field<DataListView>(form, "PlayListListView").SelectedIndex = 1;
                Ui.WaitFor(() => Status(form) == "1 items, 0.50 hours, 1.5 GB", 10000);
            });
        }
    }
}
