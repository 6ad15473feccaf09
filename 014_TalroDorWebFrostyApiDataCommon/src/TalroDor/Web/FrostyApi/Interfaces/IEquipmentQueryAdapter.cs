/*
 * Exposes a device's infrared, MAC, RS-485 and Zigbee addresses as read-only strings.
 */
namespace TalroDor.Web.FrostyApi.Interfaces
{
    public interface IEquipmentQueryAdapter
    {
        string InfraredAddress { get; }
        string MacAddress { get; }
        string Rs485Address { get; }
        string ZigbeeAddress { get; }
    }
}
