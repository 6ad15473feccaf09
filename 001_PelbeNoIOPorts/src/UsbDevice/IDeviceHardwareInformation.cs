/*
 * Read-only USB identifiers for a device, each exposed as a string.
 */
namespace PelbeNo.IO.Ports.UsbDevice
{
    public interface IDeviceHardwareInformation
    {
        string VendorId { get; }

        string ProductId { get; }

        string SerialNumber { get; }

        string DeviceId { get; }
    }
}
