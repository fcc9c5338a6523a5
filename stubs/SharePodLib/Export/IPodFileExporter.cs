// Stand-in for SharePodLib's IPodFileExporter: copies tracks off the stand-in device into a folder
// on a thread of its own, raising an event per track and Completed at the end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SharePodLib.Export.Client;
using SharePodLib.Parsers.iTunesDB;

namespace SharePodLib.Export
{
    public class IPodFileExporter
    {
        public delegate void ProgressEventHandler(Track track);
        public delegate void ProgressErrorEventHandler(Track track, string errorMessage);
        public delegate void CompletedEventHandler(string message);

        public enum FilenameCollisionBehavior { ADD_TRACK_NUMBER_PREFIX }

        public event ProgressEventHandler ProgressEvent = null;
        public event ProgressErrorEventHandler ProgressErrorEvent = null;
        public event CompletedEventHandler Completed = null;

        private IPod device = null;
        private List<Track> tracks = new List<Track>();

        public IPodFileExporter(IPod device)
        {
            this.device = device;
        }

        public void SetTracksToCopy(List<Track> tracks)
        {
            this.tracks = tracks;
        }

        /// <summary>
        /// Copies each track into folder, named by pattern ("[Title]": the title with invalid file-name
        /// characters made '_', "Unknown" when empty) plus the device file's extension. Returns at once.
        /// </summary>
        public void PerformCopy(string folder, string pattern, IExportClient client, FilenameCollisionBehavior collisionBehavior)
        {
            new Thread(() => copy(folder, pattern)) { IsBackground = true }.Start();
        }

        private void copy(string folder, string pattern)
        {
            int copied = 0;
            foreach (Track track in tracks)
            {
                try
                {
                    string title = track.Title == "" ? "Unknown" : track.Title;
                    foreach (char c in Path.GetInvalidFileNameChars()) title = title.Replace(c, '_');
                    string name = pattern.Replace("[Title]", title) + Path.GetExtension(track.FilePath);
                    // ADD_TRACK_NUMBER_PREFIX: the stand-in's database holds no album track numbers,
                    // so a taken name gets the first free number prefix ("2 Song.mp3").
                    string destination = Path.Combine(folder, name);
                    for (int n = 2; File.Exists(destination); n++) destination = Path.Combine(folder, n + " " + name);
                    File.Copy(device.FileSystem.DevicePath(track.FilePath), destination);
                    copied++;
                    ProgressEvent?.Invoke(track);
                }
                catch (Exception e)
                {
                    ProgressErrorEvent?.Invoke(track, e.Message);
                }
            }
            Completed?.Invoke(copied + " of " + tracks.Count + " tracks copied.");
        }
    }
}
