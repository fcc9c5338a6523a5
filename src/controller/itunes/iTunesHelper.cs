/*
 * Finds a local iTunes install and reports whether it is running and which file version its
 * executable carries. Version calls Locate for the folder, then reads the executable's version
 * info; IsRunning works on its own by scanning every process. All three swallow errors and fall
 * back to false, null or an empty string, and only Version logs its failure.
 */
using System;
using System.IO;
using System.Diagnostics;

using iPodRip.controller.logging;

namespace iPodRip.controller.itunes
{
    public static class iTunesHelper
    {
        /// <summary>
        /// Locate tries these two folders in this order and returns the first that holds the
        /// executable.
        /// </summary>
        private const string DEFAULT_INSTALLATION_PATH = @"c:\program files\itunes";
        private const string DEFAULT_INSTALLATION_PATH64 = @"c:\program files (x86)\itunes";
        private const string APPLICATION_EXECUTABLE = "itunes.exe";

        public static bool IsRunning()
        {
            try {
                Process[] processes = Process.GetProcesses();
                foreach ( Process p in processes ) {
                    try {
                        // Lowercasing the module's file name lets any casing match; processes
                        // whose main module can't be read throw and are skipped.
                        if ( Path.GetFileName(p.MainModule.FileName).ToLower() == APPLICATION_EXECUTABLE ) return true;
                    }
                    catch ( Exception ) {
                        // process not accessible, skip it
                    }
                }
            }
            catch ( Exception ) {
                // ignored
            }
            return false;
        }

        /**
         * Check for iTunes installation folder in some default locations.
         */
        public static string Locate()
        {
            try {
                if ( Directory.Exists(DEFAULT_INSTALLATION_PATH) ) {
	                if ( File.Exists(DEFAULT_INSTALLATION_PATH + "\\" + APPLICATION_EXECUTABLE) ) {
		                return DEFAULT_INSTALLATION_PATH;
	                }
                }
                if ( Directory.Exists(DEFAULT_INSTALLATION_PATH64) ) {
	                if ( File.Exists(DEFAULT_INSTALLATION_PATH64 + "\\" + APPLICATION_EXECUTABLE) ) {
		                return DEFAULT_INSTALLATION_PATH64;
	                }
                }
            }
            catch ( Exception ) {
                // ignored
            }

            // couldn't find it
            return null;
        }

        /**
         * Returns the version of the iTunes executable, or
         * an empty string if it can't find it.
         */
        public static string Version()
        {
            string installationPath = Locate();
            // With no folder there is no file to read, so this returns empty without logging.
            if ( null == installationPath ) return "";

            try {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(installationPath + "\\" + APPLICATION_EXECUTABLE);
                // FileVersion is null when the file has no version resource, so callers can get
                // null here, not only an empty string.
                return info.FileVersion;
            }
            catch ( Exception e ) {
                Logger.Log("iTunesHelper.Version failed.", e);
            }

            return "";
        }
    }
}
