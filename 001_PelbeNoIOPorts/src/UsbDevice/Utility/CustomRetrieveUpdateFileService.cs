/*
 * Serves update file paths from lists registered in memory. SetApplicationFiles and
 * SetBootloaderFiles store a path list per DeviceType, and the matching GetLatest…FilePaths
 * overloads return the stored list for a type or an empty array. The version arguments passed to
 * the getters are never read, so only the device type chooses the result. When validateDeviceType
 * is false, every set and get replaces the given type with DeviceType.Unknown, so one application
 * list and one bootloader list answer for every device.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class CustomRetrieveUpdateFileService : IRetrieveUpdateFileService
    {
        /// <summary>
        /// Application file paths per device type. A later SetApplicationFiles call for the same
        /// key replaces the earlier list rather than adding to it.
        /// </summary>
        private readonly Dictionary<DeviceType, IEnumerable<string>> _deviceApplicationFiles = new Dictionary<DeviceType, IEnumerable<string>>();
        private readonly Dictionary<DeviceType, IEnumerable<string>> _deviceBootloaderFiles = new Dictionary<DeviceType, IEnumerable<string>>();
        /// <summary>
        /// Fixed at construction. False collapses all keys in both dictionaries to
        /// DeviceType.Unknown.
        /// </summary>
        private readonly bool _validateDeviceType;

        /// <summary>
        /// By default, lookups are keyed by the real device type.
        /// </summary>
        public CustomRetrieveUpdateFileService() : this(true)
        {
        }

        public CustomRetrieveUpdateFileService(bool validateDeviceType)
        {
            _validateDeviceType = validateDeviceType;
        }

        public void SetApplicationFiles(DeviceType deviceType, params string[] filePathes)
        {
            // This must match the same substitution in the getters, or files stored under Unknown
            // would never be found when a caller asks by its real type.
            if (!_validateDeviceType)
            {
                deviceType = DeviceType.Unknown;
            }

            if (_deviceApplicationFiles.ContainsKey(deviceType))
            {
                _deviceApplicationFiles[deviceType] = filePathes;
            }
            else
            {
                _deviceApplicationFiles.Add(deviceType, filePathes);
            }
        }

        public void SetBootloaderFiles(DeviceType deviceType, params string[] filePathes)
        {
            if (!_validateDeviceType)
            {
                deviceType = DeviceType.Unknown;
            }

            if (_deviceBootloaderFiles.ContainsKey(deviceType))
            {
                _deviceBootloaderFiles[deviceType] = filePathes;
            }
            else
            {
                _deviceBootloaderFiles.Add(deviceType, filePathes);
            }
        }

        public IEnumerable<string> GetLatestSoftwareFilePaths(
            DeviceType deviceType,
            string applicationVersion,
            string graphicsAppVersion,
            string graphicsBootVersion,
            string graphicsImageVersion,
            string audioVersion,
            string communicationBootloaderVersion,
            string communicationVersion,
            string canModemVersion)
        {
            // Example: with validation off, SetApplicationFiles(IrVest, "a") stores the list under
            // Unknown, and a later call here with IrM4 also reads Unknown and returns the list
            // holding "a".
            if (!_validateDeviceType)
            {
                deviceType = DeviceType.Unknown;
            }

            // An unregistered type yields an empty array instead of the KeyNotFoundException the
            // indexer below would throw.
            if (!_deviceApplicationFiles.ContainsKey(deviceType))
            {
                return new string[0];
            }

            return _deviceApplicationFiles[deviceType];
        }

        public IEnumerable<string> GetLatestSoftwareFilePaths(IDeviceSoftwareInformation deviceInformation)
        {
            // Unpacks the device's reported versions in the order the long overload expects. That
            // overload reads only deviceType, so the result depends on DeviceType alone.
            return GetLatestSoftwareFilePaths(
                deviceInformation.DeviceType,
                deviceInformation.SoftwareVersion, 
                deviceInformation.GraphicsApplicationVersion, 
                deviceInformation.GraphicsBootloaderVersion, 
                deviceInformation.GraphicsImageVersion, 
                deviceInformation.AudioVersion, 
                deviceInformation.ComProcessorBootloaderVersion, 
                deviceInformation.ComProcessorVersion, 
                deviceInformation.CANModemVersion);
        }

        public IEnumerable<string> GetLatestSoftwareFilePaths()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<string> GetLatestBootloaderFilePaths(IDeviceSoftwareInformation deviceInformation)
        {
            // The application and communication bootloader versions are passed along, but the
            // overload below ignores them and only DeviceType selects the list.
            return GetLatestBootloaderFilePaths(deviceInformation.DeviceType, deviceInformation.BootloaderVersion, deviceInformation.ComProcessorBootloaderVersion);
        }

        public IEnumerable<string> GetLatestBootloaderFilePaths(DeviceType deviceType, string applicationBootloaderVersion, string communicationBootloaderVersion)
        {
            // Uses the same key substitution as SetBootloaderFiles, so lookups line up with what
            // was stored.
            if (!_validateDeviceType)
            {
                deviceType = DeviceType.Unknown;
            }

            if (!_deviceBootloaderFiles.ContainsKey(deviceType))
            {
                return new string[0];
            }

            return _deviceBootloaderFiles[deviceType];
        }

        public Version GetLatestAvailableApplicationBootloaderVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableApplicationVersion(VersionRequest versionRequest)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableGraphicsBootloaderVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableGraphicsApplicationVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableGraphicsImageVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableAudioVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableComProcessorVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableComProcessorBootloaderVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public Version GetLatestAvailableCANModemApplicationVersion(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }

        public string GetChangeLogPath(DeviceType deviceType)
        {
            throw new NotImplementedException();
        }
    }
}
