/*
 * Checks the trial and registration rules. An expired trial stops an automatic rip before any file
 * is written, and a wrong name and code pair is refused without being saved. The stored track
 * count also survives a save and a load through Registrar. Registration.TrackCount is shared
 * static state, so every test keeps its old value and restores it in finally.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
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
    public class RegistrationTests
    {
        [Fact]
        public void AnExpiredTrialStopsTheRipAndAsksForRegistration()
        {
            TestDevice device = new TestDevice().Track(1, "Song", "Band", "First").Plug();
            string folder = TestDevice.NewFolder("expired");
            long count = Registration.TrackCount;
            bool required = false, entry = false;
            Ui.Answer(f =>
            {
                // The flags are ORed, so they stay true once either form has appeared.
                required |= f is RegistrationRequiredForm;
                entry |= f is RegistrationEntryForm;
                // OK on the required form leads on to the entry form, which is then cancelled.
                return f is RegistrationRequiredForm ? DialogResult.OK : DialogResult.Cancel;
            });
            try
            {
                // With a count of 100 the trial counts as expired, so the rip must stop before
                // copying anything.
                Registration.TrackCount = 100;
                AutomaticForm form = new AutomaticForm(new WelcomeForm(), IPod.GetConnectedIPod(), new NagForm(), RipToEnum.Folder, folder, true);
                form.Show();
                // Waits until the entry form has been shown and the cancel button has turned into
                // Okay.
                Ui.WaitFor(() => entry && Ui.Field<Button>(form, "CancellationButton").Text == "Okay");

                Assert.True(required);
                Assert.Equal(StopReasonEnum.Expired, Ui.Field<Ripper>(form, "ripper").StopReason);
                Assert.Equal("Paused. Demo expired!", Ui.Field<Label>(form, "TracksLabel").Text);
                // No file reached the folder and the count stayed at 100.
                Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
                Assert.Equal(100, Registration.TrackCount);
                form.Close();
            }
            finally
            {
                Registration.TrackCount = count;
            }
        }

        [Fact]
        public void AWrongNameOrCodeIsRefusedAndNothingIsSaved()
        {
            Ui.Answer(f => DialogResult.OK);
            RegistrationEntryForm form = new RegistrationEntryForm();
            form.Show();
            Ui.Field<TextBox>(form, "NameTextBox").Text = "Somebody";
            // The registrar refuses this name and code pair.
            Ui.Field<TextBox>(form, "CodeTextBox").Text = "0123-4567-89AB-CDEF-0123";
            Ui.Field<Button>(form, "RegisterButton").PerformClick();
            // The answer can come after the click returns, so the test waits for the first dialog.
            Ui.WaitFor(() => Ui.Seen.Count > 0);

            Assert.Equal("Invalid", Ui.Seen[0]);
            Assert.True(form.Visible);
            Assert.False(Registrar.IsRegistered);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Northwind Labs\\iPodRip"))
            {
                // A missing key counts the same as a missing UserName value.
                Assert.Null(null == key ? null : key.GetValue("UserName"));
            }
            form.Close();
        }

        [Fact]
        public void TheTrackCountIsKeptAcrossASaveAndALoad()
        {
            long count = Registration.TrackCount;
            try
            {
                Registration.TrackCount = count + 42;
                Registrar.SaveRegistration();
                // Resetting the value in memory shows that the extra 42 comes back from storage on
                // load.
                Registration.TrackCount = count;
                Registrar.LoadRegistration();
                Assert.Equal(count + 42, Registration.TrackCount);
            }
            finally
            {
                Registration.TrackCount = count;
                Registrar.SaveRegistration();
            }
        }
    }
}
