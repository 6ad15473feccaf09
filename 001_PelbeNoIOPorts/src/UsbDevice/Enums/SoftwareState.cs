namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// Application is 0, which matches SendServerReset's default argument.
    /// </summary>
    public enum SoftwareState
    {
        Application,

        Bootloader,

        // Other names the callers reset with: "reset 0" restarts the application, "reset 1"
        // enters the boot loader.
        Normal = Application,
        ApplicationMode = Application,
        Program = Application,
        Unspecified = Application,
        Main = Application,
        AppBootLoadMode = Bootloader
    }
}
