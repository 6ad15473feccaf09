/*
 * Writes one page to an address as a single text line. The address is sent as eight upper-case hex
 * digits, followed by each byte as two hex digits separated by spaces. For example, address 0x100
 * with bytes 1 and 171 gives "WRITE 00000100 01 AB\r".
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastApplicationWrite : DeviceCommand
    {
        #region Constructors

        public ServerHeroBlastApplicationWrite(ISerialPortCommunicator communicator, uint address,
            IEnumerable<byte> pageBytes)
            : base(UsbDeviceCommandType.ServerHeroBlastComWrite, communicator)
        {
            Address = address;
            PageBytes = pageBytes;
        }

        #endregion

        #region Members

        public uint Address { get; private set; }

        /// <summary>
        /// Kept as the caller's sequence and enumerated on every read of Command. Unlike the
        /// fixed-size page writers, it has no size limit and no padding.
        /// </summary>
        public IEnumerable<byte> PageBytes { get; private set; }

        private string PageBytesString
        {
            get { return string.Join(" ", PageBytes.Select(x => x.ToString("X2"))); }
        }

        protected override string Command
        {
            get { return $"WRITE {Address:X8} {PageBytesString}\r"; }
        }

        #endregion
    }
}
