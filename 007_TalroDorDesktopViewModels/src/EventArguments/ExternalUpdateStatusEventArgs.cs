/*
 * Event data that pairs a Zigbee address string and a sender with three independent error flags,
 * for headband, bandolier and host device; the constructor sets all five values and none of them
 * can change afterwards.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class ExternalUpdateStatusEventArgs : EventArgs
    {
        public ExternalUpdateStatusEventArgs(object sender, string zigbeeAddress, bool headbandError, bool bandolierError, bool hostDeviceError)
        {
            ZigbeeAddress = zigbeeAddress;
            HeadbandError = headbandError;
            BandolierError = bandolierError;
            HostDeviceError = hostDeviceError;
            Sender = sender;
        }

        public bool HeadbandError { get; }
        public bool BandolierError { get; }
        public bool HostDeviceError { get; }
        public object Sender { get; }
        public string ZigbeeAddress { get; }
    }
}
