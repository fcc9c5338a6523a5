/*
 * Wraps an untyped status object and reads its InProgress flag and first track through the
 * GetProperty lookup inherited from ReflectionController, giving callers typed access.
 */
using System;

namespace iPodRip.controller.itunes
{
    public class iTunesOperationStatus : ReflectionController
    {
        object status = null;

        public iTunesOperationStatus(object status) {
            this.status = status;
        }

        public bool InProgress {
            get {
                return (bool) GetProperty(status, "InProgress");
            }
        }

        public iTunesTrack Track {
            get {
                try
                {
                    object track = GetProperty(status, "Tracks", 1);
                    return new iTunesTrack(track);
                }
                catch (Exception)
                {
                    // Any exception while reading or wrapping the track gives null rather than
                    // propagating, so callers must null-check Track.
                    return null;
                }
            }
        }
    }
}
