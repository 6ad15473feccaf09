/*
 * Decides which parts of a device need updating. It parses the version strings the device reports
 * into System.Version and compares them with the latest versions from RetrieveUpdateFileService.
 * RequiresUpdate combines the per-component checks into UpdatesRequiredFlags. Separate checks
 * cover a manual bootloader update, the rifle console unlock command, software downgrades and
 * whether an update may be applied. Every check reads the static service on each call, so
 * replacing it changes all later results. Most checks use the bootloader parser, which accepts an
 * optional prefix ending in 'V'.
 */
using System;
using System.Globalization;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public static class VersionValidationUtility
    {
        /// <summary>
        /// A parsed major or minor equal to this value (65535) marks a version as bogus, and
        /// ParseVersion blanks any string containing its decimal text.
        /// </summary>
        private const int BogusVersionNumber = 0xFFFF;
        /// <summary>
        /// Build number on which the software, audio and downgrade checks decide by build instead
        /// of by full version comparison.
        /// </summary>
        private const int SpecialFirmwareVersion = 87;
        /// <summary>
        /// For the three console types, a major.minor below these pairs makes
        /// RequiresManualBootloaderUpdate return true; the majors also set the dividing line in
        /// IsValidDowngrade.
        /// </summary>
        private const int MinimumMajorVestConsoleVersion = 3;
        private const int MinimumMinorVestConsoleVersion = 2;
        private const int MinimumMajorRifleConsoleVersion = 3;
        private const int MinimumMinorRifleConsoleVersion = 6;
        private const int RequiresUnlockCommandMajorRifleBootloaderVersion = 1;
        private const int RequiresUnlockCommandMinorRifleBootloaderVersion = 11;
        private const int MinimumMajorStressXConsoleVersion = 2;
        private const int MinimumMinorStressXConsoleVersion = 23;

        /// <summary>
        /// Set by the static constructor, which falls back to a new RetrieveUpdateFileService when
        /// Container returns null. Because it is public and settable, it can be replaced for all
        /// callers.
        /// </summary>
        public static IRetrieveUpdateFileService RetrieveUpdateFileService { get; set; }

        static VersionValidationUtility()
        {
            RetrieveUpdateFileService = Container.GetObject<IRetrieveUpdateFileService>() ?? new RetrieveUpdateFileService();
        }

        /// <summary>
        /// Returns false when the software version does not parse or the device is in its
        /// bootloader. Otherwise it returns true when the version is below the type's minimum: a
        /// GmsRifleConsole at 3.5 or 2.9 gives true, and one at 3.6 gives false. Other types always
        /// give false.
        /// </summary>
        public static bool RequiresManualBootloaderUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var softwareVersion = ParseSoftwareVersionInformation(deviceInformation.SoftwareVersion);
            if (softwareVersion == null || deviceInformation.IsInBootloader) return false;
            return deviceInformation.DeviceType switch
            {
                DeviceType.GmsVestConsole => softwareVersion.Major < MinimumMajorVestConsoleVersion || (softwareVersion.Major == MinimumMajorVestConsoleVersion && softwareVersion.Minor < MinimumMinorVestConsoleVersion),
                DeviceType.GmsRifleConsole => softwareVersion.Major < MinimumMajorRifleConsoleVersion || (softwareVersion.Major == MinimumMajorRifleConsoleVersion && softwareVersion.Minor < MinimumMinorRifleConsoleVersion),
                DeviceType.StressXConsole => softwareVersion.Major < MinimumMajorStressXConsoleVersion || (softwareVersion.Major == MinimumMajorStressXConsoleVersion && softwareVersion.Minor < MinimumMinorStressXConsoleVersion),
                _ => false
            };
        }

        /// <summary>
        /// Each check runs independently and adds its own flag, so the result can hold any mix of
        /// flags; None means no component is behind.
        /// </summary>
        public static UpdatesRequiredFlags RequiresUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var updatesRequiredFlag = UpdatesRequiredFlags.None;
            if (RequiresBootloaderUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.Bootloader;
            }
            if (RequiresSoftwareUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.Application;
            }
            if (RequiresGraphicsBootloaderUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.GraphicsBootloader;
            }
            if (RequiresGraphicsApplicationUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.GraphicsApplication;
            }
            if (RequiresGraphicsImageUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.GraphicsImage;
            }
            if (RequiresAudioUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.Audio;
            }
            if (RequiresComProcessorUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.ComProcessor;
            }
            if (RequiresCANModemApplicationUpdate(deviceInformation))
            {
                updatesRequiredFlag |= UpdatesRequiredFlags.CANModem;
            }
            return updatesRequiredFlag;
        }

        /// <summary>
        /// UsbToUart never needs a bootloader update, and an unparsable version returns false.
        /// Otherwise the decision is whatever DeviceVersionComparator.Compare returns for the
        /// latest available bootloader.
        /// </summary>
        public static bool RequiresBootloaderUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            // A CalnoNex device that reports no bootloader version is always updated.
            if (deviceInformation.DeviceType == DeviceType.CalnoNexDevice && string.IsNullOrEmpty(deviceInformation.BootloaderVersion))
            {
                return true;
            }
            if (deviceInformation.DeviceType == DeviceType.UsbToUart) return false;
            var deviceBootloaderVersion = ParseBootloaderVersionInformation(deviceInformation.BootloaderVersion);
            if (deviceBootloaderVersion == null)
            {
                return false;
            }
            var latestBootloader = RetrieveUpdateFileService.GetLatestAvailableApplicationBootloaderVersion(deviceInformation.DeviceType);
            var comparator = new DeviceVersionComparator(deviceBootloaderVersion, false, false);
            return comparator.Compare(latestBootloader);
        }

        /// <summary>
        /// A CalnoNexDevice with no software version is updated. Otherwise an unparsable version
        /// returns false and a bogus one returns true. Build 87 on one side only forces an update,
        /// 87 on both sides skips it, and only then are full versions compared: device 3.5 against
        /// latest 3.6 returns true. No latest version means false.
        /// </summary>
        public static bool RequiresSoftwareUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            if (deviceInformation.DeviceType == DeviceType.CalnoNexDevice && string.IsNullOrEmpty(deviceInformation.SoftwareVersion))
            {
                return true;
            }
            // The bootloader parser is used here, so a prefix ending in 'V' is accepted in the
            // software version too.
            var softwareVersion = ParseBootloaderVersionInformation(deviceInformation.SoftwareVersion);
            if (softwareVersion == null) return false;
            if (IsVersionBogus(softwareVersion)) return true;
            var latestSoftwareVersion = GetLatestAvailableSoftwareVersion(new VersionRequest(deviceInformation));
            if (latestSoftwareVersion == null) return false;
            //if we are signing, the device versions are always 87, and we should always retrieve those versions otherwise Versions are not equal
            if (latestSoftwareVersion.Build == SpecialFirmwareVersion && softwareVersion.Build != SpecialFirmwareVersion)
            {
                return true;
            }
            if (softwareVersion.Build == SpecialFirmwareVersion && latestSoftwareVersion.Build != SpecialFirmwareVersion)
            {
                return true;
            }
            if (latestSoftwareVersion.Build == SpecialFirmwareVersion || softwareVersion.Build == SpecialFirmwareVersion)
            {
                return false;
            }
            return softwareVersion < latestSoftwareVersion;
        }

        /// <summary>
        /// The graphics bootloader, graphics application, graphics image, COM processor and CAN
        /// modem checks share one rule. No latest version means no update, and a missing,
        /// unparsable or bogus device version means an update.
        /// </summary>
        public static bool RequiresGraphicsBootloaderUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var latestGraphicsBootloader = RetrieveUpdateFileService.GetLatestAvailableGraphicsBootloaderVersion(deviceInformation.DeviceType);
            if (latestGraphicsBootloader == null)
            {
                return false;
            }
            var graphicsBootloader = ParseBootloaderVersionInformation(deviceInformation.GraphicsBootloaderVersion);
            // Example: device 1.2 against latest 1.3 gives true, and 1.3 against 1.3 gives false.
            return graphicsBootloader == null || IsVersionBogus(graphicsBootloader) || graphicsBootloader < latestGraphicsBootloader;
        }

        public static bool RequiresGraphicsApplicationUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var latestGraphicsApplication = RetrieveUpdateFileService.GetLatestAvailableGraphicsApplicationVersion(deviceInformation.DeviceType);
            if (latestGraphicsApplication == null)
            {
                return false;
            }
            var graphicsApplication = ParseBootloaderVersionInformation(deviceInformation.GraphicsApplicationVersion);
            return graphicsApplication == null || IsVersionBogus(graphicsApplication) || graphicsApplication < latestGraphicsApplication;
        }

        public static bool RequiresGraphicsImageUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var latestGraphicsImage = RetrieveUpdateFileService.GetLatestAvailableGraphicsImageVersion(deviceInformation.DeviceType);
            if (latestGraphicsImage == null) return false;
            var graphicsImage = ParseBootloaderVersionInformation(deviceInformation.GraphicsImageVersion);
            return graphicsImage == null || IsVersionBogus(graphicsImage) || graphicsImage < latestGraphicsImage;
        }

        /// <summary>
        /// A missing or unparsable audio version forces an update, unlike in the software check;
        /// the build 87 rules then apply as they do in RequiresSoftwareUpdate.
        /// </summary>
        public static bool RequiresAudioUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var latestAudioFile = RetrieveUpdateFileService.GetLatestAvailableAudioVersion(deviceInformation.DeviceType);
            if (latestAudioFile == null) return false;
            var audioFileVersion = ParseBootloaderVersionInformation(deviceInformation.AudioVersion);
            if (audioFileVersion == null)
            {
                return true;
            }
            //if we are signing, the device versions are always 87, and we should always retrieve those versions otherwise Versions are not equal
            if (latestAudioFile.Build == SpecialFirmwareVersion && audioFileVersion.Build != SpecialFirmwareVersion)
            {
                return true;
            }
            if (audioFileVersion.Build == SpecialFirmwareVersion && latestAudioFile.Build != SpecialFirmwareVersion)
            {
                return true;
            }
            if (latestAudioFile.Build == SpecialFirmwareVersion || audioFileVersion.Build == SpecialFirmwareVersion)
            {
                return false;
            }
            return audioFileVersion == null || IsVersionBogus(audioFileVersion) || audioFileVersion < latestAudioFile;
        }

        public static bool RequiresComProcessorUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var latestComProcessor = RetrieveUpdateFileService.GetLatestAvailableComProcessorVersion(deviceInformation.DeviceType);
            if (latestComProcessor == null) return false;
            var comProcessor = ParseBootloaderVersionInformation(deviceInformation.ComProcessorVersion);
            return comProcessor == null || IsVersionBogus(comProcessor) || comProcessor < latestComProcessor;
        }

        public static bool RequiresCANModemApplicationUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var latestCANModem = RetrieveUpdateFileService.GetLatestAvailableCANModemApplicationVersion(deviceInformation.DeviceType);
            if (latestCANModem == null) return false;
            var canModem = ParseBootloaderVersionInformation(deviceInformation.CANModemVersion);
            return canModem == null || IsVersionBogus(canModem) || canModem < latestCANModem;
        }

        /// <summary>
        /// Example: with delimiter ":" and input "VER:3.6", the result is "3.6".
        /// </summary>
        public static string ParseVersion(string messageDetail, string delimiter)
        {
            // Takes everything after the first occurrence of the delimiter, which assumes a
            // one-character delimiter. If the delimiter is absent, IndexOf gives -1 and the whole
            // string is kept.
            var version = messageDetail.Substring(messageDetail.IndexOf(delimiter, StringComparison.Ordinal) + 1);
            // Any occurrence of "65535" blanks the result, so "VER:65535.1" gives an empty string.
            return !version.Contains(BogusVersionNumber.ToString(CultureInfo.InvariantCulture)) ? version : string.Empty;
        }

        public static Version ParseFileVersion(string file)
        {
            // Drops everything up to and including "_V", strips the .a43, .oem and .txt extensions
            // and splits on dots. For example, "app_V3.6.txt" becomes ["3","6"] and then Version
            // 3.6.
            return ParseVersionInformation(file.Remove(0, file.IndexOf("_V", StringComparison.Ordinal) + 2).Replace(".a43", string.Empty).Replace(".oem", string.Empty).Replace(".txt", string.Empty).Split(new []{'.'}));
        }

        public static Version ParseSoftwareVersionInformation(string softwareVersion)
        {
            if (string.IsNullOrEmpty(softwareVersion)) return null;
            var versionData = softwareVersion.Split(new [] { '.' });
            // At least a major and a minor are required, so "3" alone returns null.
            if (versionData.Length < 2) return null;
            return ParseVersionInformation(versionData);
        }

        public static Version ParseBootloaderVersionInformation(string bootloaderVersion)
        {
            if (string.IsNullOrEmpty(bootloaderVersion)) return null;
            // Everything up to and including the first 'V' is dropped, so "BL V1.11" parses as
            // 1.11; strings without a 'V' are parsed whole.
            if (bootloaderVersion.Contains("V"))
            {
                bootloaderVersion = bootloaderVersion.Substring(bootloaderVersion.IndexOf('V') + 1);
            }
            var versionData = bootloaderVersion.Split(new [] { '.' });
            if (versionData.Length < 2) return null;
            return ParseVersionInformation(versionData);
        }

        public static Version ParseVersionInformation(string[] versionData)
        {
            // Expects at least two elements. A non-numeric major returns null.
            if (!int.TryParse(versionData[0], out var major)) return null;
            var minorString = versionData[1];
            if (!int.TryParse(minorString, out var minor))
            {
                // A minor with one trailing non-digit is accepted by dropping that character, so
                // "6b" becomes 6; anything else non-numeric returns null.
                minorString = minorString.Remove(minorString.Length - 1);
                if (!int.TryParse(minorString, out minor)) return null;
            }
            var build = default(int);
            // Only a single-character third part sets the build, and the build is that character's
            // code, not its digit. For example, "3.6.1" gives build 49 because '1' has code 49.
            // Longer third parts are ignored.
            if (versionData.Length >= 3 && versionData[2].Length == 1)
            {
                int.TryParse(((byte)versionData[2][0]).ToString(CultureInfo.InvariantCulture), out build);
            }
            // A negative major or minor resets both to zero, so "-1.5" parses as 0.0.
            if (major < 0 || minor < 0)
            {
                major = 0;
                minor = 0;
            }
            // Without a positive build the result has two components. A two-component Version
            // sorts below any three-component Version with the same major and minor, so 3.6 <
            // 3.6.49.
            return build > 0 ? new Version(major, minor, build) : new Version(major, minor);
        }

        public static bool RequiresUnlockCommand(IDeviceSoftwareInformation deviceInformation)
        {
            if (deviceInformation.DeviceType != DeviceType.GmsRifleConsole) return false;
            var bootloader = ParseBootloaderVersionInformation(deviceInformation.BootloaderVersion);
            // Expects a parseable bootloader version. For example, 2.0 and 1.11 return true, and
            // 1.10 returns false.
            return bootloader.Major > RequiresUnlockCommandMajorRifleBootloaderVersion || (bootloader.Minor >= RequiresUnlockCommandMinorRifleBootloaderVersion);
        }

        /// <summary>
        /// Returns false when either version is missing or bogus, or when either build is 87. A
        /// GmsVestConsole compares only major and minor, so device 3.7 against latest 3.6 counts as
        /// a downgrade. Other types also need IsValidDowngrade to allow the move.
        /// </summary>
        public static bool HasSoftwareDowngrade(IDeviceSoftwareInformation deviceInformation)
        {
            var softwareVersion = ParseSoftwareVersionInformation(deviceInformation.SoftwareVersion);
            if (softwareVersion == null) return false;
            if (IsVersionBogus(softwareVersion)) return false;
            var latestSoftwareVersion = GetLatestAvailableSoftwareVersion(new VersionRequest(deviceInformation));
            if (latestSoftwareVersion == null) return false;
            //if we are signing, the device versions are always 87, and we should always retrieve those versions otherwise Versions are not equal
            if (softwareVersion.Build == SpecialFirmwareVersion || latestSoftwareVersion.Build == SpecialFirmwareVersion) return false;
            if (deviceInformation.DeviceType == DeviceType.GmsVestConsole)
            {
                return (softwareVersion.Major > latestSoftwareVersion.Major || (softwareVersion.Major == latestSoftwareVersion.Major && softwareVersion.Minor > latestSoftwareVersion.Minor));
            }
            return IsValidDowngrade(deviceInformation.DeviceType, softwareVersion, latestSoftwareVersion) && softwareVersion > latestSoftwareVersion;
        }

        public static bool CanApplyUpdate(IDeviceSoftwareInformation deviceInformation)
        {
            var softwareVersion = ParseSoftwareVersionInformation(deviceInformation.SoftwareVersion);
            var localVersion = GetLatestAvailableSoftwareVersion(new VersionRequest(deviceInformation));
            // An update can be applied when the local file exists and the device is at or below
            // it, or when IsValidDowngrade allows moving between the two. With an unparsable
            // device version, only the downgrade rule can pass.
            return localVersion != null && ((softwareVersion != null && softwareVersion <= localVersion) || IsValidDowngrade(deviceInformation.DeviceType, softwareVersion, localVersion));
        }

        private static bool IsValidDowngrade(DeviceType deviceType, Version deviceVersion, Version localFileVersion)
        {
            // Types with a threshold allow a move only when both versions are on the same side of
            // it. For CommandCenter the threshold is 2: 2.5 to 3.0 is allowed, but 1.9 to 2.0 is
            // not. With no device version, the local major must reach the threshold, and this
            // fails for a null threshold because the lifted comparison is false. A known device
            // version with a null threshold is always allowed.
            if (localFileVersion == null) return false;
            int? majorVersion;
            switch (deviceType)
            {
                case DeviceType.UsbToUart:
                    majorVersion = 4;
                    break;
                case DeviceType.VestConsole:
                    majorVersion = MinimumMajorVestConsoleVersion;
                    break;
                case DeviceType.CommandCenter:
                case DeviceType.ConnectPort:
                case DeviceType.IrTacticalConsole:
                case DeviceType.CalnoNexConsole:
                case DeviceType.Rifle:
                    majorVersion = MinimumMajorRifleConsoleVersion - 1;
                    break;
                default:
                    majorVersion = null;
                    break;
            }
            return deviceVersion == null ? localFileVersion.Major >= majorVersion : majorVersion == null || (deviceVersion.Major >= majorVersion && localFileVersion.Major >= majorVersion) || (deviceVersion.Major < majorVersion && localFileVersion.Major < majorVersion);
        }

        private static bool IsVersionBogus(Version version)
        {
            // A version is bogus when its major or minor equals 65535; a null version is never
            // bogus.
            return version != null && ((version.Major == BogusVersionNumber) || (version.Minor == BogusVersionNumber));
        }

        private static Version GetLatestAvailableSoftwareVersion(VersionRequest versionRequest)
        {
            // A null from the service is passed back unchanged, and every caller treats it as no
            // update available.
            var latestAvailableSoftwareVersion = RetrieveUpdateFileService.GetLatestAvailableApplicationVersion(versionRequest);
            if (latestAvailableSoftwareVersion != null)
            {
                if (versionRequest.DeviceType.Equals(DeviceType.GmsVestConsole))
                {
                    // GMS Vest does not use the latest available Build number, just the Major and Minor build versions
                    latestAvailableSoftwareVersion = new Version(latestAvailableSoftwareVersion.Major, latestAvailableSoftwareVersion.Minor);
                }
            }
            return latestAvailableSoftwareVersion;
        }
    }
}
