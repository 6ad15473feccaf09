/*
 * Carries a device's hardware information together with a flag telling whether it was connected or
 * disconnected; both values are set once in the constructor and are read-only afterwards.
 */
using System;
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class DeviceConnectionEventArgs : EventArgs
    {
        public DeviceConnectionEventArgs(DeviceHardwareInformation deviceHardwareInformation, bool isConnected)
        {
            DeviceHardwareInformation = deviceHardwareInformation;
            IsConnected = isConnected;
        }

        public DeviceHardwareInformation DeviceHardwareInformation { get; private set; }

        public bool IsConnected { get; private set; }
    }
}
