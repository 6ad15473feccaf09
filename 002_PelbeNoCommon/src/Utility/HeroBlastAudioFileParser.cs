/*
 * Reads a binary file whole, splits its bytes into fixed-size pages, and counts both all pages and
 * the pages holding any byte other than 0xFF. Raw bytes are looked up by file path in a static
 * dictionary under a static lock, and the constructor assigns a new empty dictionary to that
 * field. Factory returns null when reading fails or the file yields no pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
    public class HeroBlastAudioFileParser
    {
        private static Dictionary<string, List<byte>> _parsedFiles;

        private readonly int _pageSize;

        private static readonly object ParsingLock = new object();

        private List<byte> _allFileBytes;
        private List<IEnumerable<byte>> _pages;

        private int _pagesCount;
        private int _pagesCountExcludingBlanks;

        private HeroBlastAudioFileParser(int pageSize)
        {
            _pageSize = pageSize;
            _parsedFiles = new Dictionary<string, List<byte>>();
        }

        public static HeroBlastAudioFileParser Factory(string filePath, int pageSize)
        {
            var parser = new HeroBlastAudioFileParser(pageSize);
            return parser.TryParse(filePath) ? parser : null;
        }

        /// <summary>
        /// An empty file gives no pages and therefore returns false, the same as an exception.
        /// </summary>
        private bool TryParse(string filePath)
        {
            try
            {
                Parse(filePath);
                return _pages.Any();
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Parse(string filePath)
        {
            // The lock guards only the shared dictionary. Paging runs afterwards on this
            // instance's own fields, so it needs no lock.
            lock (ParsingLock)
            {
                if (_parsedFiles.ContainsKey(filePath))
                {
                    _allFileBytes = _parsedFiles[filePath];
                }
                else
                {
                    using (var reader = new BinaryReader(new FileStream(filePath, FileMode.Open)))
                    {
                        // The file is read in one call, and the resulting byte list is stored
                        // under the path for later lookups.
                        _allFileBytes = reader.ReadBytes((int) reader.BaseStream.Length).ToList();
                        _parsedFiles.Add(filePath, _allFileBytes);
                    }
                }
            }

            _pages = _allFileBytes.Chunk(_pageSize).ToList();
            _pagesCount = _pages.Count;

            // A page counts as blank only if every byte is 0xFF. Example: pages [FF FF] and [FF
            // 01] give a page count of 2 and a non-blank count of 1.
            _pagesCountExcludingBlanks = _pages.Count(page => page.Any(pageByte => pageByte != 0xFF));
        }

        public IEnumerable<byte> GetPage(int pageIndex)
        {
            return _pages[pageIndex];
        }

        public int GetPageCount()
        {
            return _pagesCount;
        }

        public int GetPageCountExcludingBlanks()
        {
            return _pagesCountExcludingBlanks;
        }
    }
}
