/*
 * Holds registration and usage values in static fields, so every form reads and writes one shared
 * copy; nothing in this class touches storage itself.
 */
using System;

namespace iPodRip.model.registration
{
    /// <summary>
    /// The registration state of this copy, loaded and saved by Registrar.
    /// </summary>
    public static class Registration
    {
        private static string userName = null;
        private static string serialNumber = null;
        private static long trackCount = 0;
        /// <summary>
        /// Program.Main adds one on each start, between a load and a save.
        /// </summary>
        private static long launchCount = 0;
        /// <summary>
        /// With MinValue as the default, the first daily update check always runs, since any
        /// current time is more than a day after it.
        /// </summary>
        private static DateTime lastUpdateCheck = DateTime.MinValue;

        public static string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public static string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public static long TrackCount
        {
            get { return trackCount; }
            set { trackCount = value; }
        }

        public static long LaunchCount
        {
            get { return launchCount; }
            set { launchCount = value; }
        }

        public static DateTime LastUpdateCheck
        {
            get { return lastUpdateCheck; }
            set { lastUpdateCheck = value; }
        }
    }
}
