/*
 * Adds tracks to one late-bound iTunes user playlist by calling its AddTrack member by name
 * through ReflectionController.InvokeMethod.
 */
namespace iPodRip.controller.itunes
{
    /// <summary>
    /// Wraps one iTunes user playlist object.
    /// </summary>
    public class iTunesUserPlaylist : ReflectionController
    {
        object playlist = null;

        public iTunesUserPlaylist(object playlist) {
            this.playlist = playlist;
        }

        public void AddTrack(iTunesTrack track) {
            // Passes the unwrapped automation track object, because the playlist's own AddTrack
            // expects a library track rather than an iTunesTrack wrapper.
            InvokeMethod(playlist, "AddTrack", track.Track);
        }
    }
}
