/*
 * Pairs a parsed iTunesDB Playlist with an optional iTunesUserPlaylist. The one-argument
 * constructor leaves the user playlist null, and it can be set later, while the Playlist stays
 * fixed.
 */
using SharePodLib.Parsers.iTunesDB;
using iPodRip.controller.itunes;

namespace iPodRip.model.ripper
{
    public class QueuePlayList
    {
        Playlist playList = null;
        iTunesUserPlaylist userPlayList = null;

        public QueuePlayList(Playlist playList)
        {
            this.playList = playList;
        }

        public QueuePlayList(Playlist playList, iTunesUserPlaylist userPlayList) {
            this.playList = playList;
            this.userPlayList = userPlayList;
        }

        public Playlist PlayList { get { return playList; } }

        public iTunesUserPlaylist UserPlayList { get { return userPlayList; } set { userPlayList = value; } }
    }
}
