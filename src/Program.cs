/*
 * Starts the program: sets up Windows Forms rendering, counts this launch in the saved
 * registration state, then runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

using iPodRip.model.registration;
using iPodRip.controller.registration;
using iPodRip.view;

namespace iPodRip
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Loading first makes the increment add to the stored count instead of restarting it
            // from zero.
            Registrar.LoadRegistration();
            Registration.LaunchCount++;
            Registrar.SaveRegistration();

            Application.Run(new WelcomeForm());
        }
    }
}
