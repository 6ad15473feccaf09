/*
 * Reports the outcome of a device-type lookup: a success flag and the DeviceType found, both set
 * once in the constructor and never changed.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class DeviceTypeFindCompleteEventArgs : EventArgs
    {
        public DeviceTypeFindCompleteEventArgs(bool success, DeviceType deviceType)
        {
            Success = success;
            DeviceType = deviceType;
        }

        public bool Success { get; private set; }

        public DeviceType DeviceType { get; private set; }
    }
}
