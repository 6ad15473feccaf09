/*
 * A disposable HID link that raises events on a lost connection and on each received message, and
 * switches between HID and keyboard modes.
 */
using System;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;

namespace PelbeNo.IO.Ports.UsbDevice
{
    public interface IUsbHidCommunicator : IDisposable
    {
        event EventHandler<HidDeviceConnectionEventArgs> LostPortConnection;
        event Action<IUsbHidMessage> MessageReceived;
        
        void ChangeToHidMode();
        void ChangeToKeyboardMode();
    }
}
