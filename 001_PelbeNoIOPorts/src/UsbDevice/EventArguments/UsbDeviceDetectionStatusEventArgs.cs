/*
 * Carries a single UsbDeviceDetectionStatus value, given at construction and exposed read-only as
 * Status, to detection-status handlers.
 */
using System;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class UsbDeviceDetectionStatusEventArgs : EventArgs
    {
        public UsbDeviceDetectionStatusEventArgs(UsbDeviceDetectionStatus usbDeviceDetectionStatus)
        {
            Status = usbDeviceDetectionStatus;
        }

        public UsbDeviceDetectionStatus Status { get; private set; }
    }
}
