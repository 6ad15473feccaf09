using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice
{
    /// <summary>
    /// Information about system software on a device.
    /// </summary>
    public interface IDeviceSoftwareInformation
    {
        #region Properties

        /// <summary>
        /// Every version value is a string as the device reports it, so callers must parse it
        /// before comparing.
        /// </summary>
        string ComPort { get; }

        string SoftwareVersion { get; }

        string BootloaderVersion { get; }

        string GraphicsApplicationVersion { get; }

        string GraphicsBootloaderVersion { get; }

        string GraphicsImageVersion { get; }

        string AudioVersion { get; }

        string ComProcessorVersion { get; }

        string ComProcessorBootloaderVersion { get; }
        /// <summary>
        /// This is what the CANModem update flag and the CAN_Modem write target refer to.
        /// </summary>
        string CANModemVersion { get; }
        string Address { get; }

        string Channel { get; }

        DeviceType DeviceType { get; }

        /// <summary>
        /// When true, application-level commands may not be answered until the device leaves the
        /// bootloader.
        /// </summary>
        bool IsInBootloader { get; }

        /// <summary>
        /// Gets a value indicating whether [is old device version].
        /// Is set if device is reporting its Product Id instead of a Version.
        /// If true, software should parse Product Id into a Sku String in order to update the device.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is old device version]; otherwise, <c>false</c>.
        /// </value>
        bool IsOldDeviceVersion { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IDeviceSoftwareInformation"/> has 785 nanometer laser.
        /// </summary>
        /// <value>
        ///   <c>true</c> if has 785 nanometer laser; otherwise, <c>false</c>.
        /// </value>
        bool Has785NanoMeterLaser { get; }

        #endregion
    }
}
