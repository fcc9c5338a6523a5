/*
 * Runs automatic rips into an iTunes library folder, setting the rip's switches through
 * environment variables. Rip gives every dialog a Cancel answer and waits until the form either
 * shows Okay or closes itself. It keeps the stop reason and the dialog types as they were when
 * closing began, then clears the variables and restores the track count. The tests check the
 * written Library.xml after a successful run, and the stop reason and single dialog when the
 * library is not configured or the start takes too long.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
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
    public class iTunesTests
    {
        /// <summary>
        /// Runs an automatic recovery into iTunes with the given switches set, answering every dialog
        /// with Cancel, until the form shows Okay or closes. Returns the ripper's stop reason and fills
        /// dialogs with the types of the dialogs shown, both as they were when the form began closing.
        /// </summary>
        private static StopReasonEnum Rip(List<Type> dialogs, Action<AutomaticForm> check, params string[] env)
        {
            long trackCount = Registration.TrackCount;
            try
            {
                // env holds pairs: env[0] is a variable name and env[1] its value, and so on.
                for (int i = 0; i < env.Length; i += 2) Environment.SetEnvironmentVariable(env[i], env[i + 1]);
                List<Type> shown = new List<Type>();
                Ui.Answer(f => { shown.Add(f.GetType()); return DialogResult.Cancel; });
                // No folder is given because the destination is iTunes.
                AutomaticForm form = new AutomaticForm(new WelcomeForm(), IPod.GetConnectedIPod(), new NagForm(), RipToEnum.iTunes, null, true);
                Ripper ripper = Ui.Field<Ripper>(form, "ripper");
                StopReasonEnum reason = StopReasonEnum.None;
                // The form can close itself before WaitFor returns, so the reason and the dialogs
                // are captured at the moment it starts closing.
                form.FormClosing += delegate { reason = ripper.StopReason; dialogs.AddRange(shown); };
                form.Show();
                // Waits up to 40000 ms for the form to dispose itself or for its cancel button to
                // read Okay.
                Ui.WaitFor(() => form.IsDisposed || Ui.Field<Button>(form, "CancellationButton").Text == "Okay", 40000);
                if (!form.IsDisposed)
                {
                    check(form);
                    form.Close();
                }
                return reason;
            }
            finally
            {
                // Setting each variable to null removes it, so the next test starts without it.
                for (int i = 0; i < env.Length; i += 2) Environment.SetEnvironmentVariable(env[i], null);
                Registration.TrackCount = trackCount;
                Registrar.SaveRegistration();
            }
        }

        [Fact]
        public void RecoversTracksAndPlaylistsIntoTheLibrary()
        {
            new TestDevice()
                .Track(1, "Song One", "Band", "First", stars: 5, plays: 7).Track(2, "Song Two", "Band", "Second", stars: 2, plays: 0)
                .Track(3, "Song Three", "Other", "Third", stars: 0, plays: 12)
                .Playlist("iPod", true, false, 1, 2, 3).Playlist("Mix", false, false, 3, 2).Playlist("Smart", false, true, 1).Plug();
            string library = TestDevice.NewFolder("itunes");
            List<Type> dialogs = new List<Type>();

            // ITUNES_LIBRARY points the rip at an empty folder, where Library.xml is written.
            Rip(dialogs, form =>
            {
                Assert.True(Ui.Field<PictureBox>(form, "CheckPictureBox").Visible);
                Assert.Equal("All songs and playlists imported successfully!", Ui.Field<Label>(form, "CurrentLabel").Text);
            }, "ITUNES_LIBRARY", library);

            Assert.Empty(dialogs);
            XElement root = XDocument.Load(Path.Combine(library, "Library.xml")).Root;
            Func<string, string> id = name => (string)root.Elements("Track").Single(t => (string)t.Attribute("Name") == name).Attribute("ID");
            // Ratings are stars times 20, so 5 gives 100, 2 gives 40 and 0 gives 0; play counts
            // are copied unchanged.
            Assert.Equal(new[] { "Song One|100|7", "Song Three|0|12", "Song Two|40|0" },
                root.Elements("Track").Select(t => t.Attribute("Name").Value + "|" + t.Attribute("Rating").Value + "|" + t.Attribute("PlayedCount").Value).OrderBy(s => s));
            Assert.True(root.Elements("Track").All(t => File.Exists((string)t.Attribute("Location"))));
            Func<string, IEnumerable<string>> items = name => root.Elements("Playlist").Single(p => (string)p.Attribute("Name") == name).Elements("Item").Select(i => (string)i.Attribute("ID"));
            // The playlist built with the first flag set becomes iPodRip and keeps the device
            // order 1, 2, 3.
            Assert.Equal(new[] { id("Song One"), id("Song Two"), id("Song Three") }, items("iPodRip"));
            // Mix keeps its own order, track 3 before track 2.
            Assert.Equal(new[] { id("Song Three"), id("Song Two") }, items("Mix"));
            // Smart, built with its second flag set, is not created, which leaves only two
            // playlists.
            Assert.Equal(2, root.Elements("Playlist").Count());
        }

        [Fact]
        public void NotConfiguredLibraryStopsTheRun()
        {
            new TestDevice().Track(1, "Song One", "Band", "First").Track(2, "Song Two", "Band", "Second")
                .Playlist("Mix", false, false, 1, 2).Plug();
            List<Type> dialogs = new List<Type>();

            // The form is expected to close itself, so check fails if it stays open;
            // ITUNES_NO_COPY set to 1 makes the run stop as not configured.
            StopReasonEnum reason = Rip(dialogs, form => Assert.Fail("form stayed open"),
                "ITUNES_LIBRARY", TestDevice.NewFolder("itunes"), "ITUNES_NO_COPY", "1");

            Assert.Equal(new[] { typeof(NotConfiguredForm) }, dialogs);
            Assert.Equal(StopReasonEnum.NotConfigured, reason);
        }

        [Fact]
        public void SlowITunesStopsWithConnectTimeout()
        {
            new TestDevice().Track(1, "Song One", "Band", "First").Plug();
            List<Type> dialogs = new List<Type>();

            // ITUNES_START_DELAY set to 25 makes the run end with a connect timeout and one error
            // dialog.
            StopReasonEnum reason = Rip(dialogs, form => Assert.Fail("form stayed open"),
                "ITUNES_LIBRARY", TestDevice.NewFolder("itunes"), "ITUNES_START_DELAY", "25");

            Assert.Equal(new[] { typeof(iTunesErrorForm) }, dialogs);
            Assert.Equal(StopReasonEnum.ConnectTimeout, reason);
        }
    }
}
