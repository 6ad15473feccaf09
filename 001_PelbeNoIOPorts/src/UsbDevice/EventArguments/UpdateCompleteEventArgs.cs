/*
 * Signals the end of an update, carrying the device's software information and an IsUpdating flag,
 * both fixed when the instance is constructed.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class UpdateCompleteEventArgs : EventArgs
    {
        public UpdateCompleteEventArgs(IDeviceSoftwareInformation deviceInformation, bool isUpdating)
        {
            DeviceInformation = deviceInformation;
            IsUpdating = isUpdating;
        }

        public IDeviceSoftwareInformation DeviceInformation { get; private set; }
        public bool IsUpdating { get; private set; }
    }
}
