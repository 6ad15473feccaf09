/*
 * Builds file-system locations relative to the running application's base directory. Device
 * firmware folders sit under Devices, then the device folder, then Bootloader or Software, below
 * the base directory, and are created when asked for. Mission videos are only looked up, never
 * created, in Data/Mission Videos one level above the base directory. A device type with no folder
 * name, a missing parent or a missing video directory each produce an empty string in place of a
 * path.
 */
using System;
using System.IO;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public static class DevicePathUtility
    {
        /// <summary>
        /// Read from the current AppDomain on each use, so paths follow whatever base directory the
        /// process runs from.
        /// </summary>
        private static string BaseDirectory => AppDomain.CurrentDomain.BaseDirectory;

        private const string Bootloader = "Bootloader";
        private const string Software = "Software";
        private const string Devices = "Devices";
        private const string Data = "Data";
        private const string MissionVideos = "Mission Videos";

        /// <summary>
        /// Example: GetSoftwarePath(DeviceType.IrM4r2) returns the base directory joined with
        /// Devices, irM4r2 and Software, creating that folder if needed.
        /// GetBootloaderPath(DeviceType.Unknown) returns an empty string and creates nothing.
        /// </summary>
        public static string GetBootloaderPath(DeviceType deviceType) => BuildDeviceTypePath(deviceType, Bootloader);
        public static string GetSoftwarePath(DeviceType deviceType) => BuildDeviceTypePath(deviceType, Software);

        private static string BuildDeviceTypePath(DeviceType deviceType, string targetPath)
        {
            var deviceTypeFolderName= GetDeviceDirectory(deviceType);
            // Checked first because Path.Combine skips empty segments. Without this check, an
            // unmapped type would create a Software or Bootloader folder directly under Devices.
            if (string.IsNullOrEmpty(deviceTypeFolderName))
            {
                return string.Empty;
            }

            var path = Path.Combine(BaseDirectory, Devices, deviceTypeFolderName, targetPath);
            // Calling either public getter creates the folder as a side effect, so callers receive
            // a directory that exists.
            CreateDirectoryIfNotExists(path);
            return path;
        }

        private static void CreateDirectoryIfNotExists(string path)
        {
            // Directory.CreateDirectory also creates missing parents such as Devices and does
            // nothing for an existing folder. The Exists check only avoids that call.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        private static string GetDeviceDirectory(DeviceType deviceType)
        {
            // Folder names are fixed strings whose spelling and casing differ from the enum names;
            // for example, CalnoNexGun maps to PGGun and Co2Filler maps to CO2_Fill. Changing one
            // moves where firmware is read and written. Types not listed, such as Unknown, fall to
            // the default.
            switch (deviceType)
            {
                case DeviceType.CalnoNexGun:
                    return "PGGun";
                case DeviceType.Valkyrie:
                    return "Valkyrie";
                case DeviceType.IrVest:
                    return "IrVest";
                case DeviceType.StressX:
                    return "StressX";
                case DeviceType.IrM4:
                    return "irM4";
                case DeviceType.IrM4r2:
                    return "irM4r2";
                case DeviceType.IrM4r2_785nm:
                    return "irM4r2_785nm";
                case DeviceType.IrPistol:
                    return "irPistol";
                case DeviceType.IrPistolGaming:
                    return "irPistolGaming";
                case DeviceType.IrPistol_785nm:
                    return "irPistol_785nm";
                case DeviceType.IrPistolGaming_785nm:
                    return "irPistolGaming_785nm";
                case DeviceType.IrHeadband:
                    return "irHeadband";
                case DeviceType.IrBandolier:
                    return "irBandolier";
                case DeviceType.Ccm:
                    return "Ccm";
                case DeviceType.IrTargetWireless:
                    return "irTargetWireless";
                case DeviceType.DominationTube:
                    return "DominationTube";
                case DeviceType.AssaultPod:
                    return "AssaultPod";
                case DeviceType.RespawnBox:
                    return "RespawnBox";
                case DeviceType.RespawnPod:
                    return "RespawnPod";
                case DeviceType.Bell:
                    return "Bell";
                case DeviceType.BellCore:
                    return "Bell_Core";
                // IrTargetWired and V2ConsoleDevice share one folder, so both see the same
                // firmware files.
                case DeviceType.IrTargetWired:
                case DeviceType.V2ConsoleDevice:
                    return "irTargetWired";
                case DeviceType.HeroBlast:
                    return "HeroBlast";
                case DeviceType.IrSMG:
                    return "irSMG";
                case DeviceType.Invictus:
                    return "Invictus";
                case DeviceType.IrHandGrenade:
                    return "irGrenade";
                case DeviceType.Co2Filler:
                    return "CO2_Fill";
                case DeviceType.IrShotgun:
                    return "irShotgun";
                case DeviceType.IrSAW:
                    return "irSAW";
                default:
                    return string.Empty;
            }
        }

        public static bool VideoExists(GameModeType gameModeType)
        {
            var path = GetVideoPath(gameModeType);

            // Short-circuits on an empty path, which GetVideoPath returns when the video directory
            // or the parent directory is missing.
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        public static string GetVideoPath(GameModeType gameModeType)
        {
            var directory = GetMissionVideoDiretory();
            if (string.IsNullOrEmpty(directory))
            {
                return string.Empty;
            }

            var fileName = GetVideoFileNameOf(gameModeType);
            return Path.Combine(directory, fileName);
        }

        private static string GetParentOfBaseDirectory()
        {
            var directoryInfo = new DirectoryInfo(BaseDirectory);
            // Parent is null at a file-system root, which gives an empty string here.
            return directoryInfo.Parent?.FullName ?? string.Empty;
        }

        /// <summary>
        /// The file name is the enum member name plus .mp4. For a value with no named member,
        /// Enum.GetName returns null and the result is just ".mp4".
        /// </summary>
        private static string GetVideoFileNameOf(GameModeType gameModeType) => Enum.GetName(typeof(GameModeType), gameModeType) + ".mp4";

        private static string GetMissionVideoDiretory()
        {
            var parentOfBaseDirectory = GetParentOfBaseDirectory();
            if (string.IsNullOrEmpty(parentOfBaseDirectory))
            {
                return string.Empty;
            }

            var missionVideoDirectoryPath = Path.Combine(parentOfBaseDirectory, Data, MissionVideos);
            // Unlike the device folders, this directory is never created; if it is absent, an
            // empty string is returned.
            if (!Directory.Exists(missionVideoDirectoryPath))
            {
                return string.Empty;
            }

            return missionVideoDirectoryPath;
        }
    }
}
