/*
 * Loads a text firmware file into a fixed image covering segments 64 to 126 and serves
 * CRC-processed slices of it. The constructor fills the image with 0xFF. Parse then reads address
 * lines starting with @ and hex byte lines until a line starting with q, writing each byte at its
 * address minus 0x8000, and runs Crc32.GenerateAndFillCrc over the image. GetPartOfSegmentByNumber
 * picks one of five fixed sections of a 512-byte segment, and GetPartOfSegment copies that section
 * out.
 */
using System.Globalization;
using System.IO;
using System.Linq;

namespace PelbeNo.Common.Utility
{
	public class TargetImageParser
    {
        /// <summary>
        /// Segment numbers are addresses divided by SegmentSize: 64 * 512 is 0x8000, the start of
        /// the image, and 64 to 126 inclusive is 63 segments.
        /// </summary>
        public const int FirstSegment = 64;
        public const int LastSegment = 126;
        public const int TotalSegments = 63;

        private const int SegmentSize = 512;
        private const int FirmwareLowerStartAddress = 0x8000;
        /// <summary>
        /// 0x8000 + 512 * 63 - 1 = 0xFDFF, which makes the image 32256 bytes long.
        /// </summary>
        private const int FirmwareLowerEndAddress = FirmwareLowerStartAddress + SegmentSize * TotalSegments - 1;
        private const int FirmwareImageLength = FirmwareLowerEndAddress + 1 - FirmwareLowerStartAddress;

        private readonly byte[] _firmwareImage;
        private readonly int[] _segmentStartingAddress;
        private readonly int[] _segmentLength;

        public TargetImageParser(string fileName)
        {
            this._firmwareImage = new byte[FirmwareImageLength];
            for (int i = 0; i < this._firmwareImage.Length; ++i)
            {
                this._firmwareImage[i] = 0xFF;
            }

            // The five sections tile a segment: they start at 0, 110, 220, 330 and 440, with four
            // lengths of 110 and a last one of 72, ending at 512.
            this._segmentStartingAddress = new[] { 0, 110, 220, 330, 440 };
            this._segmentLength = new[] { 110, 110, 110, 110, 72 };

            this.Parse(fileName);
        }

        private void Parse(string fileName)
        {
            FileStream fileStream = new FileStream(fileName, FileMode.Open);
            StreamReader streamReader = new StreamReader(fileStream);
            uint startAddress = FirmwareLowerStartAddress;

            while (!streamReader.EndOfStream)
            {
                string line = streamReader.ReadLine();

                if (line == null)
                {
                    continue;
                }

                char recordType = line[0];

                if (recordType == '@')
                {
                    // An @ line sets the next write address from hex, so @8000 points at image
                    // index 0.
                    startAddress = uint.Parse(line.Substring(1), NumberStyles.HexNumber);
                    continue;
                }

                if (recordType == 'q')
                {
                    break;
                }

                // Tokens of one character or less, such as the empty strings from repeated spaces,
                // are dropped, and the rest are parsed as hex bytes.
                string[] dataPlaces = line.Split(' ').Where(t => t.Length > 1).ToArray();

                foreach (string place in dataPlaces)
                {
                    // Bytes addressed below 0x8000 are not stored.
                    if (startAddress >= FirmwareLowerStartAddress)
                    {
                        this._firmwareImage[startAddress - FirmwareLowerStartAddress] = byte.Parse(place, NumberStyles.HexNumber);
                        startAddress++;
                    }
                }
            }

            fileStream.Close();

            Crc32.GenerateAndFillCrc(this._firmwareImage, true);
        }

        public byte[] GetPartOfSegmentByNumber(int segment, int sectionNumber)
        {
            // sectionNumber is 1-based, from 1 to 5. For example, segment 65 section 2 reads 110
            // bytes from offset 110, at image index 65 * 512 + 110 - 0x8000 = 622.
            int sectionIndex = sectionNumber - 1;

            int startAdr = this._segmentStartingAddress[sectionIndex];
            int amount = this._segmentLength[sectionIndex];

            return GetPartOfSegment(segment, startAdr, amount);
        }

        public byte[] GetPartOfSegment(int segment, int startingIndexInSegment, int amount)
        {
            // Returns null instead of reading past the segment, for example when starting at 440
            // with 73 bytes.
            if (amount + startingIndexInSegment > SegmentSize)
            {
                return null;
            }

            // The four bytes past amount stay zero until Crc32.GenerateAndFillCrc runs over the
            // whole buffer.
            byte[] part = new byte[amount + 4];
            int index = segment * SegmentSize + startingIndexInSegment - FirmwareLowerStartAddress;

            for (int adr = 0; adr < amount; ++adr)
            {
                part[adr] = this._firmwareImage[index + adr];
            }

            Crc32.GenerateAndFillCrc(part, true);
            return part;
        }
    }
}
