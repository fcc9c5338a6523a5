using System;
using System.Diagnostics;
using iPodRip.controller.logging;

namespace iPodRip.controller.browser
{
    /// <summary>
    /// Opens the program's web pages in the user's browser. The addresses are application settings.
    /// </summary>
    public static class BrowserHelper
    {
        public static void ShowFAQ()
        {
            Show(Properties.Settings.Default.FAQUrl);
        }

        public static void ShowAbout()
        {
            Show(Properties.Settings.Default.AboutUrl);
        }

        /// <summary>
        /// Opens url in the browser. A browser that cannot be started is logged, not thrown, so a
        /// menu click never fails.
        /// </summary>
        public static void Show(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception e)
            {
                Logger.Log("Could not open " + url + " in the browser.", e);
            }
        }
    }
}
