/*
 * Steps through a text hex firmware image one 64-byte page at a time for an IrVest or CalnoNexGun.
 * Current is the page index, and CurrentPage, CalculatedCheckSum and UpdatePercentage are all
 * derived from it.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class TextHexidecimalFirmwareEnumerator : IEnumerator<byte>
    {
        private readonly TextHexidecimalFirmwareParser _textHexidecimalFirmwareParser;
        private uint _currentAddress;

        public TextHexidecimalFirmwareEnumerator(string filePath, DeviceType deviceType)
        {
            _textHexidecimalFirmwareParser = new TextHexidecimalFirmwareParser(filePath, deviceType);
            _currentAddress = _textHexidecimalFirmwareParser.StartAddress;
        }

        /// <summary>
        /// Adds every byte of the current page to the page index, wrapping at 256 through the byte
        /// cast.
        /// </summary>
        public byte CalculatedCheckSum => CurrentPage.Aggregate(Current, (x, data) => (byte)(x + data));

        public byte[] CurrentPage => _textHexidecimalFirmwareParser.GetSegment(_currentAddress);

        /// <summary>
        /// The page index divided by the last index; for example, page 64 of IrVest's 128 pages
        /// gives 64/127, about 0.504.
        /// </summary>
        public double UpdatePercentage => Current / (double)(_textHexidecimalFirmwareParser.TotalNumberOfPages - 1);

        public byte Current { get; private set; }
        object System.Collections.IEnumerator.Current => Current;

        public void Dispose()
        {
        }

        /// <summary>
        /// Advances the index and address together by one page. Before the first call, the index is
        /// 0 at StartAddress. Example: IrVest has 128 pages, so the 127th call gives index 127 and
        /// true, and the 128th call gives 128 and false.
        /// </summary>
        public bool MoveNext()
        {
            Current = (byte)(Current + 1);
            _currentAddress = _currentAddress + 64;

            return Current < _textHexidecimalFirmwareParser.TotalNumberOfPages;
        }

        public void Reset()
        {
            Current = 0;
            _currentAddress = _textHexidecimalFirmwareParser.StartAddress;
        }
    }
}
