/*
 * Exposes a received HID message only as its raw bytes.
 */
namespace PelbeNo.IO.Ports.UsbDevice
{
    public interface IUsbHidMessage
    {
        byte[] RawMessage { get; }
    }
}
