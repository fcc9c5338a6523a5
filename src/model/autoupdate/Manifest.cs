using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

using iPodRip.controller.logging;

namespace iPodRip.model.autoupdate
{
	public class Manifest
	{
		private Release release = null;
		
		[XmlElement("Release", typeof(Release))]
		public Release Release
		{
			get { return release; }
			set { release = value; }
		}
		
		public Manifest()
		{
		}
		
		/// <summary>
		/// Returns null on any download or parse failure, after logging it, so callers must check
		/// for null.
		/// </summary>
		public static Manifest Load(string url)
		{
			try
			{
				// This variable holds the downloaded XML text, not a URL.
				string manifestUrl;
				using (WebClient webClient = new WebClient())
					manifestUrl = webClient.DownloadString(new Uri(url));

				XmlSerializer serializer = new XmlSerializer(typeof(Manifest));
				XmlReaderSettings settings = new XmlReaderSettings();
				// Prohibiting DTDs and removing the resolver stops the downloaded XML from pulling
				// in external entities.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				Manifest manifest;
				using (XmlReader reader = XmlReader.Create(new StringReader(manifestUrl), settings))
					manifest = (Manifest)serializer.Deserialize(reader);
				
				return manifest;
			}
			catch (Exception e)
			{
				Logger.Log("Manifest.Load failed.", e);
				return null;
			}
		}
	}
}
