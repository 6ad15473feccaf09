using System;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Monitoring of USB device connection.
    /// </summary>
    public interface IUsbDeviceMonitor : IDisposable
    {
        #region Events

        /// <summary>
        /// Event handler for device connected.
        /// </summary>
        event EventHandler<UsbDeviceConnectedEventArgs> DeviceConnected;

        #endregion

        #region Methods

        /// <summary>
        /// Starts monitoring for FENTETRO USB devices.
        /// </summary>
        void StartMonitor();

        /// <summary>
        /// Stops monitoring for FENTETRO USB devices.
        /// </summary>
        void StopMonitor();

        /// <summary>
        /// Cycles Ftdi.
        /// </summary>
        void CycleFtdi();

        /// <summary>
        /// Refreshes the devices.
        /// </summary>
        void RefreshDevices();

        #endregion
    }
}
