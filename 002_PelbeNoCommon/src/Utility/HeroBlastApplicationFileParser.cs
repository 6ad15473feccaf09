/*
 * Reads an Intel HEX-style text file (colon-prefixed lines of hex byte pairs) into two in-memory
 * flash bank images, then splits those images into fixed-size pages that carry their absolute
 * start addresses. The private constructor chooses the bank A start address from the device type,
 * version and update type, which sets bank A's size, and fills both banks with 0xFF. Factory then
 * runs TryParse, and Parse reads each line in order: it writes data records (type 0x00) into a
 * bank and remembers the latest extended address record (type 0x04) for the lines that follow.
 * Once the whole file is read, CreatePageChunks builds the page list that GetPage and GetPageCount
 * read. Any exception while parsing makes Factory return null instead of a parser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;


namespace PelbeNo.Common.Utility
{
	public class HeroBlastApplicationFileParser
	{
		private readonly int _pageSize;

		/// <summary>
		/// These are the possible bank A start addresses. Data below the chosen start is dropped by
		/// WriteApplicationBank, and pages are numbered from that start.
		/// </summary>
		const uint BankANewCoreStart = 0x1A020000;
		const uint BankAOldCoreStart = 0x1A040000;
        const uint BankAHeroBlastStart = 0x1A020000;

		private const uint ApplicationBankAAddressEnd = 0x1A07FFFF;

		private const uint ApplicationBankBAddressStart = 0x1B000000;
		private const uint ApplicationBankBAddressEnd = 0x1B07FFFF;

		/// <summary>
		/// Set once in the constructor. WriteApplicationBank and CreatePageChunks both use it as
		/// bank A's offset base, so all of bank A's addressing depends on it.
		/// </summary>
		private readonly uint _applicationBankAAddressStart;
		private readonly byte[] _applicationBankA;
		private readonly byte[] _applicationBankB;

		/// <summary>
		/// Only assigned by CreatePageChunks at the end of a successful Parse. Factory returns null
		/// on failure, so any parser a caller receives has this list set.
		/// </summary>
		private List<HeroBlastApplicationPage> _allPages;

        private HeroBlastApplicationFileParser(int pageSize, DeviceType deviceType, Version updateVersion, UpdateType updateType)
		{
            _applicationBankAAddressStart = GetBankAStartAddress(deviceType, updateVersion, updateType);
			// Example: with the 0x1A020000 start, bank A is 0x1A07FFFF - 0x1A020000 + 1 = 0x60000
			// bytes (384K). With the 0x1A040000 start it is 0x40000 bytes (256K).
			var applicationBankASize = ApplicationBankAAddressEnd - _applicationBankAAddressStart + 1;
			var applicationBankBSize = 0x80000;	// 512K

			// Untouched addresses keep 0xFF, and CreatePageChunks treats a page made only of 0xFF
			// as blank and drops it.
			_applicationBankA = Enumerable.Repeat((byte) 0xFF, (int) applicationBankASize).ToArray();
			_applicationBankB = Enumerable.Repeat((byte) 0xFF, applicationBankBSize).ToArray();

			_pageSize = pageSize;
		}

		public static HeroBlastApplicationFileParser Factory(string filePath, int pageSize, DeviceType deviceType, Version updateVersion, UpdateType updateType)
		{
            var parser = new HeroBlastApplicationFileParser(pageSize, deviceType, updateVersion, updateType);
			return parser.TryParse(filePath) ? parser : null;
		}
        /// <summary>
        /// irSubMachineGun moves to the 0x1A020000 start at major version 3. The listed device
        /// group does so at major 1 for graphics updates and at major 2 otherwise, and every other
        /// device type gets 0x1A020000. Example: a Valkyrie application update at version 1.5 gets
        /// 0x1A040000.
        /// </summary>
        private static uint GetBankAStartAddress(DeviceType deviceType, Version version, UpdateType updateType)
        {
            switch (deviceType)
            {
                case DeviceType.irSubMachineGun:
                    return version.Major >= 3 ? BankANewCoreStart : BankAOldCoreStart;
                case DeviceType.Bell:
                case DeviceType.Invictus:
                case DeviceType.IRShotgun:
                case DeviceType.IRSaw:
                case DeviceType.Valkyrie:
                    {
                        if(updateType == UpdateType.GraphicsApplication)
                        {
                            return version.Major >= 1 ? BankANewCoreStart : BankAOldCoreStart;
                        }
                        else
                        {
                            return version.Major >= 2 ? BankANewCoreStart : BankAOldCoreStart;
                        }
                    }

                case DeviceType.HeroBlast:
                    return BankAHeroBlastStart;

                default:
                    return BankAHeroBlastStart;
            }
        }

        /// <summary>
        /// A missing file, a malformed line or a hex conversion error all end up here as false.
        /// </summary>
        private bool TryParse(string filePath)
		{
			try
			{
				Parse(filePath);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void Parse(string filePath)
		{
			using (var fileReader = new StreamReader(File.Open(filePath, FileMode.Open)))
			{
				// Stays 0 until the first 0x04 record. After that, every later line is built with
				// the value from the most recent 0x04 record.
				var extendedAddress = (uint)0x0000;

				while (!fileReader.EndOfStream)
				{
					var line = fileReader.ReadLine();

					// A line that is empty, lacks the leading colon or has an even length aborts
					// the whole parse.
					if (!IsLineValid(line))
						throw new Exception("Malformed Line");

					// Make a byte array from the line
					var byteArray = line
						.Substring(1)       // Remove Colon
						.Chunk(2)           // Each chunk of data is one byte
						.Select(x => Convert.ToByte(string.Concat(x), 16))
						.ToArray();

					// If the line object reports itself invalid, the whole file is rejected, not
					// just that line.
					var fileLine = new HeroBlastApplicationFileLine(byteArray, extendedAddress);

					if(!fileLine.IsValid)
						throw new Exception("Invalid Byte Array");

					// Record types other than 0x00 and 0x04 are skipped without error.
					switch (fileLine.RecordType)
					{
						case 0x00:
							WriteApplicationBank(fileLine);
							break;
						case 0x04:
							extendedAddress = fileLine.DataAsExtendedAddress;
							break;
					}
				}
			}

			// Pages are built only after every record is in place, because later lines may still
			// fill bytes of an earlier page.
			CreatePageChunks();
		}

		/// <summary>
		/// The lambdas capture startingAddress and advance it for every chunk, including blank
		/// chunks that are later filtered out, so each kept page reports its true address. Example:
		/// with a page size of 256 and a start of 0x1A020000, the third chunk is at 0x1A020200 even
		/// if the first two were blank. ToArray forces each query to run before startingAddress is
		/// reset for bank B.
		/// </summary>
		private void CreatePageChunks()
		{
			var startingAddress = _applicationBankAAddressStart;

			var bankAPages = _applicationBankA
				.Chunk(_pageSize)                       // Chunk data into pages
				.Select(x =>
				{
					var page = x.All(b => b == 0xFF) ? null : new HeroBlastApplicationPage(x.ToArray(), startingAddress);
					startingAddress += (uint)_pageSize;
					return page;
				})                                      // Create an application page from the byte array
				.Where(x => x != null)                  // Filter out null pages
				.ToArray();                             // Close selection

			startingAddress = ApplicationBankBAddressStart;

			var bankBPages = _applicationBankB
				.Chunk(_pageSize)                       // Chunk data into pages
				.Select(x =>
				{
					var page = x.All(b => b == 0xFF) ? null : new HeroBlastApplicationPage(x.ToArray(), startingAddress);
					startingAddress += (uint)_pageSize;
					return page;
				})                                      // Create an application page from the byte array
				.Where(x => x != null)                  // Filter out null pages
				.ToArray();                             // Close selection

            _allPages = bankAPages.Concat(bankBPages).ToList();
		}

		/// <summary>
		/// The bank is chosen only by the line's start address. Addresses outside both ranges are
		/// ignored silently. Example: a line at 0x1B000010 writes into bank B from offset 0x10.
		/// </summary>
		private void WriteApplicationBank(HeroBlastApplicationFileLine fileLine)
		{
			byte[] bankBytes;
			uint baseOffset;

			if (fileLine.Address >= _applicationBankAAddressStart && fileLine.Address <= ApplicationBankAAddressEnd)
			{
				bankBytes = _applicationBankA;
				baseOffset = _applicationBankAAddressStart;
			}
			else if (fileLine.Address >= ApplicationBankBAddressStart && fileLine.Address <= ApplicationBankBAddressEnd)
			{
				bankBytes = _applicationBankB;
				baseOffset = ApplicationBankBAddressStart;
			}
			else
			{
				return;
			}

			var fileOffset = fileLine.Address - baseOffset;
			for (var i = 0; i < fileLine.Data.Length; i++)
			{
				bankBytes[(fileOffset + i)] = fileLine.Data[i];
			}
		}

		private bool IsLineValid(string line)
		{
			if (string.IsNullOrEmpty(line)) return false;
			if (line[0] != ':') return false;
			// A colon followed by whole two-character hex pairs always gives an odd length. For
			// example, ":" plus 10 bytes is 21 characters.
			if (!IsOdd(line.Length)) return false;	// Total characters should always be odd
			return true;
		}

		private bool IsOdd(int number)
		{
			return number % 2 != 0;
		}

		public HeroBlastApplicationPage GetPage(int pageIndex)
		{
			return _allPages[pageIndex];
		}

		public int GetPageCount()
		{
			return _allPages.Count;
		}
	}

	/// <summary>
	/// Holds one non-blank page's bytes together with the absolute flash address where the page
	/// begins.
	/// </summary>
	public class HeroBlastApplicationPage
	{
		public HeroBlastApplicationPage(byte[] pageBytes, uint startingAddress)
		{
			StartingAddress = startingAddress;
			PageBytes = pageBytes;
		}

		public byte[] PageBytes { get; private set; }
	    public uint StartingAddress { get; private set; }
	}
}
