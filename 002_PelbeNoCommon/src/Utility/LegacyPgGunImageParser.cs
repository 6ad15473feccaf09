/*
 * Loads a text hex image into one of two 0xFF-filled byte arrays. In this format an "@" line sets
 * the current address, a "q" line ends the data, and other lines hold space-separated hex bytes.
 * The constructor picks the main image (from 0x7000) or the coprocessor image (from 0xE000) by
 * FirmwareType and parses immediately, so parse errors surface as exceptions from the constructor.
 * After loading, a main image gets its reset vector copied to offset 0, and a CRC of the whole
 * selected image is stored in ImageCRC. GetSegment then serves 64-byte slices with their own CRC.
 */
using System;
using System.Globalization;
using System.IO;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
    public class LegacyPgGunImageParser
    {
        private const uint FwMainPageSize       = 64;
        private const uint FwCoProcPageSize     = 64;

        private const uint FirmwareStartAddress = 0x7000;
        public  const uint FirmwareEndAddress   = 0x1FFFF;
        private const uint EmbeddedResetVector  = 0xFFFE;
        /// <summary>
        /// Covers 0x7000 through 0x1FFFF: 0x1FFFF - 0x7000 + 1 = 0x19000 bytes.
        /// </summary>
        private const uint FirmwareImageLength  = 0x19000;      // 102400

        private const uint CpfirmwareStartAddress   = 0xE000;
        private const uint CpfirmwareEndAddress     = 0xFFFF;
        /// <summary>
        /// Covers 0xE000 through 0xFFFF: 0x2000 bytes.
        /// </summary>
        private const uint CpfirmwareImageLength    = 0x2000;   // 8192

        public ImageFirmwareType FirmwareType { get; set; }

        private readonly byte[] _firmwareImage      = new byte[FirmwareImageLength];
        private readonly byte[] _cpfirmwareImage    = new byte[CpfirmwareImageLength];

        private uint _crcFrameCheckSequence;

        public uint ImageCRC { get { return _crcFrameCheckSequence; } }

        /// <summary>
        /// Only the image matching the type is pre-filled, because Parse, the CRC and GetSegment
        /// never read the other image.
        /// </summary>
        public LegacyPgGunImageParser(string fileName, ImageFirmwareType type)
        {
            FirmwareType = type;
            if (FirmwareType == ImageFirmwareType.CoProcessor)
            {
                for (uint ii = 0; ii < _cpfirmwareImage.Length; ii++)
                    _cpfirmwareImage[ii] = 0xFF;
            }
            else
            {
                for (uint ii = 0; ii < _firmwareImage.Length; ii++)
                    _firmwareImage[ii] = 0xFF;
            }
            Parse(fileName);
        }

        private void Parse(string fileName)
        {
            var fileStream = new FileStream(fileName, FileMode.Open);
            var fileReader = new StreamReader(fileStream);
            // If the file has no "@" line before its data, bytes start at the image's own start
            // address.
            uint baseAddress;

            if (FirmwareType == ImageFirmwareType.CoProcessor)
                baseAddress = CpfirmwareStartAddress;
            else
                baseAddress = FirmwareStartAddress;

            while (!fileReader.EndOfStream)
            {
                var line = fileReader.ReadLine();

                // The first character decides the line kind, so an empty line throws
                // IndexOutOfRangeException here.
                if (line[0] == '@')
                    baseAddress = uint.Parse(line.Substring(1), NumberStyles.HexNumber);
                else if (line[0] == 'q')
                    break;
                else
                {
                    var values = line.Split(' ');
                    for (uint i = 0; i < values.Length; i++)
                    {
                        // Tokens of zero or one character, such as the empty strings left by
                        // repeated spaces, are skipped and do not advance the address.
                        if (values[i].Length > 1)
                        {
                            if (FirmwareType == ImageFirmwareType.CoProcessor)
                            {
                                // Coprocessor bytes outside 0xE000 to 0xFFFF are dropped, but the
                                // address still advances past them.
                                if ((baseAddress >= CpfirmwareStartAddress) && (baseAddress <= CpfirmwareEndAddress))
                                    _cpfirmwareImage[baseAddress - CpfirmwareStartAddress] = byte.Parse(values[i], NumberStyles.HexNumber);
                            }
                            else
                            {
                                // Main-image bytes below 0x7000 are dropped, and the address still
                                // advances.
                                if (baseAddress >= FirmwareStartAddress)
                                    _firmwareImage[baseAddress - FirmwareStartAddress] = byte.Parse(values[i], NumberStyles.HexNumber);
                            }
                            baseAddress++;
                        }
                    }
                }
            }
            fileStream.Close();
            if (FirmwareType == ImageFirmwareType.MainApplication)
            {
                // Copy the embedded reset vector (application start vector) to the start of the image.
                _firmwareImage[0] = _firmwareImage[36862];
                _firmwareImage[1] = _firmwareImage[36863];
            }

            if (FirmwareType == ImageFirmwareType.CoProcessor)
                _crcFrameCheckSequence = Crc32.CRCGet(_cpfirmwareImage);

            else
                _crcFrameCheckSequence = Crc32.CRCGet(_firmwareImage);
        }

        /// <summary>
        /// The address must lie inside the selected image's range, or this throws. Up to 64 bytes
        /// are copied from that address, stopping at the image end, and the rest of the 64 bytes is
        /// zero-filled. The segment array must hold at least 64 elements. Example: main address
        /// 0x1FFE0 is offset 0x18FE0, leaving 0x20 bytes, so 32 bytes are copied and 32 zeros
        /// follow.
        /// </summary>
        public void GetSegment(uint address, out uint frameCheckSequence, ref byte[] segment)
        {
            uint segmentIndex = 0;
            uint imageAddress;

            if (FirmwareType == ImageFirmwareType.CoProcessor)
            {
                // For an address below the start, this unsigned subtraction wraps, but the range
                // check below throws before the value is used.
                imageAddress = address - CpfirmwareStartAddress;
                if (address < CpfirmwareStartAddress || address > CpfirmwareEndAddress)
                    throw new Exception("request outside of image");

                while (imageAddress < CpfirmwareImageLength)
                {
                    segment[segmentIndex++] = _cpfirmwareImage[imageAddress++];
                    if (segmentIndex >= FwCoProcPageSize)
                        break;
                }
            }
            else
            {
                imageAddress = address - FirmwareStartAddress;
                if (address < FirmwareStartAddress || address > FirmwareEndAddress)
                    throw new Exception("request outside of image");

                while (imageAddress < FirmwareImageLength)
                {
                    segment[segmentIndex++] = _firmwareImage[imageAddress++];
                    if (segmentIndex >= FwMainPageSize)
                        break;
                }
            }
            // Both page sizes are 64, so this padding fits either image type.
            while (segmentIndex < FwMainPageSize)
                segment[segmentIndex++] = 0x00;

            frameCheckSequence = Crc32.CRCGet(segment);
        }
    }
}
