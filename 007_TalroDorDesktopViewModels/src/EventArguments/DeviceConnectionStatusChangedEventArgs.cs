/*
 * Immutable payload reporting a device connection status together with the object that raised it.
 * Both values are set once in the constructor and cannot be changed afterwards.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class DeviceConnectionStatusChangedEventArgs : EventArgs
    {
        public DeviceConnectionStatusChangedEventArgs(object sender, DeviceConnectionStatus deviceConnectionStatus)
        {
            DeviceConnectionStatus = deviceConnectionStatus;
            Sender = sender;
        }

        public DeviceConnectionStatus DeviceConnectionStatus { get; private set; }
        public object Sender { get; private set; }        
    }
}
