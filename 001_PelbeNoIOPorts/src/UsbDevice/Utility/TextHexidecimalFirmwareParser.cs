/*
 * Turns a text hex firmware file into a flat byte array and hands it out in fixed-size pages. The
 * constructor picks the start address from the device type, fills the array with 0xFF, computes
 * the page count and then runs Parse, which writes bytes at the addresses the file names.
 * GetSegment later copies 64-byte pages out of that array.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Loads a text hex firmware file into an image covering StartAddress up to 0xFFFF; only IrVest
    /// and CalnoNexGun are supported and any other type throws NotSupportedException.
    /// </summary>
    public class TextHexidecimalFirmwareParser
    {
        public const uint EndAddress = 0xFFFF;
        public const uint PageSize = 64;

        private const uint IRVestStartAddress = 0xE000;
        private const uint CalnoNexGunStartAddress = 0xF000;

        private readonly byte[] _firmwareImage;

        public TextHexidecimalFirmwareParser(string fileName, DeviceType deviceType)
        {
            if (DeviceType.IrVest.Equals(deviceType))
            {
                StartAddress = IRVestStartAddress;
            }
            else if (DeviceType.CalnoNexGun.Equals(deviceType))
            {
                StartAddress = CalnoNexGunStartAddress;
            }
            else
            {
                throw new NotSupportedException();
            }

            // The length is EndAddress - StartAddress + 1: 0x2000 bytes for IrVest and 0x1000 for
            // CalnoNexGun.
            _firmwareImage = new byte[FirmwareImageLength];

            for (uint i = 0; i < _firmwareImage.Length; i++)
            {
                // Addresses the file never writes keep 0xFF.
                _firmwareImage[i] = 0xFF;
            }

            // Page count rounded from the span: IrVest (0xFFFF - 0xE000) / 64 = 127.98, which
            // rounds to 128; CalnoNexGun 4095 / 64 = 63.98, which rounds to 64.
            TotalNumberOfPages = (uint)Math.Round((EndAddress - StartAddress) / 64.0, 0);
            Parse(fileName);
        }

        public uint StartAddress { get; private set; }
        public uint TotalNumberOfPages { get; private set; }
        private uint FirmwareImageLength => EndAddress - StartAddress + 1;

        public byte[] GetSegment(uint address)
        {
            var currentByte = 0;
            var segment = new byte[PageSize];

            // Computed before the range check. For an address below StartAddress the unsigned
            // subtraction wraps, but the check throws before the value is used.
            var currentAddress = address - StartAddress;

            if (address < StartAddress || address > EndAddress)
            {
                throw new IndexOutOfRangeException("request outside of image");
            }

            // Copies until the page is full or the image ends, then pads with zeros. For example,
            // address 0xFFF0 gives 16 image bytes followed by 48 zero bytes.
            while (currentByte < PageSize && currentAddress < FirmwareImageLength)
            {
                segment[currentByte++] = _firmwareImage[currentAddress++];
            }

            while (currentByte < PageSize)
            {
                segment[currentByte++] = 0x00;
            }

            return segment;
        }

        private void Parse(string path)
        {
            using (var fileStream = File.Open(path, FileMode.Open))
            {
                using (var reader = new StreamReader(fileStream))
                {
                    var targetAddress = StartAddress;

                    while (reader.EndOfStream == false)
                    {
                        //Continue to read until you reach end of file
                        var line = reader.ReadLine();

                        if (line == null)
                        {
                            continue;
                        }

                        // A line starting with q ends parsing, and any lines after it are ignored.
                        if (line[0] == 'q')
                        {
                            return;
                        }

                        if (line[0] == '@')
                        {
                            // An @ line moves the write address to the hex value that follows, and
                            // later bytes are written from there.
                            targetAddress = uint.Parse(line.Substring(1), NumberStyles.HexNumber);
                            continue;
                        }

                        var opCodes = line.Split(' ');

                        // Tokens of one character or fewer are skipped and do not advance the
                        // address. Each other token is parsed as one hex byte.
                        foreach (var opCode in opCodes.Where(x => x.Length > 1))
                        {
                            // Bytes outside StartAddress..EndAddress are dropped but still advance
                            // the address. For example, data written at 0xC000 for IrVest is read
                            // and discarded.
                            if (targetAddress >= StartAddress && targetAddress <= EndAddress)
                            {
                                _firmwareImage[targetAddress - StartAddress] = byte.Parse(opCode, NumberStyles.HexNumber);
                            }

                            targetAddress++;
                        }
                    }
                }
            }
        }
    }
}
