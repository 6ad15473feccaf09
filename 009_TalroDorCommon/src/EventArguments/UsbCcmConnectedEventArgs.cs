using System;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Common.EventArguments
{
    /// <summary>
    /// Carries the version and address details of a CCM that has connected over USB.
    /// </summary>
    public class UsbCcmConnectedEventArgs : EventArgs
    {
        public UsbCcmConnectedEventArgs(object sender, IDeviceSoftwareInformation deviceSoftwareInformation)
        {
            Sender = sender;
            // All three values are read from the software information at construction, so it must
            // not be null.
            ApplicationVersion = deviceSoftwareInformation.SoftwareVersion;
            BootloaderVersion = deviceSoftwareInformation.BootloaderVersion;
            ZigbeeAddress = deviceSoftwareInformation.Address;
        }

        public object Sender { get; }

        // A meaningless-outside-our-application value unique to each CCM, usually of the format 103/102
        public string ZigbeeAddress { get; }

        // A CCM application update is compared to this value to determine if the update is desired
        public string ApplicationVersion { get; }

        // A CCM loader update is compared to this value to determine if the update is desired
        public string BootloaderVersion { get; }
    }
}
