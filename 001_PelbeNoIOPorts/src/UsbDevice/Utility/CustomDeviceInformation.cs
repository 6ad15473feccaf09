/*
 * Holds an editable snapshot of one device's software details. The parameterless constructor
 * leaves every property at its default. The copying constructor reads each value from another
 * IDeviceSoftwareInformation, so the snapshot can be changed or kept apart from the source object.
 */
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class CustomDeviceInformation : IDeviceSoftwareInformation
    {
        public CustomDeviceInformation()
        {
        }

        /// <summary>
        /// Copies the interface properties one by one. deviceInformation must not be null, since
        /// every assignment reads from it.
        /// </summary>
        public CustomDeviceInformation(IDeviceSoftwareInformation deviceInformation)
        {
            ComPort = deviceInformation.ComPort;
            SoftwareVersion = deviceInformation.SoftwareVersion;
            BootloaderVersion = deviceInformation.BootloaderVersion;
            GraphicsApplicationVersion = deviceInformation.GraphicsApplicationVersion;
            GraphicsBootloaderVersion = deviceInformation.GraphicsBootloaderVersion;
            GraphicsImageVersion = deviceInformation.GraphicsImageVersion;
            AudioVersion = deviceInformation.AudioVersion;
            ComProcessorBootloaderVersion = deviceInformation.ComProcessorBootloaderVersion;
            ComProcessorVersion = deviceInformation.ComProcessorVersion;
            CANModemVersion = deviceInformation.CANModemVersion;
            Address = deviceInformation.Address;
            DeviceType = deviceInformation.DeviceType;
            IsInBootloader = deviceInformation.IsInBootloader;
            IsOldDeviceVersion = deviceInformation.IsOldDeviceVersion;
            Channel = deviceInformation.Channel;
            // The laser flag is true when the source already reports it or when the source type is
            // one of the three 785 nm variants. For example, a source with DeviceType
            // IrPistol_785nm and Has785NanoMeterLaser false still yields true here.
            Has785NanoMeterLaser = deviceInformation.Has785NanoMeterLaser || deviceInformation.DeviceType == DeviceType.IrPistolGaming_785nm || deviceInformation.DeviceType == DeviceType.IrPistol_785nm || deviceInformation.DeviceType == DeviceType.IrM4r2_785nm;
        }

        public string ComPort { get; set; }
        public string SoftwareVersion { get; set; }
        public string BootloaderVersion { get; set; }
        public string GraphicsApplicationVersion { get; set; }
        public string GraphicsBootloaderVersion { get; set; }
        public string GraphicsImageVersion { get; set; }
        public string AudioVersion { get; set; }
        public string ComProcessorVersion { get; set; }
        public string ComProcessorBootloaderVersion { get; set; }
        public string CANModemVersion { get; set; }
        public string Address { get; set; }
        public DeviceType DeviceType { get; set; }
        public bool IsInBootloader { get; set; }
        public bool IsOldDeviceVersion { get; set; }
        public string Channel { get; set; }
        /// <summary>
        /// The setter is private and only the copying constructor assigns it, so an instance built
        /// with the parameterless constructor always reports false.
        /// </summary>
        public bool Has785NanoMeterLaser { get; private set; }
    }
}
