/*
 * Reports the error and battery state of one device, found by its Zigbee address, as a set of
 * independent flags.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class DeviceGameStatusUpdate
    {
        public DeviceGameStatusUpdate() { }

        public DeviceGameStatusUpdate(string zigbeeAddress,
                                      bool hasHeadbandError,
                                      bool hasBandolierError,
                                      bool hasHostDeviceError,
                                      bool hasLowBattery)
        {
            ZigbeeAddress = zigbeeAddress;
            HasHeadbandError = hasHeadbandError;
            HasBandolierError = hasBandolierError;
            // The hasHostDeviceError argument is stored under the shorter property name
            // HasHostError.
            HasHostError = hasHostDeviceError;
            HasLowBattery = hasLowBattery;
        }

        public string ZigbeeAddress { get; set; }
        public bool HasHeadbandError { get; set; }
        public bool HasBandolierError { get; set; }
        public bool HasHostError { get; set; }
        public bool HasLowBattery { get; set; }
    }
}
