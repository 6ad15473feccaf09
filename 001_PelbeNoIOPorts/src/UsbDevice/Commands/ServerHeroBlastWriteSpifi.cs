/*
 * Formats a SPIFI page write as text: the page number, then 256 bytes as space-separated two-digit
 * hex. Short pages are padded with zeros and pages above 256 bytes are rejected.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastWriteSpifi : DeviceCommand
    {
        public const int PageWriteSize = 256;

        #region Constructors

        public ServerHeroBlastWriteSpifi(ISerialPortCommunicator communicator, int page, IEnumerable<byte> pageBytes) 
            : base(UsbDeviceCommandType.ServerHeroBlastWriteSpifi, communicator)
        {
            _page = page;
            // Copied into a new list, so the padding leaves the caller's sequence untouched.
            _pageBytes = pageBytes.ToList();

            if (_pageBytes.Count() > PageWriteSize) throw new System.ArgumentException("pageBytes too large");
            _pageBytes.AddRange(Enumerable.Repeat((byte)0x00, PageWriteSize - _pageBytes.Count));
        }

        #endregion

        #region Members

        private string BytesString
        {
            get { return string.Join(" ", _pageBytes.Select(x => x.ToString("X2"))); }
        }

        /// <summary>
        /// Pages above 9999 get a second carriage return after the line. Page 10000 ends in "\r\r",
        /// while page 9999 ends in a single return.
        /// </summary>
        protected override string Command => "MEMORY SPIFI_WRITE {0} {1}\r{2}".FormatWith(_page, BytesString, _page > 9999 ? "\r" : "");

        #endregion

        #region Fields

        private readonly int _page;

        private readonly List<byte> _pageBytes;

        #endregion
    }
}
