/*
 * A job queue that counts the tracks of every job added and raises JobAdded after each Add. It
 * also exposes playlist and track history dictionaries, which callers fill and read; this class
 * never writes them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using iPodRip.model.ripper;

namespace iPodRip.controller.ripper
{
    public class Queue : Queue<QueueJob>
    {
        event EventHandler jobAdded;

        public event EventHandler JobAdded {
            add { jobAdded += value; }
            remove { jobAdded -= value; }
        }

        private Dictionary<String, QueuePlayList> playlistHistory = new Dictionary<string, QueuePlayList>();
        private Dictionary<String, QueueTrack> trackHistory = new Dictionary<String, QueueTrack>();
        private int trackCount = 0;

        public void Add(QueueJob queueJob)
        {
            lock (this)
            {
                base.Enqueue(queueJob);
                // A job with null Tracks is still queued but adds nothing; jobs of 3 tracks, then
                // null, leave TrackCount at 3.
                if (null != queueJob.Tracks)
                    trackCount += queueJob.Tracks.Count;
            }

            // Raised after the lock is released, so handlers can use the queue without waiting on
            // it; event args are passed as null.
            if (null != jobAdded)
                jobAdded(this, null);
        }

        public Dictionary<String, QueuePlayList> PlaylistHistory { get { return playlistHistory; } }

        public int TrackCount { get { return trackCount; } }

        public Dictionary<String, QueueTrack> TrackHistory { get { return trackHistory; } }
    }
}
