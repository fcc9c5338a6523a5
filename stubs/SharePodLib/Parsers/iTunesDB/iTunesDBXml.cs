// Stand-in for the device database file SharePodLib parses: the stand-in device's plain XML database
// (<root>/iPod_Control/iTunes/iTunesDB.xml), read with XmlSerializer.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SharePodLib.Parsers.iTunesDB
{
    [XmlRoot("iTunesDB")]
    public class iTunesDBXml
    {
        [XmlAttribute] public IPodFamily Family;
        [XmlElement("Track")] public List<TrackXml> Tracks = new List<TrackXml>();
        [XmlElement("Playlist")] public List<PlaylistXml> Playlists = new List<PlaylistXml>();
    }

    public class TrackXml
    {
        [XmlAttribute] public long DBId;
        [XmlAttribute] public string Title = "", Artist = "", Album = "", AlbumArtist = "", FilePath = "";
        [XmlAttribute] public int StarRating, PlayCount, LengthMs;
    }

    public class PlaylistXml
    {
        [XmlAttribute] public string Name = "";
        [XmlAttribute] public bool IsMaster, IsSmart, IsPodcast;
        [XmlElement("TrackId")] public List<long> TrackIds = new List<long>();
    }
}
