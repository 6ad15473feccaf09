/*
 * Reports a lost connection through three constructors. Each sets the device type plus exactly one
 * of a HID communicator, a TCP communicator or a COM port name.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Common.EventArguments
{
    public class DeviceConnectionLostEventArgs : EventArgs
    {
        public DeviceConnectionLostEventArgs(DeviceType deviceType, IUsbHidCommunicator usbHidCommunicator)
        {
            UsbHidCommunicator = usbHidCommunicator;
            DeviceType = deviceType;
        }

        public DeviceConnectionLostEventArgs(DeviceType deviceType, ITcpCommunicator tcpCommunicator)
        {
            TcpCommunicator = tcpCommunicator;
            DeviceType = deviceType;
        }

        public DeviceConnectionLostEventArgs(DeviceType deviceType, string comPort)
        {
            ComPort = comPort;
            DeviceType = deviceType;
        }

        /// <summary>
        /// Each flag tests only its own field. A null communicator or an empty port name therefore
        /// leaves all three flags false, and only one can be true.
        /// </summary>
        public bool IsComDevice => !string.IsNullOrEmpty(ComPort);
        public bool IsHidDevice => UsbHidCommunicator != null;
        public bool IsTcpDevice => TcpCommunicator != null;
        public IUsbHidCommunicator UsbHidCommunicator { get; private set; }
        public ITcpCommunicator TcpCommunicator { get; private set; }
        public string ComPort { get; private set; }
        public DeviceType DeviceType { get; private set; }
    }
}
