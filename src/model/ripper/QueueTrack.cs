/*
 * Pairs a parsed iPod Track with an optional iTunesOperationStatus; the track is fixed at
 * construction, while the status can be attached or replaced later.
 */
using iPodRip.controller.itunes;
using SharePodLib.Parsers.iTunesDB;

namespace iPodRip.model.ripper
{
    public class QueueTrack
    {
        private Track track = null;
        private iTunesOperationStatus status = null;
        /// <summary>
        /// With this constructor Status stays null until it is set.
        /// </summary>
        public QueueTrack(Track track)
        {
            this.track = track;
        }

        public QueueTrack(Track track, iTunesOperationStatus status)
        {
            this.track = track;
            this.status = status;
        }

        public Track Track
        {
            get { return track; }
        }

        public iTunesOperationStatus Status
        {
            get { return status; }
            set { status = value; }
        }
    }
}
