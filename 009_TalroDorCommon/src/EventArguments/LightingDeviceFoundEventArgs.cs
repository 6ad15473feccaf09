/*
 * Describes a found lighting device, built either from separate strings or from a find result.
 */
using System;

using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.IP;

namespace TalroDor.Common.EventArguments
{
    public class LightingDeviceFoundEventArgs : EventArgs
    {
        public LightingDeviceFoundEventArgs(object sender, string address, string macAddress, string firmwareVersion, string serial)
        {
            Sender = sender;
            Address = address;
            MacAddress = macAddress;
            FirmwareVersion = firmwareVersion;
            Serial = serial;
        }
        /// <summary>
        /// Copies the result's IpAddress into Address. A null result throws, while the string
        /// constructor stores nulls as given.
        /// </summary>
        public LightingDeviceFoundEventArgs(object sender, ILightingDeviceFindResult device)
        {
            Sender = sender;
            Address = device.IpAddress;
            MacAddress = device.MacAddress;
            FirmwareVersion = device.FirmwareVersion;
            Serial = device.Serial;
        }

        public object Sender { get; }

        /// <summary>
        /// Fixed to TalroDorLightingDevice whichever constructor ran.
        /// </summary>
        public DeviceType DeviceType => DeviceType.TalroDorLightingDevice;

        public string Address { get; }

        public string MacAddress { get; }

        public string FirmwareVersion { get; }

        // the serial of the lighting device
        public string Serial { get; }
    }
}
