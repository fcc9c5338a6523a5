namespace iPodRip.controller.itunes
{
    /// <summary>
    /// Wraps one iTunes track object. Rating is on iTunes' 0 to 100 scale.
    /// </summary>
    public class iTunesTrack : ReflectionController
    {
        object track = null;

        public iTunesTrack(object track) {
            this.track = track;
        }

        public object Track {
            get { return track; }
        }

        public int Rating {
            set { SetProperty(track, "Rating", value); }
        }

        public int PlayedCount {
            set { SetProperty(track, "PlayedCount", value); }
        }

        public string Location {
            get { return (string) GetProperty(track, "Location"); }
        }
    }
}
