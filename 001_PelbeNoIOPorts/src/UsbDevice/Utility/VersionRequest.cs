/*
 * Carries a device type and a software build number as a request for the latest application
 * version. When built from device information, the build comes from ToVersionWithModifier applied
 * to SoftwareVersion; otherwise it defaults to 0.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class VersionRequest
    {
        public DeviceType DeviceType { get; private set; }

        public int SoftwareBuild { get; private set; }

        public VersionRequest(IDeviceSoftwareInformation deviceSoftwareInformation)
            : this(deviceSoftwareInformation.DeviceType, deviceSoftwareInformation.SoftwareVersion.ToVersionWithModifier().Build)
        {
        }

        public VersionRequest(DeviceType deviceType, int softwareBuild = default)
        {
            DeviceType = deviceType;
            SoftwareBuild = softwareBuild;
        }
    }
}
