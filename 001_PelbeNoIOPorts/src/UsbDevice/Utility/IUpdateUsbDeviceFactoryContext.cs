using PelbeNo.IO.Ports.UsbDevice;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// This allows you to get Update software methods and the service.
    /// </summary>
    public interface IUpdateUsbDeviceFactoryContext
    {
        #region Properties

        /// <summary>
        /// The device that is currently attached to the computer.
        /// </summary>
        IDeviceSoftwareInformation DeviceSoftwareInformation { get; }

        /// <summary>
        /// This is for being able to get software files for update.
        /// </summary>
        ISerialPortCommunicator SerialPortCommunicator { get; }

        /// <summary>
        /// Determines if you have enough device software information to determine candidate firmware files.
        /// </summary>
        /// <value><see langword="true"/> if this instance is updatable device type; otherwise, <see langword="false"/>.</value>
        bool UpdatableDeviceType { get; }

        #endregion
    }
}
