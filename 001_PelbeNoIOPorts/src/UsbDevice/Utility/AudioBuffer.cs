/*
 * Loads an audio file whole into memory and splits it into 256-byte pages. It also counts the
 * 4096-byte sectors the file spans, rounded up. Callers step sectors and pages separately with
 * MoveNextSector and MoveNextPage. Both indices begin at -1, so a move is needed before
 * CurrentPage returns data. Progress combines both counters over the total of pages plus sectors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class AudioBuffer
    {
        private const int SpifiPageSize = 256;
        private const int SpifiSectorSize = 4096;
        private readonly IEnumerable<byte>[] _pages;
        private readonly double _numberOfSectors;

        public int PageIndex { get; private set; } = -1;

        public int SectorIndex { get; private set; } = -1;

        public IEnumerable<byte> CurrentPage
        {
            get
            {
                // Returns null before the first MoveNextPage and after the last page instead of
                // throwing.
                return PageIndex >= this._pages.Length || PageIndex < 0 ? null : this._pages[PageIndex];
            }
        }

        public double Progress => CurrentProgress / TotalDuration;

        public double TotalDuration => _pages.Length + _numberOfSectors;

        /// <summary>
        /// The floor of 1 keeps progress above zero while both indices are still at -1 or 0.
        /// </summary>
        private int CurrentProgress => Math.Max(PageIndex + SectorIndex, 1);

        public AudioBuffer(string path)
        {
            byte[] numArray = File.ReadAllBytes(path);
            _numberOfSectors = Math.Ceiling(numArray.Length / 4096.0);
            _pages = EnumerableExtension.Chunk(numArray, 256).ToArray();
        }

        public bool MoveNextPage()
        {
            int num = PageIndex + 1;
            PageIndex = num;
            return num < _pages.Length;
        }

        public bool MoveNextSector()
        {
            int num = SectorIndex + 1;
            SectorIndex = num;
            return num <= _numberOfSectors;
        }

        public void Reset()
        {
            PageIndex = -1;
            SectorIndex = -1;
        }
    }
}
