/*
 * Holds the version string and download address read from the update manifest; the welcome window
 * compares Version with the running program's version and opens Url if the user agrees.
 */
using System;
using System.Xml.Serialization;

namespace iPodRip.model.autoupdate
{
    /// <summary>
    /// The newest release named by the update manifest.
    /// </summary>
    public class Release
    {
        private string version = null;
        private string url = null;

        [XmlElement("Version")]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        [XmlElement("Url")]
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }
}
