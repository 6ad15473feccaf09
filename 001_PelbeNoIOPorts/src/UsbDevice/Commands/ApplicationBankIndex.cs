/*
 * Derives the index ranges of two banks from a device type and the major version parsed from an
 * update file's path. Factory chooses only the A start index; both ends are fixed at 14 and B
 * always starts at 0, so every length follows from AStart alone. For example, a HoverMatch update
 * with major version 2 gets AStart 11, ALength 3, BLength 14 and TotalLength 17.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ApplicationBankIndex
    {
        const int NewCoreStart = 9;

        const int OldCoreStart = 11;

        /// <summary>
        /// Same value as NewCoreStart, but only the HeroBlast case reads it, and that case applies
        /// no version check.
        /// </summary>
        const int HeroBlastStart = 9;

        #region Constructors

        /// <summary>
        /// Private, so instances can only come from Factory.
        /// </summary>
        private ApplicationBankIndex(int aStart)
        {
            AStart = aStart;
        }

        #endregion

        #region Members

        public int AEnd
        {
            get
            {
                return 14;
            }
        }

        public int ALength
        {
            get
            {
                // Gives 5 when AStart is 9 and 3 when AStart is 11.
                return AEnd - AStart;
            }
        }

        public int AStart { get; }

        public int BEnd
        {
            get
            {
                return 14;
            }
        }

        public int BLength
        {
            get
            {
                return BEnd - BStart;
            }
        }

        public int BStart => 0;

        public int TotalLength
        {
            get
            {
                return ALength + BLength;
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// The path is parsed for every device type, even those whose case ignores the version,
        /// such as HeroBlast and NovaCore.
        /// </summary>
        public static ApplicationBankIndex Factory(DeviceType deviceType, string updateFilePath, UpdateType updateType)
        {
            var version = VersionValidationUtility.ParseFileVersion(updateFilePath);
            int start;

            switch (deviceType)
            {
                case DeviceType.HoverMatch:
                    start = version.Major >= 3 ? NewCoreStart : OldCoreStart;
                    break;

                case DeviceType.HeroBlaster:
                case DeviceType.NovaSkirmish:
                case DeviceType.NovaStrobeMbd:
                case DeviceType.NovaStrobeP96:
                case DeviceType.NovaStrobeP95Mbd:
                    // A device binary package switches to the new start from major version 1,
                    // while other update types switch from major version 2. So a 1.x version picks
                    // 9 for a package and 11 otherwise.
                    if (updateType == UpdateType.DeviceBinaryPackage)
                    {
                        start = version.Major >= 1 ? NewCoreStart : OldCoreStart;
                    }
                    else
                    {
                        start = version.Major >= 2 ? NewCoreStart : OldCoreStart;
                    }
                    break;

                case DeviceType.HeroBlast:
                    start = HeroBlastStart;
                    break;

                case DeviceType.NovaCore:
                    start = OldCoreStart;
                    break;

                // Any device type not listed above gets the new start of 9.
                default:
                    start = NewCoreStart;
                    break;
            }

            return new ApplicationBankIndex(start);
        }

        #endregion
    }
}
