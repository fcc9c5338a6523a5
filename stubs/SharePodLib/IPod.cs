// Stand-in for SharePodLib's IPod: the device is a folder (env IPOD_ROOT) laid out like the device's disk,
// with its database as plain XML in <root>/iPod_Control/iTunes/iTunesDB.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SharePodLib.Parsers.iTunesDB;

namespace SharePodLib
{
    public enum IPodFamily { Unknown, iPod_Classic, iPod_Nano, iPod_Video, iPod_Mini, iPod_Shuffle }

    public class DeviceInfo
    {
        internal DeviceInfo(IPodFamily family) { Family = family; }

        public IPodFamily Family { get; }
    }

    public class FileSystem
    {
        private string root = null;

        internal FileSystem(string root) { this.root = root; }

        /// <summary>The device's iPod_Control/iTunes folder.</summary>
        public string ITunesFolderPath { get { return Path.Combine(root, "iPod_Control", "iTunes"); } }

        /// <summary>Copies a file of a device mounted as a drive.</summary>
        public void CopyFileFromDevice(string source, string destination)
        {
            File.Copy(source, destination, true);
        }

        /// <summary>The file on disk for a device path such as iPod_Control\Music\F00\ABCD.mp3.</summary>
        internal string DevicePath(string filePath)
        {
            return Path.Combine(root, filePath.Replace('\\', Path.DirectorySeparatorChar));
        }
    }

    public class IPod
    {
        private IPod(string root)
        {
            FileSystem = new FileSystem(root);
            iTunesDBXml db;
            using (var stream = File.OpenRead(Path.Combine(FileSystem.ITunesFolderPath, "iTunesDB.xml")))
            {
                db = (iTunesDBXml)new XmlSerializer(typeof(iTunesDBXml)).Deserialize(stream);
            }
            DeviceInfo = new DeviceInfo(db.Family);
            Tracks = db.Tracks.Select(t => new Track(t, FileSystem.DevicePath(t.FilePath))).ToList();
            var byId = Tracks.ToDictionary(t => t.DBId);
            Playlists = db.Playlists.Select(p => new Playlist(p, p.TrackIds.Select(id => byId[id]).ToList())).ToList();
        }

        public List<Track> Tracks { get; }

        public List<Playlist> Playlists { get; }

        public FileSystem FileSystem { get; }

        public DeviceInfo DeviceInfo { get; }

        /// <summary>The device in the folder named by IPOD_ROOT; null when unset, missing or unreadable.</summary>
        public static IPod GetConnectedIPod()
        {
            string root = Environment.GetEnvironmentVariable("IPOD_ROOT");
            if (string.IsNullOrEmpty(root)) return null;
            try { return new IPod(Path.GetFullPath(root)); }
            catch (Exception) { return null; }
        }
    }
}
