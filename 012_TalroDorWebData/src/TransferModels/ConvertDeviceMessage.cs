/*
 * Names a device by Zigbee address and the device types to convert it from and to.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class ConvertDeviceMessage
    {
        public DeviceType FromDeviceType { get; set; }

        public DeviceType ToDeviceType { get; set; }

        public string ZigbeeAddress { get; set; }
    }
}
