// Stand-in for SharePodLib's Track: one song of the stand-in device's database.
using System.IO;

namespace SharePodLib.Parsers.iTunesDB
{
    public class Rating
    {
        internal Rating(int starRating) { StarRating = starRating; }

        /// <summary>0 to 5 stars.</summary>
        public int StarRating { get; }
    }

    public class FileSize
    {
        internal FileSize(long byteCount) { ByteCount = byteCount; }

        public long ByteCount { get; }
    }

    public class TrackLength
    {
        private int milliseconds = 0;

        internal TrackLength(int milliseconds) { this.milliseconds = milliseconds; }

        /// <summary>The whole length in seconds.</summary>
        public int Seconds { get { return milliseconds / 1000; } }

        /// <summary>m:ss, e.g. 3:35.</summary>
        public override string ToString()
        {
            return (Seconds / 60) + ":" + (Seconds % 60).ToString("00");
        }
    }

    public class Track
    {
        internal Track(TrackXml xml, string devicePath)
        {
            DBId = xml.DBId;
            Title = xml.Title;
            Artist = xml.Artist;
            Album = xml.Album;
            AlbumArtist = xml.AlbumArtist;
            FilePath = xml.FilePath;
            Rating = new Rating(xml.StarRating);
            PlayCount = xml.PlayCount;
            FileSize = new FileSize(File.Exists(devicePath) ? new FileInfo(devicePath).Length : 0);
            Length = new TrackLength(xml.LengthMs);
        }

        public long DBId { get; }
        public string Title { get; set; }
        public string Artist { get; }
        public string Album { get; }
        public string AlbumArtist { get; }
        /// <summary>The path as the device stores it, e.g. iPod_Control\Music\F00\ABCD.mp3.</summary>
        public string FilePath { get; }
        public Rating Rating { get; }
        public int PlayCount { get; }
        public FileSize FileSize { get; }
        public TrackLength Length { get; }
    }
}
