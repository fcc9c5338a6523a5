using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one message loop and the registration is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iPodRip.Tests
{
    /// <summary>
    /// Writes a device folder laid out as the SharePodLib stand-in reads it and points IPOD_ROOT at it.
    /// </summary>
    class TestDevice
    {
        public readonly string Root = NewFolder("device");
        private readonly StringBuilder tracks = new StringBuilder();
        private readonly StringBuilder playlists = new StringBuilder();

        public static string NewFolder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "iPodRipTests", name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Adds a track whose file carries an ID3v1 tag of the same artist, title and album unless
        /// tagged is false.
        /// </summary>
        public TestDevice Track(long id, string title, string artist, string album, bool tagged = true, int stars = 3, int plays = 2, int lengthMs = 180000)
        {
            string devicePath = "iPod_Control\\Music\\F00\\T" + id + ".mp3";
            string file = Path.Combine(Root, "iPod_Control", "Music", "F00", "T" + id + ".mp3");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            List<byte> bytes = new List<byte>(new byte[1000 + id % 7]);
            if (tagged)
            {
                bytes.AddRange(Encoding.ASCII.GetBytes("TAG" + title.PadRight(30, '\0') + artist.PadRight(30, '\0') + album.PadRight(30, '\0') + "2009" + new string('\0', 30)));
                bytes.Add(0);
            }
            File.WriteAllBytes(file, bytes.ToArray());
            tracks.AppendFormat("<Track DBId=\"{0}\" Title=\"{1}\" Artist=\"{2}\" Album=\"{3}\" AlbumArtist=\"{2}\" FilePath=\"{4}\" StarRating=\"{5}\" PlayCount=\"{6}\" LengthMs=\"{7}\" />\n",
                id, title, artist, album, devicePath, stars, plays, lengthMs);
            return this;
        }

        public TestDevice Playlist(string name, bool master, bool smart, params long[] ids)
        {
            playlists.AppendFormat("<Playlist Name=\"{0}\" IsMaster=\"{1}\" IsSmart=\"{2}\" IsPodcast=\"false\">", name, master ? "true" : "false", smart ? "true" : "false");
            foreach (long id in ids) playlists.AppendFormat("<TrackId>{0}</TrackId>", id);
            playlists.Append("</Playlist>\n");
            return this;
        }

        /// <summary>
        /// Writes the database and makes this the connected device.
        /// </summary>
        public TestDevice Plug()
        {
            string folder = Path.Combine(Root, "iPod_Control", "iTunes");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "iTunesDB.xml"), "<iTunesDB Family=\"iPod_Classic\">\n" + tracks + playlists + "</iTunesDB>\n");
            Environment.SetEnvironmentVariable("IPOD_ROOT", Root);
            return this;
        }

        public string TrackFile(long id)
        {
            return Path.Combine(Root, "iPod_Control", "Music", "F00", "T" + id + ".mp3");
        }
    }

    /// <summary>
    /// Pumps the message loop of the test thread and answers the dialogs that open meanwhile.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Every dialog that opened, by its caption, in order.
        /// </summary>
        public static readonly List<string> Seen = new List<string>();
        private static Func<Form, DialogResult> answer = null;
        private static System.Windows.Forms.Timer timer = null;

        /// <summary>
        /// From now on each modal form that opens is recorded and closed with the handler's answer.
        /// </summary>
        public static void Answer(Func<Form, DialogResult> handler)
        {
            answer = handler;
            Seen.Clear();
            if (null == timer)
            {
                timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                    {
                        if (form.Modal && form.Visible && null != answer)
                        {
                            Seen.Add(form.Text);
                            form.DialogResult = answer(form);
                        }
                    }
                };
            }
            timer.Enabled = true;
        }

        /// <summary>
        /// Pumps messages until the condition holds; fails the test after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }
    }
}
