/*
 * Read-only event data carrying one QueueTrack with overall progress; for example, 4 of 10 tracks
 * done gives TrackCount 10 and TrackCompleteCount 4.
 */
using System;

namespace iPodRip.model.ripper
{
    public class QueueTrackEventArgs : EventArgs
    {
        private QueueTrack track = null;
        private int trackCount = 0;
        private int trackCompleteCount = 0;

        public QueueTrackEventArgs(QueueTrack track, int trackCount, int trackCompleteCount) {
            this.track = track;
            this.trackCount = trackCount;
            this.trackCompleteCount = trackCompleteCount;
        }

        public QueueTrack Track { get { return track; } }
        public int TrackCount { get { return trackCount; } }
        public int TrackCompleteCount { get { return trackCompleteCount; } }
    }
}
