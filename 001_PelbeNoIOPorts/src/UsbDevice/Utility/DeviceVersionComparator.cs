/*
 * Decides whether one available firmware version should be offered to a device that reports a
 * given current version. A build equal to SpecialFirmwareVersion on exactly one side always
 * qualifies, and on both sides never does. Otherwise the version must have a higher major or minor
 * number, or an equal major and minor when includeExistingVersion is set. When
 * requireMatchingBuild is set, the builds must also be equal.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class DeviceVersionComparator
    {
        private readonly Version _deviceVersion;
        private readonly bool _includeExistingVersion;
        private readonly bool _requireMatchingBuild;
        private const int SpecialFirmwareVersion = 87;

        public DeviceVersionComparator(Version deviceVersion, bool includeExistingVersion, bool requireMatchingBuild)
        {
            _deviceVersion = deviceVersion;
            _includeExistingVersion = includeExistingVersion;
            _requireMatchingBuild = requireMatchingBuild;
        }

        /// <summary>
        /// Checks run in order and the first match wins. A null available version is rejected, and
        /// a null device version accepts everything.
        /// </summary>
        public bool Compare(Version availableVersion)
        {
            if (availableVersion == null)
            {
                return false;
            }

            if (_deviceVersion == null)
            {
                return true;
            }

            if (availableVersion.Build == SpecialFirmwareVersion && _deviceVersion.Build != SpecialFirmwareVersion)
            {
                return true;
            }

            if (_deviceVersion.Build == SpecialFirmwareVersion && availableVersion.Build != SpecialFirmwareVersion)
            {
                return true;
            }

            // By this point both builds equal SpecialFirmwareVersion, because each one-sided case
            // has already returned.
            if (availableVersion.Build == SpecialFirmwareVersion || _deviceVersion.Build == SpecialFirmwareVersion)
            {
                return false;
            }

            // Example with both flags off: device 1.2.5 and available 1.3.0 gives a smaller minor,
            // so true; available 1.2.9 gives false. With includeExistingVersion, 1.2.9 also gives
            // true.
            return (IsDeviceLessThanAvailable(availableVersion) || MajorAndMinorVersionMatch(availableVersion))
                && BuildVersionMatch(availableVersion);
        }

        private bool IsDeviceLessThanAvailable(Version availableVersion)
        {
            // A device minor of 65535 counts as older than any available version. The null test
            // cannot be reached from Compare, which returns earlier when the device version is
            // null.
            return _deviceVersion == null
                   || _deviceVersion.Major < availableVersion.Major
                   || (_deviceVersion.Major == availableVersion.Major && _deviceVersion.Minor < availableVersion.Minor)
                   || _deviceVersion.Minor == 65535;
        }

        private bool MajorAndMinorVersionMatch(Version availableVersion)
        {
            if (!_includeExistingVersion)
            {
                return false;
            }

            return _deviceVersion != null
                   && _deviceVersion.Major == availableVersion.Major
                   && _deviceVersion.Minor == availableVersion.Minor;
        }

        private bool BuildVersionMatch(Version availableVersion)
        {
            if (!_requireMatchingBuild)
            {
                return true;
            }

            return _deviceVersion != null && _deviceVersion.Build == availableVersion.Build;
        }
    }
}
