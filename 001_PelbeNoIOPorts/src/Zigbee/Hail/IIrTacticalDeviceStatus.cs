/*
 * Read-only shot and magazine counts for one device, keyed by its unsigned 32-bit DeviceId.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public interface IIrTacticalDeviceStatus
    {
        uint DeviceId { get; }
        short ShotCount { get; }
        short GunMagAmount { get; }
        short CO2MagAmount { get; }
    }
}
