/*
 * Event data that carries one IUsbArmoryDevice. It is set in the constructor and cannot be changed
 * by consumers afterwards.
 */
namespace TalroDor.Windows.ViewModels.EventArguments
{
    using System;

    using PelbeNo.IO.Ports.UsbDevice;

    public class UsbArmoryDeviceEventArgs : EventArgs
    {
        public UsbArmoryDeviceEventArgs(IUsbArmoryDevice usbArmoryDevice)
        {
            UsbArmoryDevice = usbArmoryDevice;
        }

        public IUsbArmoryDevice UsbArmoryDevice { get; private set; }
    }
}
