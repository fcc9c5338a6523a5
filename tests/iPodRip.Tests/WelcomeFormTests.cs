/*
 * Drives the start window: Start shows it and waits until the plugged test device is found, which
 * turns the start buttons on. The tests check that a missing folder is refused and that the
 * automatic start passes the chosen folder to the ripper. They also check that taking the device
 * folder away sends the window back to searching until the folder returns. The last test points
 * the manifest setting at local files and checks that only a newer release is offered, and no more
 * than once a day.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iPodRip.controller.ripper;
using iPodRip.model.registration;
using iPodRip.model.ripper;
using iPodRip.view;
using iPodRip.view.ripping;
using Settings = iPodRip.Properties.Settings;
using Xunit;

namespace iPodRip.Tests
{
    public class WelcomeFormTests
    {
        private static WelcomeForm Start()
        {
            WelcomeForm welcome = new WelcomeForm();
            welcome.Show();
            // The start buttons are turned on only once the device has been found.
            Ui.WaitFor(() => Ui.Field<Button>(welcome, "AutomaticButton").Enabled);
            return welcome;
        }

        [Fact]
        public void FindsTheDeviceAndOpensARippingFormWithTheChosenDestination()
        {
            new TestDevice().Track(1, "Song", "Band", "First").Playlist("iPod", true, false, 1).Plug();
            // A fresh LastUpdateCheck keeps the daily update check from showing its dialog during
            // this test.
            Registration.LastUpdateCheck = DateTime.Now;
            Ui.Answer(f => DialogResult.OK);
            WelcomeForm welcome = Start();
            Assert.StartsWith("iPod Classic", Ui.Field<iPodRip.view.Panel>(welcome, "StatusPanel").Text);

            // Choosing a folder destination before entering a folder makes the manual start show
            // Folder Does Not Exist, and the welcome window stays.
            Ui.Field<RadioButton>(welcome, "FolderRadioButton").Checked = true;
            Ui.Field<Button>(welcome, "ManualButton").PerformClick();
            Assert.Contains("Folder Does Not Exist", Ui.Seen);
            Assert.True(welcome.Visible);

            string folder = TestDevice.NewFolder("welcome");
            Ui.Field<TextBox>(welcome, "FolderTextBox").Text = folder;
            Ui.Field<Button>(welcome, "AutomaticButton").PerformClick();
            // The automatic start hides the welcome window and opens exactly one AutomaticForm.
            AutomaticForm form = Application.OpenForms.OfType<AutomaticForm>().Single();
            Ripper ripper = Ui.Field<Ripper>(form, "ripper");
            Assert.False(welcome.Visible);
            Assert.Equal(RipToEnum.Folder, ripper.RipTo);
            Assert.Equal(folder, ripper.RipToFolder);
            // Closing the ripping form brings the welcome window back.
            form.Close();
            Assert.True(welcome.Visible);
            welcome.Close();
        }

        /// <summary>
        /// Taking the device away closes the manual window and brings the welcome window back
        /// looking for it; putting it back enables the start buttons again.
        /// </summary>
        [Fact]
        public void ADeviceTakenAwayClosesTheRippingFormUntilItIsBack()
        {
            TestDevice device = new TestDevice().Track(1, "Song", "Band", "First").Playlist("iPod", true, false, 1).Plug();
            Registration.LastUpdateCheck = DateTime.Now;
            Ui.Answer(f => DialogResult.Cancel);
            WelcomeForm welcome = Start();
            Ui.Field<Button>(welcome, "ManualButton").PerformClick();
            Assert.False(welcome.Visible);

            // The welcome window's search pumps messages until the device is back, so this timer
            // checks it from inside that loop and then puts the device back.
            string away = device.Root + "-away";
            bool back = false, searching = false;
            // A Windows Forms timer, so Tick runs on the UI thread inside the message loop that
            // the search keeps pumping.
            Timer check = new Timer();
            check.Interval = 50;
            check.Tick += delegate
            {
                // Nothing happens until the status shows that the welcome window is searching
                // again.
                if (Ui.Field<iPodRip.view.Panel>(welcome, "StatusPanel").Text != "No iPod found! Plug in your iPod...") return;
                check.Stop();
                // Captured while searching: the welcome window is shown, the manual window is gone
                // and both start buttons are off.
                searching = welcome.Visible && !Application.OpenForms.OfType<ManualForm>().Any()
                    && !Ui.Field<Button>(welcome, "AutomaticButton").Enabled && !Ui.Field<Button>(welcome, "ManualButton").Enabled;
                // Moving the folder back plugs the device in again.
                Directory.Move(away, device.Root);
                back = true;
            };
            // Renaming the device folder makes the device disappear.
            Directory.Move(device.Root, away);
            check.Start();
            Ui.WaitFor(() => back && Ui.Field<Button>(welcome, "AutomaticButton").Enabled && Ui.Field<Button>(welcome, "ManualButton").Enabled);
            Assert.True(searching);
            // The refreshed status counts the one track and one playlist.
            Assert.StartsWith("iPod Classic\n1 songs, 1 playlists", Ui.Field<iPodRip.view.Panel>(welcome, "StatusPanel").Text);
            welcome.Close();
        }

        /// <summary>
        /// A newer release is offered once a day; an older one or a missing manifest shows nothing.
        /// </summary>
        [Fact]
        public void TheUpdateCheckOffersOnlyANewerRelease()
        {
            new TestDevice().Track(1, "Song", "Band", "First").Plug();
            string folder = TestDevice.NewFolder("manifest");
            string url = Settings.Default.ManifestUrl;
            try
            {
                // "99.0" is newer, "0.9" is older, and null writes no file; "manifest" + null
                // gives manifest.xml.
                foreach (string version in new[] { "99.0", "0.9", null })
                {
                    string manifest = Path.Combine(folder, "manifest" + version + ".xml");
                    if (null != version) File.WriteAllText(manifest, "<Manifest><Release><Version>" + version + "</Version><Url>http://localhost/iRip.exe</Url></Release></Manifest>");
                    // The manifest is read through a file URI, so no server is needed.
                    Settings.Default["ManifestUrl"] = new Uri(manifest).AbsoluteUri;
                    // MinValue makes the last check more than a day old, so this start checks
                    // again.
                    Registration.LastUpdateCheck = DateTime.MinValue;
                    // No declines any offered update; the later false checks rely on each
                    // Ui.Answer call starting Ui.Seen afresh.
                    Ui.Answer(f => DialogResult.No);
                    Start().Close();
                    Assert.Equal(version == "99.0", Ui.Seen.Contains("Updates"));
                    // The check time is saved even when the release was older or the manifest was
                    // missing.
                    Assert.True(DateTime.Now - Registration.LastUpdateCheck < TimeSpan.FromMinutes(1));
                }

                // The loop left LastUpdateCheck at the current time, so even this newer release is
                // not offered again.
                Settings.Default["ManifestUrl"] = new Uri(Path.Combine(folder, "manifest99.0.xml")).AbsoluteUri;
                Ui.Answer(f => DialogResult.No);
                Start().Close();
                Assert.DoesNotContain("Updates", Ui.Seen);
            }
            finally
            {
                Settings.Default["ManifestUrl"] = url;
            }
        }
    }
}
