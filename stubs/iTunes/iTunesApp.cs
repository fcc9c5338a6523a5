// Stand-in for desktop iTunes' automation object "iTunes.Application", which iPodRip drives
// late-bound by member name. Microsoft.VisualBasic.Interaction.CreateObject makes it on Mono when
// this dll sits beside iPodRip.exe. It keeps a library in the folder named by ITUNES_LIBRARY
// (default ~/Music/iTunes): added files are copied to <library>/Media/ and the library is written
// to <library>/Library.xml after each change.
// Switches: ITUNES_NO_COPY=1 leaves added files where they are (a track's Location is then the
// file that was added); ITUNES_START_DELAY=<seconds> makes the constructor take that long.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;

namespace iTunesStandIn
{
    [ProgId("iTunes.Application")]
    public class iTunesApp
    {
        internal readonly string Folder;
        internal readonly List<Track> Tracks = new List<Track>();
        readonly List<UserPlaylist> playlists = new List<UserPlaylist>();
        readonly LibraryPlaylist libraryPlaylist;

        public iTunesApp()
        {
            int delay;
            if (int.TryParse(Environment.GetEnvironmentVariable("ITUNES_START_DELAY"), out delay))
                Thread.Sleep(delay * 1000);
            Folder = Environment.GetEnvironmentVariable("ITUNES_LIBRARY");
            if (string.IsNullOrEmpty(Folder))
                Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Music", "iTunes");
            libraryPlaylist = new LibraryPlaylist(this);
            // Tracks and playlists of earlier sessions; playlist items refer to tracks by ID (1-based).
            string file = Path.Combine(Folder, "Library.xml");
            if (!File.Exists(file)) return;
            XElement root = XDocument.Load(file).Root;
            foreach (XElement t in root.Elements("Track"))
                Tracks.Add(new Track(this, (string)t.Attribute("Name"), (string)t.Attribute("Location"),
                    (int)t.Attribute("Rating"), (int)t.Attribute("PlayedCount")));
            foreach (XElement p in root.Elements("Playlist"))
            {
                UserPlaylist playlist = new UserPlaylist(this, (string)p.Attribute("Name"));
                playlist.Tracks.AddRange(p.Elements("Item").Select(i => Tracks[(int)i.Attribute("ID") - 1]));
                playlists.Add(playlist);
            }
        }

        public LibraryPlaylist LibraryPlaylist { get { return libraryPlaylist; } }

        public UserPlaylist CreatePlaylist(string name)
        {
            UserPlaylist playlist = new UserPlaylist(this, name);
            playlists.Add(playlist);
            Save();
            return playlist;
        }

        internal void Save()
        {
            Directory.CreateDirectory(Folder);
            new XElement("Library",
                Tracks.Select((t, i) => new XElement("Track", new XAttribute("ID", i + 1), new XAttribute("Name", t.Name),
                    new XAttribute("Location", t.Location), new XAttribute("Rating", t.Rating), new XAttribute("PlayedCount", t.PlayedCount))),
                playlists.Select(p => new XElement("Playlist", new XAttribute("Name", p.Name),
                    p.Tracks.Select(t => new XElement("Item", new XAttribute("ID", Tracks.IndexOf(t) + 1))))))
                .Save(Path.Combine(Folder, "Library.xml"));
        }
    }

    public class LibraryPlaylist
    {
        readonly iTunesApp app;

        internal LibraryPlaylist(iTunesApp app) { this.app = app; }

        /// <summary>
        /// Copies the file into <library>/Media/ (unless ITUNES_NO_COPY=1), under a new name if
        /// taken, and adds it as a track. The returned status is already finished.
        /// </summary>
        public OperationStatus AddFile(string filename)
        {
            string location = filename;
            if (Environment.GetEnvironmentVariable("ITUNES_NO_COPY") != "1")
            {
                string media = Path.Combine(app.Folder, "Media");
                Directory.CreateDirectory(media);
                string name = Path.GetFileNameWithoutExtension(filename), ext = Path.GetExtension(filename);
                location = Path.Combine(media, name + ext);
                for (int n = 1; File.Exists(location); n++)
                    location = Path.Combine(media, name + " " + n + ext);
                File.Copy(filename, location);
            }
            Track track = new Track(app, Path.GetFileNameWithoutExtension(filename), location, 0, 0);
            app.Tracks.Add(track);
            app.Save();
            return new OperationStatus(track);
        }
    }

    public class OperationStatus
    {
        readonly TrackCollection tracks;

        internal OperationStatus(params Track[] tracks) { this.tracks = new TrackCollection(tracks); }

        public bool InProgress { get { return false; } }

        public TrackCollection Tracks { get { return tracks; } }
    }

    public class TrackCollection
    {
        readonly Track[] tracks;

        internal TrackCollection(Track[] tracks) { this.tracks = tracks; }

        /// <summary>1-based, as iTunes' collections are; reflection sees this as property Item.</summary>
        public Track this[int index] { get { return tracks[index - 1]; } }
    }

    public class Track
    {
        readonly iTunesApp app;
        int rating, playedCount;

        internal Track(iTunesApp app, string name, string location, int rating, int playedCount)
        {
            this.app = app;
            Name = name;
            Location = location;
            this.rating = rating;
            this.playedCount = playedCount;
        }

        public string Name { get; private set; }

        public string Location { get; private set; }

        /// <summary>0 to 100; 20 per star.</summary>
        public int Rating
        {
            get { return rating; }
            set { rating = value; app.Save(); }
        }

        public int PlayedCount
        {
            get { return playedCount; }
            set { playedCount = value; app.Save(); }
        }
    }

    public class UserPlaylist
    {
        readonly iTunesApp app;
        internal readonly List<Track> Tracks = new List<Track>();

        internal UserPlaylist(iTunesApp app, string name) { this.app = app; Name = name; }

        public string Name { get; private set; }

        /// <summary>Takes a track of this library, as iTunes' AddTrack does.</summary>
        public void AddTrack(object track)
        {
            Tracks.Add((Track)track);
            app.Save();
        }
    }
}
