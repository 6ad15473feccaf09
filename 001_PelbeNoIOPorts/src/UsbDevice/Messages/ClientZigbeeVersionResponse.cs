/*
 * Parses a 4-character ASCII Zigbee version into major and minor numbers. It then exposes them
 * through the device software information interface, and most of the other fields are fixed
 * values. Address and Channel throw when read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientZigbeeVersionResponse : DeviceMessage, IDeviceSoftwareInformation
    {
        private const int Base16 = 16;

        public ClientZigbeeVersionResponse(string comPort, IList<byte> data)
            : base(UsbDeviceMessageType.ClientZigbeeVersionResponse, comPort, data)
        {
            var dataBuffer = Encoding.ASCII.GetString(data.ToArray());
            // Any decoded length other than 4 throws ArgumentException.
            if (dataBuffer.Length != 4)
            {
                throw new ArgumentException("Invalid Length", "data");
            }

            // The first character is the major version in hexadecimal. The remaining three
            // characters are the minor version. For example, 2010 gives major 2 and minor 0x010,
            // which is 16. A character that is not hexadecimal makes Convert throw
            // FormatException.
            MajorVersion = Convert.ToInt32(dataBuffer.Substring(0, 1), Base16);
            MinorVersion = Convert.ToInt32(dataBuffer.Substring(1), Base16);
        }

        public int MajorVersion { get; private set; }
        public int MinorVersion { get; private set; }

        public Version Version
        {
            get { return new Version(MajorVersion, MinorVersion); }
        }

        public override bool IsValidAcknowledgement
        {
            // A major version of 0 marks the reply as invalid.
            get { return MajorVersion > 0; }
        }

        /// <summary>
        /// Built from Version, so major 2 and minor 16 give 2.16.
        /// </summary>
        string IDeviceSoftwareInformation.SoftwareVersion
        {
            get { return Version.ToString(); }
        }

        string IDeviceSoftwareInformation.BootloaderVersion
        {
            // The bootloader version is always reported as 1.0. The graphics, audio,
            // communications processor and CAN modem versions below are all null.
            get { return "1.0"; }
        }

        string IDeviceSoftwareInformation.GraphicsApplicationVersion
        {
            get { return null; }
        }

        string IDeviceSoftwareInformation.GraphicsBootloaderVersion
        {
            get { return null; }
        }

        string IDeviceSoftwareInformation.GraphicsImageVersion
        {
            get { return null; }
        }

        string IDeviceSoftwareInformation.AudioVersion
        {
            get { return null; }
        }

        string IDeviceSoftwareInformation.ComProcessorVersion
        {
            get { return null; }
        }

        string IDeviceSoftwareInformation.ComProcessorBootloaderVersion
        {
            get { return null; }
        }

        string IDeviceSoftwareInformation.CANModemVersion
        {
            get { return null; }
        }

        public string Address
        {
            // Reading this throws InvalidOperationException, as Channel does.
            get { throw new InvalidOperationException(); }
        }

        public string Channel
        {
            get { throw new InvalidOperationException(); }
        }

        DeviceType IDeviceSoftwareInformation.DeviceType
        {
            // Always reports IoTUsbDevice. The bootloader, old-version and 785 nm laser flags
            // below are always false.
            get { return DeviceType.IoTUsbDevice; }
        }

        bool IDeviceSoftwareInformation.IsInBootloader
        {
            get { return false; }
        }

        bool IDeviceSoftwareInformation.IsOldDeviceVersion
        {
            get { return false; }
        }

        bool IDeviceSoftwareInformation.Has785NanoMeterLaser
        {
            get { return false; }
        }
    }
}
