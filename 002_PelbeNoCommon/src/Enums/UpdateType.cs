namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Unknown is zero, so an unset value reads as Unknown; the other members follow in declaration
    /// order.
    /// </summary>
    public enum UpdateType
    {
        Unknown,
        MainBootloader,
        MainApplication,
        GraphicsBootloader,
        GraphicsApplication,
        GraphicsImage,
        AudioImage,

        // Members the other parts use; numbers after those already given.
        DeviceBinaryPackage = 7,
        DeviceBootloader = 8,
        HID_Graphics_App = 9,
        HID_Graphics_Boot = 10,
        HID_Graphics_Inactive = 11,
        MasterFirmware = 12,
        ResolutionSpecific = 13,
    }
}
