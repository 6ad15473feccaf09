/*
 * Finds firmware update files on disk for a device type. Each firmware part (application,
 * bootloaders, communication processor, graphics, image, audio, CAN modem) maps to file extensions
 * inside the folder that DevicePathUtility gives for the device type, and the version of each file
 * comes from VersionValidationUtility.ParseFileVersion. The GetLatestAvailable methods return the
 * highest version found, or null. The GetLatest file-path methods parse the version strings a
 * device reports and use DeviceVersionComparator to pick the files to send, in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Exceptions;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class RetrieveUpdateFileService : IRetrieveUpdateFileService
    {
        /// <summary>
        /// Search pattern for the change log; GetChangeLogPath returns only the first XML file that
        /// Directory.GetFiles lists.
        /// </summary>
        public const string XmlPattern = "*.xml";

        public string GetChangeLogPath(DeviceType deviceType)
        {
            return GetChangeLogPath(DevicePathUtility.GetSoftwarePath(deviceType));
        }

        /// <summary>
        /// Both bootloader lookups read the bootloader folder, while the graphics bootloader lookup
        /// reads the software folder.
        /// </summary>
        public Version GetLatestAvailableApplicationBootloaderVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableApplicationBootloaderVersions(
                DevicePathUtility.GetBootloaderPath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        public Version GetLatestAvailableComProcessorBootloaderVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableCommunicationBootloaderVersions(
                DevicePathUtility.GetBootloaderPath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        /// <summary>
        /// Only the DeviceType of the request is used here.
        /// </summary>
        public Version GetLatestAvailableApplicationVersion(VersionRequest versionRequest)
        {
            IDictionary<string, Version> availableApplicationVersions =
                GetAvailableApplicationVersions(DevicePathUtility.GetSoftwarePath(versionRequest.DeviceType),
                                                versionRequest.DeviceType);

            return GetLatestVersion(availableApplicationVersions);
        }

        public Version GetLatestAvailableGraphicsBootloaderVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableGraphicsBootloaderVersions(
                DevicePathUtility.GetSoftwarePath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        public Version GetLatestAvailableGraphicsApplicationVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableGraphicsApplicationVersions(
                DevicePathUtility.GetSoftwarePath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        public Version GetLatestAvailableGraphicsImageVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableGraphicsImageVersions(
                DevicePathUtility.GetSoftwarePath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        public Version GetLatestAvailableAudioVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableAudioVersions(
                DevicePathUtility.GetSoftwarePath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        public Version GetLatestAvailableComProcessorVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableCommunicationVersions(
                DevicePathUtility.GetSoftwarePath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        public Version GetLatestAvailableCANModemApplicationVersion(DeviceType deviceType)
        {
            IDictionary<string, Version> availableVersions = GetAvailableCANModemApplicationVersions(
                DevicePathUtility.GetSoftwarePath(deviceType), deviceType);
            return GetLatestVersion(availableVersions);
        }

        public IEnumerable<string> GetLatestBootloaderFilePaths(IDeviceSoftwareInformation deviceInformation)
        {
            return GetLatestBootloaderFilePaths(deviceInformation.DeviceType, deviceInformation.BootloaderVersion,
                                                deviceInformation.ComProcessorBootloaderVersion);
        }

        /// <summary>
        /// Returns application bootloader files, then communication bootloader files. Because
        /// includeExistingVersion is false, a file is picked only when its major or minor number is
        /// higher, when a build rule in DeviceVersionComparator applies, or when the parsed device
        /// version is null, in which case every file of that kind is picked.
        /// </summary>
        public IEnumerable<string> GetLatestBootloaderFilePaths(DeviceType deviceType, string applicationBootloaderVersion,
                                                     string communicationBootloaderVersion)
        {
            string bootloaderFolderDirectory = DevicePathUtility.GetBootloaderPath(deviceType);
            List<string> updateFilePaths = new List<string>();

            // The application bootloader string goes through ParseBootloaderVersionInformation,
            // while the communication bootloader string goes through
            // ParseSoftwareVersionInformation.
            Version applicationBootloaderDeviceVersion =
                VersionValidationUtility.ParseBootloaderVersionInformation(applicationBootloaderVersion);
            IDictionary<string, Version> availableApplicationBootloaderVersions =
                GetAvailableApplicationBootloaderVersions(bootloaderFolderDirectory, deviceType);
            updateFilePaths.AddRange(GetRequiredUpdates(applicationBootloaderDeviceVersion, availableApplicationBootloaderVersions, false, deviceType));

            Version communicationBootloaderDeviceVersion =
                VersionValidationUtility.ParseSoftwareVersionInformation(communicationBootloaderVersion);
            IDictionary<string, Version> availableCommunicationBootloaderVersions =
                GetAvailableCommunicationBootloaderVersions(bootloaderFolderDirectory, deviceType);
            updateFilePaths.AddRange(GetRequiredUpdates(communicationBootloaderDeviceVersion, availableCommunicationBootloaderVersions, false, deviceType));

            return updateFilePaths;
        }

        public IEnumerable<string> GetLatestSoftwareFilePaths(IDeviceSoftwareInformation deviceInformation)
        {
            return GetLatestSoftwareFilePaths(deviceInformation.DeviceType, deviceInformation.SoftwareVersion,
                deviceInformation.GraphicsApplicationVersion, deviceInformation.GraphicsBootloaderVersion,
                deviceInformation.GraphicsImageVersion, deviceInformation.AudioVersion,
                deviceInformation.ComProcessorBootloaderVersion, deviceInformation.ComProcessorVersion,
                deviceInformation.CANModemVersion);
        }

        /// <summary>
        /// Paths are collected in this order: application, communication, the two graphics parts,
        /// graphics image, audio, CAN modem. Communication bootloader files are only checked here,
        /// never returned.
        /// </summary>
        public IEnumerable<string> GetLatestSoftwareFilePaths(DeviceType deviceType, string applicationVersion,
                                                   string graphicsAppVersion,
                                                   string graphicsBootVersion, string graphicsImageVersion,
                                                   string audioVersion,
                                                   string communicationBootloaderVersion, string communicationVersion,
                                                   string canModemVersion)
        {
            string bootloaderFolderDirectory = DevicePathUtility.GetBootloaderPath(deviceType);
            string softwareFolderDirectory = DevicePathUtility.GetSoftwarePath(deviceType);

            var updateFilePaths = new List<string>();

            Version applicationDeviceVersion = VersionValidationUtility.ParseSoftwareVersionInformation(applicationVersion);
            IDictionary<string, Version> availableApplicationVersions =
                GetAvailableApplicationVersions(softwareFolderDirectory, deviceType);
            // Passing true also picks application files whose major and minor equal the device's,
            // so a device at 1.2.x is offered a 1.2.y file again.
            updateFilePaths.AddRange(GetRequiredUpdates(applicationDeviceVersion, availableApplicationVersions, true, deviceType));

            Version communicationBootloaderDeviceVersion =
                VersionValidationUtility.ParseSoftwareVersionInformation(communicationBootloaderVersion);
            IDictionary<string, Version> availableCommunicationBootloaderVersions =
                GetAvailableCommunicationBootloaderVersions(bootloaderFolderDirectory, deviceType);
            // If any communication bootloader file qualifies, communication files with the same
            // major and minor as the device are included as well.
            bool softwareFilesNeedUpdating =
                GetRequiredUpdates(communicationBootloaderDeviceVersion, availableCommunicationBootloaderVersions, false, deviceType).Any();

            Version communicationDeviceVersion = VersionValidationUtility.ParseSoftwareVersionInformation(communicationVersion);
            IDictionary<string, Version> availableCommunicationVersions =
                GetAvailableCommunicationVersions(softwareFolderDirectory, deviceType);
            updateFilePaths.AddRange(GetRequiredUpdates(communicationDeviceVersion, availableCommunicationVersions, softwareFilesNeedUpdating, deviceType));

            Version graphicsBootloaderDeviceVersion = VersionValidationUtility.ParseSoftwareVersionInformation(graphicsBootVersion);
            IDictionary<string, Version> availableGraphicsBootloaderVersions =
                GetAvailableGraphicsBootloaderVersions(softwareFolderDirectory, deviceType);

            Version graphicsDeviceVersion = VersionValidationUtility.ParseSoftwareVersionInformation(graphicsAppVersion);
            IDictionary<string, Version> availableVersions =
                GetAvailableGraphicsApplicationVersions(softwareFolderDirectory, deviceType);
            // For iTamapro when the application version is null or below 0.54.0 (for example
            // 0.53.9), graphics application files come before graphics bootloader files; every
            // other case takes the reverse order below.
            if (deviceType == DeviceType.iTamapro
                && (applicationDeviceVersion == null || applicationDeviceVersion < new Version(0, 54, 0)))
            {
                updateFilePaths.AddRange(GetRequiredUpdates(graphicsDeviceVersion, availableVersions,
                                                            false, deviceType));
                updateFilePaths.AddRange(GetRequiredUpdates(graphicsBootloaderDeviceVersion,
                                                            availableGraphicsBootloaderVersions,
                                                            false, deviceType));
            }
            else
            {
                // Bug #7792 - We need to update graphics firmware (application in both Dragon and BOSS's case)
                // after the graphics bootloader in firmware version 0.54.0 and higher. This is due to modifications in Front End (BU001314-00 Issue 2)
                updateFilePaths.AddRange(GetRequiredUpdates(graphicsBootloaderDeviceVersion,
                                                            availableGraphicsBootloaderVersions,
                                                            false, deviceType));
                updateFilePaths.AddRange(GetRequiredUpdates(graphicsDeviceVersion,
                                                            availableVersions,
                                                            false, deviceType));
            }

            Version imageDeviceVersion =
                VersionValidationUtility.ParseSoftwareVersionInformation(graphicsImageVersion);
            IDictionary<string, Version> availableImageVersions =
                GetAvailableGraphicsImageVersions(softwareFolderDirectory, deviceType);
            // Graphics image, audio and CAN modem files use includeExistingVersion false, so equal
            // major and minor versions are not picked again.
            updateFilePaths.AddRange(GetRequiredUpdates(imageDeviceVersion, availableImageVersions, false, deviceType));

            Version audioDeviceVersion = VersionValidationUtility.ParseSoftwareVersionInformation(audioVersion);
            IDictionary<string, Version> availableAudioVersions =
                GetAvailableAudioVersions(softwareFolderDirectory, deviceType);
            updateFilePaths.AddRange(GetRequiredUpdates(audioDeviceVersion, availableAudioVersions, false, deviceType));

            Version canModemDeviceVersion = VersionValidationUtility.ParseSoftwareVersionInformation(canModemVersion);
            IDictionary<string, Version> availableCANModemVersions =
                GetAvailableCANModemApplicationVersions(softwareFolderDirectory, deviceType);
            updateFilePaths.AddRange(GetRequiredUpdates(canModemDeviceVersion, availableCANModemVersions, false, deviceType));

            // When nothing qualifies but application files exist, the path of the newest
            // application file is still returned. For example, with files at 1.2 and 1.3 and
            // nothing else picked, the result holds only the 1.3 path. An empty list is returned
            // only when no application files exist.
            if (updateFilePaths.Count != 0 || availableApplicationVersions.Count == 0)
            {
                return updateFilePaths;
            }

            updateFilePaths.Add(availableApplicationVersions.OrderByDescending(x => x.Value).First().Key);
            return updateFilePaths;
        }

        /// <summary>
        /// Checks run in order, so a type that has the IntelHex attribute gets ".i32hex" even if it
        /// is also GunCore. Boss accepts both ".a43" and ".txt".
        /// </summary>
        private static IDictionary<string, Version> GetAvailableApplicationBootloaderVersions(
            string versionFolder, DeviceType deviceType)
        {
            if (deviceType.HasAttribute(typeof(IntelHex)))
            {
                return GetAvailableVersions(versionFolder, ".i32hex");
            }
            if (deviceType.HasAttribute(typeof(GunCore)) || deviceType == DeviceType.DragonFly)
            {
                return GetAvailableVersions(versionFolder, ".gcmb");
            }
            if (deviceType == DeviceType.Boss)
            {
                return GetAvailableVersions(versionFolder, ".a43", ".txt");
            }
            return GetAvailableVersions(versionFolder, ".a43");
        }

        /// <summary>
        /// Only IntelHex types have separate communication bootloader files. Other types get an
        /// empty dictionary, so GetRequiredUpdates picks nothing for them.
        /// </summary>
        private static IDictionary<string, Version> GetAvailableCommunicationBootloaderVersions(
            string versionFolder, DeviceType deviceType)
        {
            if (deviceType.HasAttribute(typeof(IntelHex)))
            {
                return GetAvailableVersions(versionFolder, ".a43");
            }
            return new Dictionary<string, Version>();
        }

        /// <summary>
        /// As with the bootloader lookup, IntelHex is checked first, then Gunmate, Wedge and
        /// GunCore/DragonFly; every other type falls back to ".a43".
        /// </summary>
        private static IDictionary<string, Version> GetAvailableApplicationVersions(
            string versionFolder, DeviceType deviceType)
        {
            if (deviceType.HasAttribute(typeof(IntelHex)))
            {
                return GetAvailableVersions(versionFolder, ".i32hex");
            }
            if (deviceType == DeviceType.Gunmate)
            {
                return GetAvailableVersions(versionFolder, ".txt");
            }
            if (deviceType == DeviceType.Wedge)
            {
                return GetAvailableVersions(versionFolder, ".oem");
            }
            if (deviceType.HasAttribute(typeof(GunCore)) || deviceType == DeviceType.DragonFly)
            {
                return GetAvailableVersions(versionFolder, ".gcma");
            }
            return GetAvailableVersions(versionFolder, ".a43");
        }

        /// <summary>
        /// Types without GunCore get an empty dictionary, which makes both the latest version and
        /// the required updates come out empty or null.
        /// </summary>
        private static IDictionary<string, Version> GetAvailableGraphicsBootloaderVersions(string versionFolder, DeviceType deviceType)
        {
            var versionList = new Dictionary<string, Version>();
            if (deviceType.HasAttribute(typeof(GunCore)))
            {
                return GetAvailableVersions(versionFolder, ".gcgb");
            }
            return versionList;
        }

        private static IDictionary<string, Version> GetAvailableGraphicsApplicationVersions(string versionFolder, DeviceType deviceType)
        {
            var versionList = new Dictionary<string, Version>();
            if (deviceType.HasAttribute(typeof(GunCore)))
            {
                return GetAvailableVersions(versionFolder, ".gcga");
            }
            return versionList;
        }

        /// <summary>
        /// Results are merged, not returned early, so a Beast type that is also GunCore gets both
        /// ".hbg" and ".gcgi" files.
        /// </summary>
        private static IDictionary<string, Version> GetAvailableGraphicsImageVersions(string versionFolder, DeviceType deviceType)
        {
            var versionList = new Dictionary<string, Version>();
            if (deviceType == DeviceType.Beast) versionList.AddRange(GetAvailableVersions(versionFolder, ".hbg"));
            if (deviceType.HasAttribute(typeof(GunCore)))
            {
                versionList.AddRange(GetAvailableVersions(versionFolder, ".gcgi"));
            }
            return versionList;
        }

        private static IDictionary<string, Version> GetAvailableAudioVersions(string versionFolder, DeviceType deviceType)
        {
            if (deviceType == DeviceType.Beast)
            {
                return GetAvailableVersions(versionFolder, ".hba");
            }
            if (deviceType.HasAttribute(typeof(GunCore)) || deviceType == DeviceType.DragonFly)
            {
                return GetAvailableVersions(versionFolder, ".gcmi");
            }
            return new Dictionary<string, Version>();
        }

        /// <summary>
        /// Only Beast, GunmateLegacy and Boss have communication firmware files; other types get an
        /// empty dictionary.
        /// </summary>
        private static IDictionary<string, Version> GetAvailableCommunicationVersions(string versionFolder, DeviceType deviceType)
        {
            if (DeviceType.Beast.Equals(deviceType))
            {
                return GetAvailableVersions(versionFolder, ".a43");
            }
            if (DeviceType.GunmateLegacy.Equals(deviceType))
            {
                return GetAvailableVersions(versionFolder, ".txt");
            }
            if (DeviceType.Boss.Equals(deviceType))
            {
                return GetAvailableVersions(versionFolder, ".txt");
            }
            return new Dictionary<string, Version>();
        }

        private static IDictionary<string, Version> GetAvailableCANModemApplicationVersions(string versionFolder, DeviceType deviceType)
        {
            var versionList = new Dictionary<string, Version>();
            if (deviceType.HasAttribute(typeof(GunCore)))
            {
                return GetAvailableVersions(versionFolder, ".gcca");
            }
            return versionList;
        }

        /// <summary>
        /// Only files directly in the folder are listed. Extensions match case-insensitively on the
        /// end of the full path, and each full path becomes a key whose version is parsed from the
        /// file. A null or empty folder, or no extensions, gives an empty dictionary; a folder that
        /// does not exist makes Directory.EnumerateFiles throw.
        /// </summary>
        private static IDictionary<string, Version> GetAvailableVersions(string versionFolder, params string[] fileExtensions)
        {
            if (string.IsNullOrEmpty(versionFolder) || fileExtensions.Length == 0)
                return new Dictionary<string, Version>();

            return Directory.EnumerateFiles(versionFolder)
                    .Where(x => fileExtensions.Any(extension => x.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase)))
                    .ToDictionary(x => x,
                                  VersionValidationUtility.ParseFileVersion);
        }

        private static string GetChangeLogPath(string versionFolder)
        {
            // Returns null when the folder string is null or empty, or when no XML file exists.
            return string.IsNullOrEmpty(versionFolder) ? null : Directory.GetFiles(versionFolder, XmlPattern).FirstOrDefault();
        }

        /// <summary>
        /// Builds are never compared (requireMatchingBuild is false). ToArray runs the comparison
        /// once, when this method is called.
        /// </summary>
        private static IEnumerable<string> GetRequiredUpdates(Version currentDeviceVersion,
                                                              IEnumerable<KeyValuePair<string, Version>> availableVersions,
                                                              bool includeExistingVersion, DeviceType deviceType)
        {
            DeviceVersionComparator versionComparator = new DeviceVersionComparator(currentDeviceVersion, includeExistingVersion, false);
            return availableVersions.Where(x => versionComparator.Compare(x.Value)).Select(x => x.Key).ToArray();
        }

        private static Version GetLatestVersion(IEnumerable<KeyValuePair<string, Version>> availableVersions)
        {
            // Returns null for an empty set instead of letting Max run on no elements.
            return availableVersions.Any() ? availableVersions.Max(x => x.Value) : null;
        }
    }
}
