/*
 * Disabled is zero, so a default-initialized mode is Disabled.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    public enum MemorySpifiMode
    {
        Disabled,

        Enabled
    }
}
