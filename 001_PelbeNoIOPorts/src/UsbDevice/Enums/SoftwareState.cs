namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// Application is 0, which matches SendServerReset's default argument.
    /// </summary>
    public enum SoftwareState
    {
        Application,

        Bootloader
    }
}
