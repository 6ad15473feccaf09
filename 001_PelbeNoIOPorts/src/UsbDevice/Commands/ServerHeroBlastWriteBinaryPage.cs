/*
 * Builds the binary payload for writing one audio or graphic page: the page number's bytes
 * followed by exactly 256 data bytes. BinaryCommand then frames this with CRC32 and no flags byte.
 * The page type only selects WriteAudioData or WriteGraphicData.
 */
using System.Collections.Generic;
using System.Linq;

using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastWriteBinaryPage : BinaryCommand
    {
        public const int PageWriteSize = 256;

        #region Constructors

        public ServerHeroBlastWriteBinaryPage(ISerialPortCommunicator communicator, HeroBlastPageType pageType, int page, IEnumerable<byte> pageBytes)
            : base(pageType == HeroBlastPageType.Audio ? BinaryCommandType.WriteAudioData : BinaryCommandType.WriteGraphicData, communicator, CrcType.Crc32, false)
        {
            _page = page;
            _pageBytes = pageBytes.ToList();

            // More than 256 bytes throws. Fewer are padded with zeros up to 256, so 200 bytes get
            // 56 zero bytes appended.
            if (_pageBytes.Count() > PageWriteSize) throw new System.ArgumentException("pageBytes too large");
            _pageBytes.AddRange(Enumerable.Repeat((byte)0x00, PageWriteSize - _pageBytes.Count));
        }
        #endregion

        protected override byte[] GetPacketData()
        {
            var data = new List<byte>();

            data.AddRange(_page.GetBytes());
            data.AddRange(_pageBytes);

            return data.ToArray();
        }
        #region Fields

        private readonly int _page;

        private readonly List<byte> _pageBytes;

        #endregion
    }
}
