/*
 * Parses a raw card-reader input report into up to three track strings. Only a report of exactly
 * 338 bytes is parsed; for any other length, or null, the tracks stay null and IsValid is false.
 */
using System.Linq;
using System.Text;

namespace PelbeNo.IO.Ports.UsbDevice.Hid.Messages
{
    public class CardSwipeMessage : IUsbHidMessage
    {
        private const int TrackDataStart = 8;
        private const int MagtekCardReadLength = 338;

        public CardSwipeMessage(byte[] rawMessage)
        {
            RawMessage = rawMessage;

            if (!IsValid) return;

            // Bytes 4, 5 and 6 hold the track lengths, and the tracks lie end to end from offset
            // 8; for example, lengths 10 and 20 put track 2 at bytes 18 to 37 and start track 3 at
            // byte 38.
            var t1 = RawMessage[4]; // length of track 1
            Track1 =
                Encoding.ASCII.GetString(
                    RawMessage.Skip(TrackDataStart)
                        .Take(t1).ToArray());
            Track1 = RemoveStartEndCharacter(Track1);

            var t2 = RawMessage[5]; // length of track 2
            Track2 =
                Encoding.ASCII.GetString(
                    RawMessage.Skip(TrackDataStart + t1)
                        .Take(t2).ToArray());
            Track2 = RemoveStartEndCharacter(Track2);

            var t3 = RawMessage[6]; // length of track 3
            Track3 =
                Encoding.ASCII.GetString(
                    RawMessage.Skip(TrackDataStart + t1 + t2)
                        .Take(t3).ToArray());
            Track3 = RemoveStartEndCharacter(Track3);
        }

        public bool IsValid
        {
            get { return RawMessage != null && RawMessage.Length == MagtekCardReadLength; }
        }

        public byte[] RawMessage { get; private set; }

        public string Track1 { get; private set; }

        public string Track2 { get; private set; }

        public string Track3 { get; private set; }

        /// <summary>
        /// Drops the first and last character of a track, so "%ABC?" gives "ABC"; a track of length
        /// 2 or less becomes empty.
        /// </summary>
        private static string RemoveStartEndCharacter(string track)
        {
            if (track.Length > 2)
                track = track.Substring(1, track.Length - 2);
            else
                track = string.Empty;

            return track;
        }
    }
}
