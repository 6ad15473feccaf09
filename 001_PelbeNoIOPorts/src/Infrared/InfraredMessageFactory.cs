/*
 * Turns a byte stream from the serial port into infrared messages. ProcessData appends new bytes
 * to a buffer kept between calls and consumes it in 7-byte frames, the same layout InfraredCommand
 * writes. A frame whose last byte equals the additive checksum of its first six becomes a
 * ClientAnnounce or ClientReceivedInfrared, which is also published on the event hub taken from
 * the container. Frames of other types or with a bad checksum yield nothing. Fewer than seven
 * remaining bytes wait for the next call.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Infrared.Enums;
using PelbeNo.IO.Ports.Infrared.Messages;

namespace PelbeNo.IO.Ports.Infrared
{
    public class InfraredMessageFactory : ISerialMessageFactory
    {
        private const int PacketSize = 7;

        private const int StartSymbolStartingIndex = 0;
        private const int StartSymbolLength = 1;

        private const int PacketTypeStartingIndex = 1;
        private const int PacketTypeLength = 1;

        private const int DataStartingIndex = 2;
        private const int DataLength = 4;

        private const int ChecksumStartingIndex = 6;

        /// <summary>
        /// Keeps a partial frame between calls, so a frame split across two serial reads is still
        /// parsed.
        /// </summary>
        private readonly List<byte> _dataToProcess = new List<byte>();

        public InfraredMessageFactory()
        {
            EventHub = Container.GetObject<IEventHub>();
        }

        public IEventHub EventHub { get; private set; }

        public IEnumerable<ISerialMessage> ProcessData(IEnumerable<byte> newData)
        {
            var processedMessages = new List<ISerialMessage>();
            _dataToProcess.AddRange(newData);
            // Frames are cut at fixed 7-byte steps from the buffer start and the start byte is not
            // examined; e.g. 10 buffered bytes give one parsed frame and 3 bytes left over.
            while (_dataToProcess.Count >= PacketSize)
            {
                var message = ParseMessage();
                if (message != null)
                {
                    processedMessages.Add(message);
                }
                // The 7 bytes are removed whether or not they produced a message.
                RemoveProcessed();
            }
            return processedMessages;
        }

        /// <summary>
        /// Drops any buffered partial frame, so the next bytes are read as the start of a new
        /// frame.
        /// </summary>
        public void ClearBuffer()
        {
            _dataToProcess.Clear();
        }

        private ISerialMessage ParseMessage()
        {
            return IsCurrentChecksumEqualToCalculatedChecksum() ? CreateMessage() : null;
        }

        private bool IsCurrentChecksumEqualToCalculatedChecksum()
        {
            // The checksum covers the start byte, the type and the four data bytes, i.e. indexes 0
            // to 5.
            return GetCurrentChecksum().Equals(InfraredUtility.GetCalculatedChecksum(_dataToProcess.Take(ChecksumStartingIndex)));
        }

        private byte GetCurrentChecksum()
        {
            return _dataToProcess[ChecksumStartingIndex];
        }

        private ISerialMessage CreateMessage()
        {
            var infraredPacketType = (InfraredPacketType)_dataToProcess[PacketTypeStartingIndex];
            var data = _dataToProcess.Skip(DataStartingIndex).Take(DataLength).ToArray();
            ISerialMessage serialMessage = null;
            // Packet types other than Announce and ReceivedInfrared give null, and ProcessData
            // drops them.
            switch (infraredPacketType)
            {
                case InfraredPacketType.Announce:
                    serialMessage = new ClientAnnounce(data);
                    EventHub.Publish(serialMessage as ClientAnnounce);
                    break;
                case InfraredPacketType.ReceivedInfrared:
                    serialMessage = new ClientReceivedInfrared(data);
                    EventHub.Publish(serialMessage as ClientReceivedInfrared);
                    break;
            }
            return serialMessage;
        }

        private void RemoveProcessed()
        {
            _dataToProcess.RemoveRange(0, PacketSize);
        }
    }
}
