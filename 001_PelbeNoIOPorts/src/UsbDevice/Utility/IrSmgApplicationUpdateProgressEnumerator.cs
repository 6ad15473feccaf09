/*
 * Tracks progress through an IR_SMG application update that walks two memory bank ranges and the
 * file's 512-byte pages. The constructor derives the update type, the bank index ranges and the
 * file version from the path and device type. It throws IOException if the file parser cannot be
 * built. Each counter starts at -1. The first MoveNextBankA or MoveNextBankB jumps straight to
 * that bank's start and returns true. Later calls step by one up to the bank end, inclusive.
 */
using System;
using System.IO;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.UsbDevice.Commands;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class IrSmgApplicationUpdateProgressEnumerator
    {
        private const int ApplicationPageSize = 512;
        private readonly HeroBlastApplicationFileParser _heroBlastApplicationFileParser;

        public ApplicationBankIndex ApplicationBankIndex { get; }

        public int BankAIndex { get; private set; } = -1;

        public int BankBIndex { get; private set; } = -1;

        public int PageIndex { get; private set; } = -1;

        public double Progress
        {
            get
            {
                int num = BankAIndex - ApplicationBankIndex.AStart;
                int val2 = BankBIndex - ApplicationBankIndex.BStart;
                // Adds the positions reached within bank A, bank B and the page list, floors the
                // sum at 1, and divides by the total bank length plus the page count.
                return Math.Max(num + val2 + PageIndex, 1) / (double)(ApplicationBankIndex.TotalLength + _heroBlastApplicationFileParser.GetPageCount());
            }
        }

        public IrSmgApplicationUpdateProgressEnumerator(DeviceType deviceType, string path)
        {
            UpdateType updateTypeFromPath = UpdateTypeExtensions.FindUpdateTypeFromPath(deviceType, path);
            ApplicationBankIndex = ApplicationBankIndex.Factory(deviceType, path, updateTypeFromPath);
            System.Version versionFromPath = VersionValidationUtility.ParseFileVersion(path);
            _heroBlastApplicationFileParser = HeroBlastApplicationFileParser.Factory(path, 512, deviceType, versionFromPath, updateTypeFromPath);
            if (_heroBlastApplicationFileParser == null)
                throw new IOException("FAILED TO PARSE UPDATE FILE");
        }

        /// <summary>
        /// Uses PageIndex as it stands, so MoveNextPage must be called first to move it off -1.
        /// </summary>
        public HeroBlastApplicationPage GetPage()
        {
            return _heroBlastApplicationFileParser.GetPage(PageIndex);
        }

        public bool MoveNextBankA()
        {
            if (BankAIndex >= ApplicationBankIndex.AStart)
            {
                int num = BankAIndex + 1;
                BankAIndex = num;
                return num <= ApplicationBankIndex.AEnd;
            }
            BankAIndex = ApplicationBankIndex.AStart;
            return true;
        }

        public bool MoveNextBankB()
        {
            if (BankBIndex >= ApplicationBankIndex.BStart)
            {
                int num = BankBIndex + 1;
                BankBIndex = num;
                return num <= ApplicationBankIndex.BEnd;
            }
            BankBIndex = ApplicationBankIndex.BStart;
            return true;
        }

        /// <summary>
        /// Returns true while the new index is below the parser's page count.
        /// </summary>
        public bool MoveNextPage()
        {
            int num = PageIndex + 1;
            PageIndex = num;
            return num < _heroBlastApplicationFileParser.GetPageCount();
        }
    }
}
