/*
 * Describes a newly connected USB device by its software information and up to two communicators,
 * serial and HID. The device kind follows only from which communicator is non-null, so IsComDevice
 * and IsHidDevice can both be true, or both false, at once.
 */
using System;
using PelbeNo.IO.Ports.UsbDevice.Hid;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class UsbDeviceConnectedEventArgs : EventArgs
    {
        public UsbDeviceConnectedEventArgs(IDeviceSoftwareInformation deviceSoftwareInformation,  ISerialPortCommunicator serialPortCommunicator, IUsbHidCommunicator hidCommunicator)
        {
            DeviceSoftwareInformation = deviceSoftwareInformation;
            SerialPortCommunicator = serialPortCommunicator;
            HidCommunicator = hidCommunicator;
        }

        public IDeviceSoftwareInformation DeviceSoftwareInformation { get; private set; }

        public IUsbHidCommunicator HidCommunicator { get; }

        public bool IsComDevice => SerialPortCommunicator != null;

        public bool IsHidDevice => HidCommunicator != null;

        public ISerialPortCommunicator SerialPortCommunicator { get; }
    }
}
