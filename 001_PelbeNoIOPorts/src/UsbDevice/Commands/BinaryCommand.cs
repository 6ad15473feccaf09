using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Base for framed binary packets: start byte, optional flags byte, payload length, command
    /// type, payload, CRC padding, then the CRC filled in place.
    /// </summary>
    public abstract class BinaryCommand : DeviceCommand
    {
        protected abstract byte[] GetPacketData();

        #region Members

        protected BinaryCommand(BinaryCommandType commandType, ISerialPortCommunicator communicator, CrcType crcType = CrcType.Crc16, bool shouldSendFlags = true)
            : base(UsbDeviceCommandType.BinaryCommand, communicator)
        {
            BinaryCommandType = commandType;
            ShouldSendFlags = shouldSendFlags;

            _crcInfo = crcType == CrcType.Crc16 ? CrcInfo.Crc16Bit : CrcInfo.Crc32Bit;
        }

        /// <summary>
        /// Binary commands send no text, so Command is null and GetData builds the bytes.
        /// </summary>
        protected override string Command => null;

        public BinaryCommandType BinaryCommandType { get; private set; }

        protected override byte[] GetData()
        {
            var binaryData = new List<byte>();

            //Get packet data
            var packetData = GetPacketData();

            binaryData.Add(_crcInfo.StartByte);

            if (ShouldSendFlags)
            {
                // Only here is a packet number taken, so commands built without flags never
                // advance the shared counter.
                binaryData.Add(GetFlags());
            }

            // The length is cast to ushort, so a payload over 65535 bytes would wrap and give the
            // wrong length.
            binaryData.AddRange(((ushort)packetData.Length).GetBytes());
            binaryData.AddRange(((ushort)BinaryCommandType).GetBytes());
            binaryData.AddRange(packetData);
            // Zero bytes reserve room at the end for the CRC, which FillCrcAction then writes into
            // the finished array.
            binaryData.AddRange(new byte[_crcInfo.PaddingLength]);

            var output = binaryData.ToArray();

            //Fill CRC based on the binary command data
            _crcInfo.FillCrcAction(output);

            return output;
        }

        /// <summary>
        /// Gets the next packet number.
        /// </summary>
        public static byte NextPacketNumber => _packetNumber++;

        /// <summary>
        /// If this is false, the Flags packet will not be sent in the data packet.  Normally requests should specify a packet number but some devices do not need these for state reasons (e.g. stateless requests for power level)
        /// </summary>
        protected bool ShouldSendFlags { get; set; }

        #endregion

        #region Methods

        private byte GetFlags()
        {
            // A subclass returning null gets the default flags.
            var data = GetFlagsData() ?? BinaryCommandFlags.Default;

            if (data.UseGlobalPacketNumber)
                data.PacketNumber = NextPacketNumber;

            return data.AsByte();
        }

        virtual protected BinaryCommandFlags GetFlagsData()
        {
            return null;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Shared by every binary command, so packet numbers rise across all instances, not per
        /// command.
        /// </summary>
        private static byte _packetNumber = 1;

        private CrcInfo _crcInfo;

        #endregion

    }
}
