// Stand-in for SharePodLib's Playlist: a playlist of the stand-in device's database.
using System.Collections.Generic;

namespace SharePodLib.Parsers.iTunesDB
{
    public class Playlist
    {
        internal Playlist(PlaylistXml xml, List<Track> tracks)
        {
            Name = xml.Name;
            IsMaster = xml.IsMaster;
            IsSmartPlaylist = xml.IsSmart;
            IsPodcastPlaylist = xml.IsPodcast;
            Tracks = tracks;
        }

        public string Name { get; }
        public List<Track> Tracks { get; }
        public bool IsMaster { get; }
        public bool IsSmartPlaylist { get; }
        public bool IsPodcastPlaylist { get; }
    }
}
