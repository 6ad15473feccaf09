/*
 * Reads up to 128 KB of a file into memory and hands it out as length-prefixed blocks.
 * SetStartBlock can first jump the cursor to the 16-bit value stored at the current position (8
 * initially). Each GetNextBlock then reads a two-byte length and returns that many following
 * bytes, and GetCurrentPositionPercentage reports how far the cursor has moved.
 */
namespace PelbeNo.Common.Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using PelbeNo.Common.Extensions;

    public class OemImageParser
    {
        private static int _sizeOfUInt16 = 2;
        private List<byte> _firmwareImage;
        /// <summary>
        /// Cursor into _firmwareImage; it starts at 8, the position SetStartBlock reads its start
        /// offset from.
        /// </summary>
        private int _currentLocation = 8;

        private OemImageParser()
        {
        }

        public static OemImageParser Factory(string fullFilePath)
        {
            OemImageParser instance = new OemImageParser();
            bool isValid = instance.Parse(fullFilePath);

            if (!isValid)
            {
                return null;
            }

            return instance;
        }

        private bool Parse(string fullFilePath)
        {
            using (FileStream fileStream = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
            {
                // Only one Read call is made, so at most 131072 bytes are kept, and the list holds
                // exactly the bytes returned.
                byte[] fileBuffer = new byte[1024 * 128]; // 128KB

                int length = fileStream.Read(fileBuffer, 0, fileBuffer.Length);

                this._firmwareImage = fileBuffer.Take(length).ToList();
            }

            return true;
        }

        public void SetStartBlock()
        {
            this._currentLocation = this._firmwareImage.ToUInt16(this._currentLocation);
        }

        public byte[] GetNextBlock()
        {
            if (this._currentLocation >= this._firmwareImage.Count)
            {
                return new byte[0];
            }

            ushort amount = this._firmwareImage.ToUInt16(this._currentLocation);
            this._currentLocation += OemImageParser._sizeOfUInt16;

            // Take stops at the end of the data, so a length that runs past it yields a shorter
            // block. For example, at 10 with length 300 this returns bytes 12 to 311 and moves the
            // cursor to 312.
            byte[] result = this._firmwareImage.Skip(this._currentLocation).Take(amount).ToArray();
            this._currentLocation += amount;

            return result;
        }

        public double GetCurrentPositionPercentage()
        {
            return this._currentLocation / (double)this._firmwareImage.Count;
        }
    }
}
