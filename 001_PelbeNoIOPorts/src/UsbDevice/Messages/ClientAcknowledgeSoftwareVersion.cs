using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// The struct representing a client acknowledge software version response
    /// </summary>
    /// <seealso cref="BaseClientAcknowledgeVersion" />
    public class ClientAcknowledgeSoftwareVersion : BaseClientAcknowledgeVersion, IDeviceSoftwareInformation
    {
        private readonly string _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAcknowledgeSoftwareVersion"/> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientAcknowledgeSoftwareVersion(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeDeviceSoftwareVersion, comPort, data)
        {
            // Both start empty so that replies with no version lines still leave non-null values,
            // except for the boot-image case below.
            SoftwareVersion = string.Empty;
            BootloaderVersion = string.Empty;
            _message = GetMessage();
            var lines = _message.Split('\r').ToList();
            // Older firmware reports "Firmware" or "Hardware" lines and no "Loader" line; its
            // device type is taken from the whole message before the per-line loop runs.
            if (IsOldDeviceVersion)
            {
                AssignOldDeviceType(_message);
            }

            foreach (var line in lines)
            {
                if (IsOldDeviceVersion)
                {
                    // These two types print a "Software Version:" line split at ':'. The continue
                    // skips the "Firmware" check for that line, so this value is not overwritten.
                    if (DeviceType == DeviceType.IrTacticalGun || DeviceType == DeviceType.StressX)
                    {
                        if (line.Contains("Software Version"))
                        {
                            SoftwareVersion = VersionValidationUtility.ParseVersion(line, ":");
                            continue;
                        }
                    }

                    // Other old devices get their version from a "Firmware" line split at '.'. If
                    // several such lines appear, the last one wins.
                    if (line.Contains("Firmware"))
                    {
                        SoftwareVersion = VersionValidationUtility.ParseVersion(line, ".");
                    }
                }
                else
                {
                    AssignConsoleVersionInfo(line);
                }
            }

            // A boot image reports no application version, so the version is cleared to null even
            // if a value was parsed above.
            if (_message.Contains("Core_Boot") || _message.Contains("SensorCore_Boot"))
            {
                SoftwareVersion = null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the acknowledgment is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if a valid acknowledgment message was received; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValidAcknowledgement
        {
            get
            {
                // Substring markers for the known device names. A new device type needs its reply
                // text added here or it is rejected. Some entries are redundant, for example
                // "Vest" already covers "irVest".
                return _message.Contains("Vest")
                       || _message.Contains("irVest")
                       || _message.Contains("Vest_Adapter")
                       || _message.Contains("irm4")
                       || _message.Contains("IR Tactical Gun")
                       || _message.Contains("StressX")
                       || _message.Contains("irPistol")
                       || _message.Contains("irGamingPistol")
                       || _message.Contains("PGGun")
                       || _message.Contains("PG_Gun")
                       || _message.Contains("irHeadband")
                       || _message.Contains("Bandolier")
                       || _message.Contains("Domination")
                       || _message.Contains("Bell")
                       || _message.Contains("irTarget")
                       || _message.Contains("Respawn_Box")
                       || _message.Contains("RespawnPod")
                       || _message.Contains("Respawn_Pod")
                       || _message.Contains("Flashbang")
                       || _message.Contains("Aerial_Assault")
                       || _message.Contains("Aerial Assault")
                       || _message.Contains("Hero Blast")
                       || _message.Contains("PDW_980")
                       || _message.Contains("(PDW 980)")
                       || _message.Contains("PDW_785")
                       || _message.Contains("(PDW 785)")
                       || _message.Contains("CO2_Fill")
                       || _message.Contains("Invictus")
                       || _message.Contains("Shotgun")
                       || _message.Contains("irSAW")
                       || _message.Contains("Valkyrie")
                       || _message.Contains("Core device type:");
            }
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        /// <exception cref="System.InvalidOperationException"></exception>
        public string Address
        {
            get { throw new System.InvalidOperationException(); }
        }

        /// <summary>
        /// Gets the channel.
        /// </summary>
        /// <value>
        /// The channel.
        /// </value>
        /// <exception cref="System.InvalidOperationException"></exception>
        public string Channel
        {
            get { throw new System.InvalidOperationException(); }
        }

        /// <summary>
        /// Gets a value indicating whether [is old device version].
        /// </summary>
        public bool IsOldDeviceVersion
        {
            // "Loader" anywhere in the reply marks the newer format, even when firmware or
            // hardware lines are also present.
            get { return !_message.Contains("Loader") && (_message.Contains("Firmware") || _message.Contains("Hardware")); }
        }

        /// <summary>
        /// Gets a value indicating whether [requires eeprom update].
        /// </summary>
        public bool RequiresEepromUpdate
        {
            get { return false; }
        }

        /// <summary>
        /// Determines whether the specified message buffer contains a valid core device type 
        /// </summary>
        /// <param name="messageBuffer">The message buffer.</param>
        /// <returns>
        ///   <c>true</c> if the specified message buffer is valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidCoreBootVersionMessage(string messageBuffer)
        {
            // Checks that the "Core device type:" line has been received up to its '\r', which
            // makes this usable on a buffer that is still filling.
            var index = messageBuffer.IndexOf("Core device type:", System.StringComparison.Ordinal);
            return index >= 0 && messageBuffer.Substring(index).Contains("\r");
        }
    }
}
