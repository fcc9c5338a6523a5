using System;
using System.Threading;
using Microsoft.VisualBasic;
using iPodRip.controller.logging;

namespace iPodRip.controller.itunes
{
    /// <summary>
    /// Drives iTunes through its automation object "iTunes.Application", late-bound by member
    /// name. Connect must succeed before any other call.
    /// </summary>
    public class iTunesApplication : ReflectionController
    {
        // How long Connect waits for the automation object: long enough for iTunes to start.
        private const int CONNECT_TIMEOUT = 20000;
        private const string PLAYLIST_NAME = "iPodRip";

        object itunes = null;
        bool connectTimedOut = false;
        iTunesUserPlaylist playlist = null;

        public bool ConnectTimedOut {
            get { return connectTimedOut; }
        }

        /// <summary>
        /// Creating the object starts iTunes and may hang, so it runs on a thread of its own that
        /// is abandoned after CONNECT_TIMEOUT. Returns false on any failure.
        /// </summary>
        public bool Connect() {
            object created = null;
            connectTimedOut = false;
            Thread thread = new Thread(delegate() {
                try
                {
                    created = Interaction.CreateObject("iTunes.Application");
                }
                catch (Exception e)
                {
                    Logger.Log("Connect failed.", e);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(CONNECT_TIMEOUT))
            {
                connectTimedOut = true;
                return false;
            }
            itunes = created;
            return null != itunes;
        }

        public void Disconnect() {
            itunes = null;
            playlist = null;
        }

        public iTunesUserPlaylist CreatePlaylist(string name) {
            return new iTunesUserPlaylist(InvokeMethod(itunes, "CreatePlaylist", name));
        }

        /// <summary>
        /// Adds the file to the library; with wait, returns only once iTunes has finished.
        /// </summary>
        public iTunesOperationStatus AddFile(string filename, bool wait) {
            object library = GetProperty(itunes, "LibraryPlaylist");
            iTunesOperationStatus status = new iTunesOperationStatus(InvokeMethod(library, "AddFile", filename));
            while (wait && status.InProgress)
            {
                Thread.Sleep(100);
            }
            return status;
        }

        /// <summary>
        /// Puts a library track into the "iPodRip" playlist, made on the first call of a connection.
        /// </summary>
        public void AddTrack(object track) {
            if (null == playlist)
            {
                playlist = CreatePlaylist(PLAYLIST_NAME);
            }
            playlist.AddTrack(new iTunesTrack(track));
        }
    }
}
