/*
 * Pairs an IUsbHidCommunicator with a connection flag; HidCommunicator raises it with IsConnected
 * false just before it disposes itself after a mode change or a read failure.
 */
using System;
using PelbeNo.IO.Ports.UsbDevice.Hid;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class HidDeviceConnectionEventArgs : EventArgs
    {
        public HidDeviceConnectionEventArgs(IUsbHidCommunicator communicator, bool isConnected)
        {
            Communicator = communicator;
            IsConnected = isConnected;
        }

        public IUsbHidCommunicator Communicator { get; private set; }

        public bool IsConnected { get; private set; }
    }
}
