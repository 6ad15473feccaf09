/*
 * Holds the version details a device reports and supplies the parsers that derived acknowledgement
 * classes run over the reply text. AssignOldDeviceType looks at the whole reply of an older device
 * and picks DeviceType from substrings. AssignConsoleVersionInfo takes one line per call and
 * routes it to a single property by the first keyword that line contains, mostly storing what
 * VersionValidationUtility.ParseVersion returns for the ':' separator. Each call overwrites what
 * it sets, so the order in which lines are fed decides the final IsInBootloader value and whether
 * a later device line may still change DeviceType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Base for version acknowledgements; it never counts as valid by itself, and its properties
    /// are set only by the protected parsers or by derived classes.
    /// </summary>
    public class BaseClientAcknowledgeVersion : DeviceMessage
    {
        /// <summary>
        /// Protected, so only derived message types are built; the message id, port name and raw
        /// bytes go straight to DeviceMessage.
        /// </summary>
        protected BaseClientAcknowledgeVersion(UsbDeviceMessageType id, string comPort, IEnumerable<byte> data) : base(id, comPort, data)
        {
        }

        #region Public properties

        public DeviceType DeviceType { get; protected set; }

        public string SoftwareVersion { get; protected set; }

        public string BootloaderVersion { get; protected set; }

        public string ComProcessorVersion { get; protected set; }

        public string ComProcessorBootloaderVersion { get; protected set; }

        public string AudioVersion { get; protected set; }

        public string GraphicsApplicationVersion { get; protected set; }

        public string GraphicsBootloaderVersion { get; protected set; }

        public string GraphicsImageVersion { get; protected set; }

        public string CANModemVersion { get; protected set; }

        public string Hardware { get; protected set; }

        /// <summary>
        /// Set by both the Application and the Loader lines, so whichever of the two comes later in
        /// the reply decides the final value.
        /// </summary>
        public bool IsInBootloader { get; protected set; }

        /// <summary>
        /// True only when the IR module line's parsed value contains the exact, case-sensitive text
        /// "785nm".
        /// </summary>
        public bool Has785NanoMeterLaser { get; protected set; }

        public override bool IsValidAcknowledgement => false;

        #endregion

        #region Private methods

        /// <summary>
        /// Maps the value ParseVersion extracts with the ':' separator to a DeviceType by exact,
        /// case-sensitive match. Several spellings (with underscores, spaces or a leading number)
        /// give the same type, e.g. "PG_Gun" and "PGGun" both give PGGun, and any unlisted text
        /// gives InvalidDevice.
        /// </summary>
        private DeviceType ParseConsoleDeviceType(string deviceMessage)
        {
            switch (VersionValidationUtility.ParseVersion(deviceMessage, ":"))
            {
                case "irVest":
                    return DeviceType.irVest;
                case "irm4r2_785nm":
                    return DeviceType.irm4r2_785nm;
                case "irm4":
                    return DeviceType.irm4;
                case "irm4r2":
                    return DeviceType.irm4r2;
                case "irGamingPistol_785nm":
                    return DeviceType.irGamingPistol785nm;
                case "irPistol_785nm":
                    return DeviceType.irPistol785nm;
                case "irPistol":
                    return DeviceType.irPistol;
                case "irGamingPistol":
                    return DeviceType.irGamingPistol;
                case "StressX":
                    return DeviceType.StressX;
                case "PG_Gun":
                case "PGGun":
                    return DeviceType.PGGun;
                case "Valkyrie":
                    return DeviceType.Valkyrie;
                case "irHeadband":
                    return DeviceType.irHeadband;
                case "Bandolier":
                    return DeviceType.Bandolier;
                case "Domination":
                    return DeviceType.Domination;
                case "Aerial_Assault":
                case "Aerial Assault":
                    return DeviceType.AerialAssault;
                case "Respawn_Box":
                    return DeviceType.RespawnBox;
                case "RespawnPod":
                case "Respawn_Pod":
                    return DeviceType.RespawnPod;
                case "Bell":
                    return DeviceType.Bell;
                case "48 (Core Bell)":
                    return DeviceType.CoreBell;
                case "irTarget":
                case "irTargetWireless":
                    return DeviceType.irTarget;
                case "Hero Blast":
                    return DeviceType.HeroBlast;
                case "42 (PDW 980)":
                case "43 (PDW 785)":
                case "PDW_980":
                case "PDW_785":
                    return DeviceType.PDW;
                case "Invictus":
                case "47 (Invictus)":
                    return DeviceType.Invictus;
                case "Flashbang":
                    return DeviceType.Flashbang;
                case "CO2_Fill":
                    return DeviceType.CO2_Fill;
                case "53 (Shotgun)":
                case "Shotgun":
                    return DeviceType.Shotgun;
                case "irSAW":
                case "55 (irSAW)":
                    return DeviceType.irSAW;
                case "Core":
                    return DeviceType.CoreConsole;
                case "SensorCore":
                    return DeviceType.SensorCoreConsole;
                case "4294967295 (INVALID)":        // If we have a console running previous firmware (SDK < 6.5) and then they updated to a console 
                    return DeviceType;              //  with SDK 6.5.x, the version message gets reported incorrectly.  We fix that error here...
                case "SensorCore_irHeadband":
                case "52 (SensorCore irHeadband)":
                    return DeviceType.SensorCoreIrHeadband;
                default:
                    return DeviceType.InvalidDevice;
            }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Used for older devices that name their type as a text prefix. Contains is ordinal and
        /// case-sensitive and the tests run in order, so "Vest_Adapter" must be checked before
        /// "Vest", which it also contains. For example, a reply starting "Vest_1.0.9E60B" gives
        /// VestIr, and a reply matching none of the four words gives InvalidDevice.
        /// </summary>
        protected void AssignOldDeviceType(string deviceMessage)
        {
            if (deviceMessage.Contains("Vest_Adapter"))
            {
                DeviceType = DeviceType.VestAdapter;
                return;
            }

            if (deviceMessage.Contains("Vest"))
            {
                DeviceType = DeviceType.VestIr;
                return;
            }

            if (deviceMessage.Contains("Gun"))
            {
                DeviceType = DeviceType.Gun;
                return;
            }

            if (deviceMessage.Contains("StressX"))
            {
                DeviceType = DeviceType.StressX;
                return;
            }

            DeviceType = DeviceType.InvalidDevice;
        }

        /// <summary>
        /// Handles one reply line per call and stops at the first keyword found, so keyword order
        /// matters: a line containing several keywords updates only the earliest matching property,
        /// and a line with none changes nothing.
        /// </summary>
        protected void AssignConsoleVersionInfo(string message)
        {
            // Both spellings are needed because the case-sensitive check for "Device" does not
            // match the lowercase "device" in "Core device type".
            if (message.Contains("Device") || message.Contains("Core device type"))
            {
                // DeviceType is re-parsed only while it is still InvalidDevice or one of the two
                // generic console types; a more specific type set earlier is kept. For example, a
                // line parsing to "Core" sets CoreConsole, and a later line parsing to "irVest"
                // can still refine it to irVest.
                var flawedDeviceType = DeviceType == DeviceType.InvalidDevice || DeviceType == DeviceType.CoreConsole || DeviceType == DeviceType.SensorCoreConsole;
                DeviceType = flawedDeviceType ? ParseConsoleDeviceType(message) : DeviceType;
                return;
            }

            if (message.Contains("Application"))
            {
                SoftwareVersion = VersionValidationUtility.ParseVersion(message, ":");

                //  e.g
                //  Application version: 20818-v1.0.0-M-local
                IsInBootloader = !message.Contains("*");
                return;
            }

            if (message.Contains("Loader"))
            {
                BootloaderVersion = VersionValidationUtility.ParseVersion(message, ":");

                //  e.g
                //  Loader version: 20818-v1.0.0-M-local*
                IsInBootloader = message.Contains("*");
                return;
            }

            // "CommBL" is tested before "Comm" because every CommBL line also contains "Comm" and
            // would otherwise be stored as the processor version.
            if (message.Contains("CommBL"))
            {
                ComProcessorBootloaderVersion = VersionValidationUtility.ParseVersion(message, ":");
                return;
            }

            if (message.Contains("Comm"))
            {
                ComProcessorVersion = VersionValidationUtility.ParseVersion(message, ":");
                return;
            }

            if (message.Contains("File") || message.Contains("Graphics Image"))
            {
                GraphicsImageVersion = VersionValidationUtility.ParseVersion(message, ":");
                return;
            }

            if (message.Contains("Graphics Version"))
            {
                GraphicsApplicationVersion = VersionValidationUtility.ParseVersion(message, ":");
                return;
            }

            if (message.Contains("GraphicsBL Version"))
            {
                GraphicsBootloaderVersion = VersionValidationUtility.ParseVersion(message, ":");
                return;
            }

            if (message.Contains("CAN modem Version"))
            {
                CANModemVersion = VersionValidationUtility.ParseVersion(message, ":");
                return;
            }

            if (message.Contains("Audio"))
            {
                AudioVersion = VersionValidationUtility.ParseVersion(message, ":");
                return;
            }

            // Only the flag is kept; the parsed module version itself is not stored.
            if (message.Contains("IR module"))
            {
                Has785NanoMeterLaser = VersionValidationUtility.ParseVersion(message, ":").Contains("785nm");
                return;
            }

            if (message.Contains("Hardware:"))
            {
                // Skips a line that is just "Hardware:" with nothing after it; otherwise
                // everything after the first ':' is trimmed and stored, e.g. "Hardware: Rev 2 "
                // gives "Rev 2".
                if (message.Length > "Hardware:".Length)
                {
                    Hardware = message.Substring((message.IndexOf(":", System.StringComparison.Ordinal)) + 1).Trim();
                }

                return;
            }
        }

        #endregion
    }
}
