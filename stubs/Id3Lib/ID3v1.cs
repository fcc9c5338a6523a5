// Stand-in for Id3Lib's ID3v1: reads the 128-byte ID3v1 tag at the end of a stream, handing on to TagLibSharp.
using System;
using System.IO;
using TagLib;

namespace Id3Lib
{
    public class ID3v1
    {
        public string Artist { get; private set; }
        public string Song { get; private set; }
        public string Album { get; private set; }

        /// <summary>Reads the tag in the stream's last 128 bytes; throws when there is none.</summary>
        public void Deserialize(Stream stream)
        {
            byte[] data = new byte[Math.Min(128, stream.Length)];
            stream.Seek(-data.Length, SeekOrigin.End);
            for (int n = 0, r; n < data.Length; n += r)
            {
                if ((r = stream.Read(data, n, data.Length - n)) <= 0) throw new EndOfStreamException();
            }
            // TagLib throws CorruptFileException when the data is short or does not begin with "TAG".
            var tag = new TagLib.Id3v1.Tag(new ByteVector(data));
            Song = tag.Title;
            Artist = tag.FirstPerformer;
            Album = tag.Album;
        }
    }
}
