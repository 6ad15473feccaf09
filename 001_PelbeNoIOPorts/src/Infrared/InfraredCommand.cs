/*
 * Base class for outgoing infrared serial commands. ToByteArray builds a 7-byte frame: the start
 * byte 0x7E, the packet type byte, exactly four data bytes from the subclass's GetData, and an
 * 8-bit additive checksum over the six bytes before it. Commands expect no response and accept any
 * message as valid. Send uses the communicator given to the constructor if there is one, otherwise
 * the static one that all commands share.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelbeNo.IO.Ports.Infrared.Enums;

namespace PelbeNo.IO.Ports.Infrared
{
    public abstract class InfraredCommand : ISerialCommand
    {
        /// <summary>
        /// Every payload must be exactly this long, which keeps frames at the 7 bytes the message
        /// factory expects.
        /// </summary>
        private const int RequiredDataLength = 4;
        private const byte StartSymbol = 0x7E;
        protected ISerialPortCommunicator CurrentSerialPortCommunicator;

        protected InfraredCommand(InfraredPacketType infraredPacketType)
        {
            InfraredPacketType = infraredPacketType;
        }

        protected InfraredCommand(InfraredPacketType infraredPacketType, ISerialPortCommunicator serialPortCommunicator) : this(infraredPacketType)
        {
            CurrentSerialPortCommunicator = serialPortCommunicator;
        }

        /// <summary>
        /// Shared by all commands built without a communicator, so it must be set before such a
        /// command's Send is called.
        /// </summary>
        public static ISerialPortCommunicator SerialPortCommunicator { get; set; }

        #region ISerialCommand Members
        public string DestinationAddress => null;
        public InfraredPacketType InfraredPacketType { get; private set; }
        public bool IsResponseRequired => false;
        public int MaximumWaitForResponseMessageMilliseconds => 0;
        /// <summary>
        /// Never assigned, so it is always 0.
        /// </summary>
        public byte FrameId { get; }

        public byte[] ToByteArray()
        {
            // Example with a type byte of 0x02 and data 01 02 03 04: the sum
            // 0x7E+0x02+0x01+0x02+0x03+0x04 = 0x8A, giving the frame 7E 02 01 02 03 04 8A.
            var packetWithoutChecksum = new List<byte> { StartSymbol, (byte)InfraredPacketType };
            packetWithoutChecksum.AddRange(GetDataIfValid());
            packetWithoutChecksum.Add(InfraredUtility.GetCalculatedChecksum(packetWithoutChecksum));
            return packetWithoutChecksum.ToArray();
        }

        public bool IsValidResponse(ISerialMessage message)
        {
            return true;
        }

        public SendCommandCompletedArgs Send()
        {
            // Both communicators are cast to IFentetroCommunicator, so one that does not implement
            // it throws InvalidCastException; a null static communicator with no instance one
            // throws NullReferenceException.
            return CurrentSerialPortCommunicator == null ? ((IFentetroCommunicator)SerialPortCommunicator).SendCommand(this) : ((IFentetroCommunicator)CurrentSerialPortCommunicator).SendCommand(this);
        }
        #endregion

        /// <summary>
        /// A payload of the wrong length throws InvalidDataException, so no malformed frame is ever
        /// built.
        /// </summary>
        private IEnumerable<byte> GetDataIfValid()
        {
            var data = GetData();
            if (data.Length == RequiredDataLength)
            {
                return data;
            }
            throw new InvalidDataException(nameof(InfraredCommand) + ".ToByteArray");
        }

        protected abstract byte[] GetData();
    }
}
