/*
 * Values 1 to 5 are the Win32 CreateFile creation-disposition codes.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    public enum ECreationDisposition : uint
    {
        New = 1,
        CreateAlways = 2,
        OpenExisting = 3,
        OpenAlways = 4,
        TruncateExisting = 5
    }
}
