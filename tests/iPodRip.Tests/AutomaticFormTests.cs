/*
 * xUnit tests that plug a TestDevice in as the connected iPod and rip its tracks into a fresh
 * folder. Each test first gives Ui.Answer the replies to dialogs the run opens, chosen by the
 * form's type. Rip then shows an AutomaticForm and waits for the finished state before any
 * assertion runs. The tests check files on disk, and read private controls and fields by name
 * through Ui.Field. The last test drives a Ripper without a form and uses two events to hold a
 * track in the middle of its copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SharePodLib;
using iPodRip.controller.registration;
using iPodRip.controller.ripper;
using iPodRip.model.registration;
using iPodRip.model.ripper;
using iPodRip.view;
using iPodRip.view.registration;
using iPodRip.view.ripping;
using Xunit;

namespace iPodRip.Tests
{
    public class AutomaticFormTests
    {
        /// <summary>
        /// The run is treated as finished once the cancel button reads Okay, so callers always
        /// assert on a completed rip.
        /// </summary>
        private static AutomaticForm Rip(TestDevice device, string folder)
        {
            AutomaticForm form = new AutomaticForm(new WelcomeForm(), IPod.GetConnectedIPod(), new NagForm(), RipToEnum.Folder, folder, true);
            form.Show();
            Ui.WaitFor(() => Ui.Field<Button>(form, "CancellationButton").Text == "Okay");
            return form;
        }

        [Fact]
        public void RecoversEverySongIntoArtistAlbumFolders()
        {
            // Track 3 is untagged and track 4's title contains a slash. The Mix playlist lists
            // tracks 2 and 3 a second time.
            TestDevice device = new TestDevice()
                .Track(1, "Song One", "Band", "First").Track(2, "Song Two", "Band", "Second")
                .Track(3, "Loose", "Nobody", "None", tagged: false).Track(4, "24/7", "Band", "First")
                .Playlist("iPod", true, false, 1, 2, 3, 4).Playlist("Mix", false, false, 2, 3).Plug();
            string folder = TestDevice.NewFolder("out");
            // Every dialog opened during this run is answered Cancel.
            Ui.Answer(f => DialogResult.Cancel);

            AutomaticForm form = Rip(device, folder);

            Assert.True(File.Exists(Path.Combine(folder, "Band", "First", "Band - Song One.mp3")));
            Assert.True(File.Exists(Path.Combine(folder, "Band", "Second", "Band - Song Two.mp3")));
            // The untagged track lands under its artist folder with no album folder and no artist
            // prefix.
            Assert.True(File.Exists(Path.Combine(folder, "Nobody", "Loose.mp3")));
            // The slash in "24/7" becomes a space in the file name.
            Assert.True(File.Exists(Path.Combine(folder, "Band", "First", "Band - 24 7.mp3")));
            // Four files in all, one per track, so listing tracks 2 and 3 in Mix adds no extra
            // file to the folder.
            Assert.Equal(4, Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Length);
            Assert.True(Ui.Field<PictureBox>(form, "CheckPictureBox").Visible);
            Assert.Equal("All songs and playlists imported successfully!", Ui.Field<Label>(form, "CurrentLabel").Text);
            form.Close();
        }

        /// <summary>
        /// A track whose device file is missing: Skip goes on without counting it, Retry after the
        /// file is back copies it, Abort stops the run with Error.
        /// </summary>
        [Fact]
        public void AFailedTrackIsSkippedRetriedOrAborted()
        {
            TestDevice device = new TestDevice().Track(1, "Here", "Band", "First").Track(2, "Gone", "Band", "First").Plug();
            // The bytes are kept so the Retry case can put the file back from inside its dialog
            // answer.
            byte[] gone = File.ReadAllBytes(device.TrackFile(2));
            File.Delete(device.TrackFile(2));

            // TrackCount is shared state; skipping must raise it by exactly one, for "Here" only.
            long count = Registration.TrackCount;
            Ui.Answer(f => f is TrackFailedForm ? DialogResult.Ignore : DialogResult.Cancel);
            AutomaticForm form = Rip(device, TestDevice.NewFolder("skip"));
            Assert.Equal(count + 1, Registration.TrackCount);
            Assert.Equal(new object[] { "Gone" }, new List<object>(Ui.Field<ListBox>(form, "lstFailed").Items.Cast<object>()));
            form.Close();

            string folder = TestDevice.NewFolder("retry");
            int failures = 0;
            // The file is restored before Retry is returned, so the second attempt succeeds and
            // failures shows the dialog appeared exactly once.
            Ui.Answer(f =>
            {
                if (!(f is TrackFailedForm)) return DialogResult.Cancel;
                failures++;
                File.WriteAllBytes(device.TrackFile(2), gone);
                return DialogResult.Retry;
            });
            form = Rip(device, folder);
            Assert.Equal(1, failures);
            Assert.True(File.Exists(Path.Combine(folder, "Band", "First", "Band - Gone.mp3")));
            form.Close();

            File.Delete(device.TrackFile(2));
            Ui.Answer(f => f is TrackFailedForm ? DialogResult.Abort : DialogResult.No);
            form = Rip(device, TestDevice.NewFolder("abort"));
            // After Abort, the stop reason and the error text are read from the form's private
            // ripper field.
            Ripper ripper = Ui.Field<Ripper>(form, "ripper");
            Assert.Equal(StopReasonEnum.Error, ripper.StopReason);
            Assert.Contains(ripper.ErrorMessage, Ui.Field<System.Windows.Forms.Panel>(form, "StatusLabel").Text);
            form.Close();
        }

        /// <summary>
        /// A Stop that times out while a track is copying leaves that worker in charge: a Start
        /// meanwhile runs no second worker beside it.
        /// </summary>
        [Fact]
        public void StartAfterATimedOutStopRunsNoSecondWorker()
        {
            new TestDevice().Track(1, "Song", "Band", "First").Plug();
            IPod device = IPod.GetConnectedIPod();
            Ripper ripper = new Ripper(device);
            ripper.RipTo = RipToEnum.Folder;
            ripper.RipToFolder = TestDevice.NewFolder("stop");
            // copying tells the test that a track has begun; release keeps the TrackStarted
            // handler, and so the thread that raised it, blocked until the finally block.
            ManualResetEvent copying = new ManualResetEvent(false), release = new ManualResetEvent(false);
            int starting = 0;
            ripper.Starting += delegate { starting++; };
            ripper.TrackStarted += delegate { copying.Set(); release.WaitOne(); };
            long count = Registration.TrackCount;
            try
            {
                // Queueing the job is what starts the run here, and it raises Starting once.
                ripper.Queue.Add(new QueueJob(null, new List<QueueTrack> { new QueueTrack(device.Tracks[0]) }));
                Assert.True(copying.WaitOne(10000));
                // Stop cannot finish while the handler is blocked. The Start after it must not
                // raise Starting again, so a count of one shows that no second worker began.
                ripper.Stop();
                ripper.Start();
                Assert.Equal(1, starting);
            }
            finally
            {
                // Releasing first lets the blocked copy end so the final Stop can complete. The
                // shared track count is then restored and saved.
                release.Set();
                ripper.Stop();
                Registration.TrackCount = count;
                Registrar.SaveRegistration();
            }
        }
    }
}
