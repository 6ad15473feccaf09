using System;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Represents a FENTETRO USB device that is detected.
    /// </summary>
    public interface IUsbDevice : IDeviceSoftwareInformation
    {
        #region Properties

        /// <summary>
        /// Gets the device hardware information.
        /// </summary>
        /// <value>The device hardware information.</value>
        DeviceHardwareInformation DeviceHardwareInformation { get; }

        /// <summary>
        /// True if this device was found using the COM port, False if via HID.
        /// </summary>
        bool IsComDevice { get; }

        /// <summary>
        /// True if this device will return empty flags for any DeviceType requests.
        /// </summary>
        bool RequiresEepromUpdate { get; }

        /// <summary>
        /// This gives access to the serial communicator for this device. When IsComDevice is false,
        /// the device was found over HID rather than a COM port, so do not assume that this
        /// communicator matches how the device was found. StartDeviceTypeFind reports its result
        /// later through DeviceTypeFindComplete.
        /// </summary>
        ISerialPortCommunicator SerialPortCommunicator { get; }

        /// <summary>
        /// Gets fired when a scan is completed for the device type.
        /// </summary>
        event EventHandler<DeviceTypeFindCompleteEventArgs> DeviceTypeFindComplete;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the device's current product identifier.
        /// </summary>
        /// <returns></returns>
        ushort GetDeviceProductId();

        /// <summary>
        /// Device type an existing Serial Port Device.
        /// If a message is returned it assumed a valid device type is found.
        /// </summary>
        void StartDeviceTypeFind();

        #endregion
    }
}
