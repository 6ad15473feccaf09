/*
 * Event data holding a USB armory device and its sender. The constructor also passes localId, 0 by
 * default, to the device's UpdateLocalId.
 */
using System;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Common.EventArguments
{
    public class ArmoryDeviceStatusRetrievedEventArgs : EventArgs
    {
        public ArmoryDeviceStatusRetrievedEventArgs(object sender, IUsbArmoryDevice usbArmoryDevice, short localId = 0)
        {
            Sender = sender;
            UsbArmoryDevice = usbArmoryDevice;
            // Runs on the passed device itself, so a null device throws. For
            // EthernetCcmFoundEventArgs this call does nothing.
            UsbArmoryDevice.UpdateLocalId(localId);
        }

        public object Sender { get; }

        public IUsbArmoryDevice UsbArmoryDevice { get; }
    }
}
