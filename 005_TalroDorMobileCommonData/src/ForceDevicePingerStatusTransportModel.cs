/*
 * Pushes a forced status update for one host device, found by HostAddress. Most flags are
 * nullable, so a sender can leave them unset, while HasLoadingError always carries true or false.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class ForceDevicePingerStatusTransportModel
    {
        public string HostAddress { get; set; }
        public DeviceConnectionStatus? Status { get; set; }
        public bool? HasError { get; set; }
        public bool HasLoadingError { get; set; }
        public bool? HasLowBattery { get; set; }
        public bool? HasLowBatteryHeadband { get; set; }
        public bool? HasLowBatteryVest { get; set; }
        public bool? HasCommunicationError { get; set; }
        public bool? HasHeadbandError { get; set; }
        public bool? HasVestError { get; set; }
        public string HostDeviceVersion { get; set; }
    }
}
