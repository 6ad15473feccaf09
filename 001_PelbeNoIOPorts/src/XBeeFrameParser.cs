/*
 * Reassembles XBee API frames from a byte stream that may arrive in arbitrary pieces. Read appends
 * to a buffer kept between calls, and ProcessBuffer extracts every complete frame. It
 * resynchronises on the 0x7E start byte after garbage or a bad checksum, and it leaves a partial
 * frame in the buffer for the next Read. Each valid frame is turned into a typed frame and raised
 * through XBeeFrameReceived on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports
{
    public class XBeeFrameParser : IXBeeFrameParser
    {
        private const int MaxLength = 115;

        private readonly List<byte> _buffer = new List<byte>();

        public event EventHandler<RxXBeeFrameEventArgs> XBeeFrameReceived;

        public void Read(IEnumerable<byte> data)
        {
            _buffer.AddRange(data);
            ProcessBuffer();
        }

        private void ProcessBuffer()
        {
            while (_buffer.Count > 0)
            {
                int startIndex = _buffer.IndexOf(0x7E);

                if (startIndex == -1)
                {
                    _buffer.Clear();
                    break;
                }

                if (startIndex > 0)
                {
                    _buffer.RemoveRange(0, startIndex);
                }

                if (_buffer.Count < 3)
                    break;

                // Big-endian length of the data alone. The frame adds the start byte, two length
                // bytes and a trailing checksum, so a length of 5 gives a packetSize of 9.
                int packetLength = (_buffer[1] << 8) + _buffer[2];
                int packetSize = 1 + 2 + packetLength + 1;

                if (packetLength > MaxLength)
                {
                    Diagnostics.ChecksumFailure++;
                    // Drops only this start byte, so the search resumes at the next 0x7E.
                    _buffer.RemoveAt(0);
                    continue;
                }

                if (_buffer.Count < packetSize)
                    break;

                byte[] packet = _buffer.GetRange(0, packetSize).ToArray();
                XBeeFrame parsedFrame = new XBeeFrame();
                parsedFrame.AddLengthByte(packet[1]);
                parsedFrame.AddLengthByte(packet[2]);

                for (int i = 3; i < 3 + packetLength; i++)
                {
                    parsedFrame.AddDataByte(packet[i]);
                }
                
                byte checksumByte = packet[packetSize - 1];
                byte calculatedChecksum = parsedFrame.GetChecksum();

                if (calculatedChecksum == checksumByte)
                {
                    _buffer.RemoveRange(0, packetSize);
                    OnXBeeFrameReceived(parsedFrame);
                }
                else
                {
                    Diagnostics.ChecksumFailure++;
                    // Only the start byte is dropped, so a real frame that begins inside the
                    // rejected bytes can still be found.
                    _buffer.RemoveAt(0);
                }
            }
        }

        private void OnXBeeFrameReceived(XBeeFrame parsedFrame)
        {
            // Exceptions thrown while building the frame or by subscribers are discarded here, so
            // the parsing loop carries on.
            try
            {
                RxXBeeFrameEventArgs args = new RxXBeeFrameEventArgs(parsedFrame);

                if (args.BaseRxXBeeFrame == null) return;

                XBeeFrameReceived?.Invoke(this, args);
            }
            catch (Exception)
            {
            }
        }
    }
}
