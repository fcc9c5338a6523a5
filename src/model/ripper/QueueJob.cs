using System.Collections.Generic;

namespace iPodRip.model.ripper
{
    /// <summary>
    /// One unit of work for the ripper: the tracks to copy and, when they came from a playlist,
    /// that playlist. Playlist is null for a job of loose tracks.
    /// </summary>
    public class QueueJob
    {
        private QueuePlayList playlist = null;
        private List<QueueTrack> tracks = null;

        public QueueJob(QueuePlayList playlist, List<QueueTrack> tracks)
        {
            this.playlist = playlist;
            this.tracks = tracks;
        }

        public QueuePlayList Playlist { get { return playlist; } }

        public List<QueueTrack> Tracks { get { return tracks; } }
    }
}
