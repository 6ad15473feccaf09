/*
 * Formats a Nuvoton page write as one text line: the page number, then the 256 page bytes as
 * space-separated two-digit hex.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastWriteNuvoton : DeviceCommand
    {
        public const int PageWriteSize = 256;

        #region Constructors

        public ServerHeroBlastWriteNuvoton(ISerialPortCommunicator communicator, int page, List<byte> pageBytes)
            : base(UsbDeviceCommandType.ServerHeroBlastWriteNuvoton, communicator)
        {
            _page = page;
            // The caller's list is stored, not copied, so the padding below is appended to the
            // very list the caller passed in.
            _pageBytes = pageBytes;

            if (_pageBytes.Count() > PageWriteSize) throw new System.ArgumentException("pageBytes too large");
            // Short pages are padded with 0xFF to 256 bytes, so 250 bytes get six 0xFF appended.
            // More than 256 throws before anything is appended.
            _pageBytes.AddRange(Enumerable.Repeat((byte)0xFF, PageWriteSize - _pageBytes.Count));
        }
        #endregion

        private string BytesString
        {
            get { return string.Join(" ", _pageBytes.Select(x => x.ToString("X2"))); }
        }

        protected override string Command => "MEMORY NUVOTON_WRITE {0} {1}\r".FormatWith(_page, BytesString);

        #region Fields

        private readonly int _page;

        private readonly List<byte> _pageBytes;

        #endregion
    }
}
