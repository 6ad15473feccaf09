/*
 * Identifies a disconnected device by its software information, passed to the constructor and
 * exposed read-only as DeviceInformation.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class UsbDeviceDisconnectedEventArgs : EventArgs
    {
        public UsbDeviceDisconnectedEventArgs(IDeviceSoftwareInformation deviceInformation)
        {
            DeviceInformation = deviceInformation;
        }

        public IDeviceSoftwareInformation DeviceInformation { get; private set; }
    }
}
