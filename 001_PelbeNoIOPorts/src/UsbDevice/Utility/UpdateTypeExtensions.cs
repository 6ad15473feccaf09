/*
 * Chooses an UpdateType for a file path by lower-casing it and checking which extension text it
 * contains anywhere, not only at the end. A null or empty path gives Unknown, and any path with no
 * match gives MasterFirmware.
 */
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public static class UpdateTypeExtensions
    {
        public static UpdateType FindUpdateTypeFromPath(DeviceType deviceType, string path)
        {
            if (string.IsNullOrEmpty(path))
                return UpdateType.Unknown;

            var pathLower = path.ToLower();

            // For HID_Graphics devices, .gcga, .gcgb and .gcgi are checked before the general
            // extensions below; other device types skip these checks, so such paths fall through
            // to MasterFirmware.
            if (deviceType == DeviceType.HID_Graphics)
            {
                if (pathLower.Contains(".gcga"))
                    return UpdateType.HID_Graphics_App;
                if (pathLower.Contains(".gcgb"))
                    return UpdateType.HID_Graphics_Boot;
                if (pathLower.Contains(".gcgi"))
                    return UpdateType.HID_Graphics_Inactive;
            }

            if (pathLower.Contains(".gcmi") || pathLower.Contains(".hba") || pathLower.Contains(".gca")) //Byte codes, server-side code, and device_tree files
                return UpdateType.ResolutionSpecific;

            if (pathLower.Contains(".gcmb"))
                return UpdateType.DeviceBootloader;

            return UpdateType.MasterFirmware;
        }
    }
}
