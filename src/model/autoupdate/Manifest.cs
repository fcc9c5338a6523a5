/*
 * Downloads an XML manifest from a URL and deserializes it into a Manifest with one Release
 * element. Any download or parse failure is logged and returned as null.
 */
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
		
		public static Manifest Load(string url)
		{
			try
			{
				string manifestXml;
				using (WebClient webClient = new WebClient())
					manifestXml = webClient.DownloadString(new Uri(url));

				XmlSerializer serializer = new XmlSerializer(typeof(Manifest));
				XmlReaderSettings settings = new XmlReaderSettings();
				// A DTD in the downloaded text makes the reader throw, which ends in the null
				// result below.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(new StringReader(manifestXml), settings))
					return (Manifest)serializer.Deserialize(reader);
			}
			catch (Exception e)
			{
				Logger.Log("Manifest.Load failed.", e);
				return null;
			}
		}
	}
}
