/*
 * Walks a firmware image in 512-byte pages for a device update, exposing the current page number,
 * that page's bytes and a one-byte checksum. The constructor picks a starting byte address from
 * the device type and the bootloader mapping flag, derives the starting page from it, and picks a
 * last page. MoveNext then advances the address and the page together. Page bytes come from an
 * A43ImageParser built from the file path and are read at the current address each time
 * CurrentPage is used. Unlike the usual enumerator convention, Current already holds the starting
 * page right after construction.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class A43Enumerator : IEnumerator<byte>
    {
        private readonly A43ImageParser _a43ImageParser;
        /// <summary>
        /// Inclusive upper page number; MoveNext returns false once Current passes it.
        /// </summary>
        private readonly byte _lastPage;
        private readonly byte _startingPage;
        /// <summary>
        /// Byte offset into the image, kept in step with Current by MoveNext at 512 bytes per page.
        /// </summary>
        private uint _currentAddress;

        /// <summary>
        /// Seeds the sum with the page number, then adds each byte of the page, wrapping modulo 256
        /// through the byte cast. Example: page 45 with bytes 200 and 100 gives 45+200+100 = 345,
        /// which wraps to 89.
        /// </summary>
        public byte CalculatedChecksum => CurrentPage.Aggregate(Current, (x, data) => (byte)(x + data));

        /// <summary>
        /// Asks the parser again on every access instead of caching, so it follows the current
        /// address.
        /// </summary>
        public byte[] CurrentPage => _a43ImageParser.GetPage(_currentAddress);

        public byte Current { get; private set; }

        /// <summary>
        /// A ratio from 0 to 1, not scaled to 100, and measured from page zero rather than the
        /// starting page: page 44 of 126 already gives about 0.35.
        /// </summary>
        public double UpdatePercentage => (double)Current / _lastPage;

        object IEnumerator.Current => Current;

        public A43Enumerator(string path, DeviceType deviceType, bool bootloaderHasNonConsoleMemoryMapping)
        {
            _a43ImageParser = A43ImageParser.Factory(path);
            _currentAddress = GetStartingAddress(deviceType, bootloaderHasNonConsoleMemoryMapping);
            // Shifting right by 9 divides by the 512-byte page size: 22528 gives page 44, 18432
            // page 36, 20992 page 41 and 16896 page 33.
            _startingPage = (byte)(_currentAddress >> 9);
            Current = _startingPage;
            _lastPage = GetLastPage(deviceType);
        }

        /// <summary>
        /// CoreGraphics ends at page 126. The listed types get 0, so their first MoveNext already
        /// returns false. Any other type, IR_SMG included, runs up to 255.
        /// </summary>
        private static byte GetLastPage(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.CoreGraphics:
                    return 126;

                case DeviceType.A2:
                case DeviceType.CzEmulator:
                case DeviceType.Hex:
                case DeviceType.Hex2:
                case DeviceType.Hex3:
                case DeviceType.IceDefault:
                case DeviceType.NES30_Legacy:
                case DeviceType.NESU2D:
                case DeviceType.NESU2M:
                case DeviceType.NESU3:
                case DeviceType.Nunchuck:
                case DeviceType.NunchuckPlug:
                case DeviceType.NunchuckPlugActive:
                case DeviceType.NunchuckPlugLedBlueTest:
                case DeviceType.ParadiseWindow4:
                case DeviceType.Prototype1:
                case DeviceType.Prototype2:
                case DeviceType.Prototype3:
                case DeviceType.ShipWindow:
                case DeviceType.SmartPlug:
                case DeviceType.Unadopted:
                case DeviceType.Unadopted2:
                case DeviceType.Vector4:
                case DeviceType.VectorHaptics:
                case DeviceType.Vest:
                case DeviceType.Vibe:
                case DeviceType.Vector1:
                case DeviceType.Vector2:
                case DeviceType.Zapper_2p:
                case DeviceType.Zapper_1p:
                case DeviceType.ZapperFront_3p:
                case DeviceType.ZapperBack_4p:
                case DeviceType.PremeditatedEmulator:
                    return 0;

                default:
                    return byte.MaxValue;
            }
        }

        /// <summary>
        /// The flag moves the start 4096 bytes (8 pages) lower for CoreGraphics and IR_SMG.
        /// Unlisted types fall back to 20992, the same as IR_SMG without the flag.
        /// </summary>
        private static uint GetStartingAddress(DeviceType deviceType, bool bootloaderHasNonConsoleMemoryMapping)
        {
            switch (deviceType)
            {
                case DeviceType.CoreGraphics:
                    return bootloaderHasNonConsoleMemoryMapping ? 18432U : 22528U;

                case DeviceType.IR_SMG:
                    return bootloaderHasNonConsoleMemoryMapping ? 16896U : 20992U;

                case DeviceType.A2:
                case DeviceType.CzEmulator:
                case DeviceType.Hex:
                case DeviceType.Hex2:
                case DeviceType.Hex3:
                case DeviceType.IceDefault:
                case DeviceType.NES30_Legacy:
                case DeviceType.NESU2D:
                case DeviceType.NESU2M:
                case DeviceType.NESU3:
                case DeviceType.Nunchuck:
                case DeviceType.NunchuckPlug:
                case DeviceType.NunchuckPlugActive:
                case DeviceType.NunchuckPlugLedBlueTest:
                case DeviceType.ParadiseWindow4:
                case DeviceType.Prototype1:
                case DeviceType.Prototype2:
                case DeviceType.Prototype3:
                case DeviceType.ShipWindow:
                case DeviceType.SmartPlug:
                case DeviceType.Unadopted:
                case DeviceType.Unadopted2:
                case DeviceType.Vector4:
                case DeviceType.VectorHaptics:
                case DeviceType.Vest:
                case DeviceType.Vibe:
                case DeviceType.Vector1:
                case DeviceType.Vector2:
                case DeviceType.Zapper_2p:
                case DeviceType.Zapper_1p:
                case DeviceType.ZapperFront_3p:
                case DeviceType.ZapperBack_4p:
                case DeviceType.PremeditatedEmulator:
                    return 0;

                default:
                    return 20992;
            }
        }

        /// <summary>
        /// Advances before testing, so the first call moves off the starting page to the next one.
        /// </summary>
        public bool MoveNext()
        {
            _currentAddress += 512U;
            ++Current;
            // Current is a byte, so incrementing past 255 wraps it to 0, and this test ends
            // enumeration at that wrap. It is how a last page of 255 stops. Example: start 41 and
            // last 255 give true for pages 42 through 255, then false.
            if (Current <= 0)
                return false;
            return Current <= _lastPage;
        }

        public void Reset()
        {
            Current = _startingPage;
        }

        public void Dispose()
        {
        }
    }
}
