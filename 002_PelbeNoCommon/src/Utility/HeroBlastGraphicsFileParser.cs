/*
 * Reads a text file of whitespace-separated hex byte values, converts them to bytes and splits
 * them into fixed-size pages. Converted bytes are looked up by file path in a static dictionary
 * under a static lock, and the constructor assigns a new empty dictionary to that field. Factory
 * returns null when parsing throws or the file yields no pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
	public class HeroBlastGraphicsFileParser
	{
		private static Dictionary<string, List<byte>> _parsedFiles; 

		private readonly int _pageSize;

		private static readonly object ParsingLock = new object();

		private List<byte> _allFileBytes;
		private List<IEnumerable<byte>> _pages;

		private int _pagesCount;

		private HeroBlastGraphicsFileParser(int pageSize)
		{
			_pageSize = pageSize;
            _parsedFiles = new Dictionary<string, List<byte>>();
		}

		public static HeroBlastGraphicsFileParser Factory(string filePath, int pageSize)
		{
			var parser = new HeroBlastGraphicsFileParser(pageSize);
			return parser.TryParse(filePath) ? parser : null;
		}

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
		    // The lock covers only the lookup and fill of the shared dictionary. Paging afterwards
		    // touches only instance fields.
		    lock (ParsingLock)
		    {
                if (_parsedFiles.ContainsKey(filePath))
                {
                    _allFileBytes = _parsedFiles[filePath];
                }
                else
                {
                    using (var fs = new FileStream(filePath, FileMode.Open))
                    using (var reader = new StreamReader(fs))
                    {
                        // Only spaces, CR and LF separate tokens, and empty entries are removed,
                        // so repeated separators are harmless.
                        var text = reader.ReadToEnd().Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                        // Each token must be a hex value from 00 to FF, or conversion throws and
                        // Factory returns null. Example: "0A FF\r\n10" becomes 0x0A, 0xFF, 0x10.
                        _allFileBytes = text.Select(x => Convert.ToByte(x.Trim(), 16)).ToList();
                        _parsedFiles.Add(filePath, _allFileBytes);
                    }
                }
            }

			_pages = _allFileBytes.Chunk(_pageSize).ToList();
			_pagesCount = _pages.Count;
		}

		public IEnumerable<byte> GetPage(int pageIndex)
		{
			return _pages[pageIndex];
		}

		public int GetPageCount()
		{
			return _pagesCount;
		}
	}
}
