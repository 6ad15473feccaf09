/*
 * Wraps a STATUS reply and parses device details from its labelled lines each time a property is
 * read. The constructor caches the decoded text and marks the reply valid when it begins with
 * "STATUS", ignoring case. Properties call FindMessageValue, which returns null for a missing or
 * empty field, and then convert the result. DeviceType matches enum names and a set of known
 * device strings, ZigbeeChannel converts decimal to hex, and the numeric fields fall back to null
 * or 0. LocalId is the only mutable state and is never read from the reply; it stays 0 until
 * UpdateLocalId sets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientStatusResponse : DeviceMessage, IUsbArmoryDevice
    {
        #region Fields

        private readonly bool _isValidAcknowledgement;

        private readonly string _message;

        #endregion

        #region Constructors

        public ClientStatusResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientStatusResponse, comPort, data)
        {
            _message = GetMessage();
            _isValidAcknowledgement = _message.StartsWith("STATUS", System.StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region Properties

        public override bool IsValidAcknowledgement
        {
            get
            {
                return _isValidAcknowledgement;
            }
        }

        public DeviceType DeviceType
        {
            get
            {
                var deviceString = FindMessageValue("Device:");
                if (deviceString == null)
                {
                    return DeviceType.Unknown;
                }

                // Lower-casing and removing spaces turns " irSAW" into "irsaw". Enum.TryParse then
                // matches member names ignoring case, and it also accepts plain numbers.
                deviceString = deviceString.ToLower().Replace(" ", string.Empty);
                DeviceType type;
                if (Enum.TryParse(deviceString, true, out type))
                {
                    return type;
                }

                // Strings that are not member names fall through to these comparisons, which use
                // the lower-cased, space-free form. For example, "PDW_785" maps to
                // PrecisionDecisionWeapon, and anything unmatched maps to Unknown.
                if (deviceString.Equals("bandolier", System.StringComparison.OrdinalIgnoreCase))
                {
                    return DeviceType.IrBandolier;
                }

                if (deviceString == "irgamingpistol")
                {
                    return DeviceType.IrGamingPistol;
                }

                if (deviceString == "irgamingpistol_785nm")
                {
                    return DeviceType.IrGamingPistol785nm;
                }
                if (deviceString == "domination")
                {
                    return DeviceType.Domination;
                }

                if (deviceString == "pdw_980" || deviceString == "pdw_785")
                {
                    return DeviceType.PrecisionDecisionWeapon;
                }

                if (deviceString == "invictus")
                {
                    return DeviceType.Invictus;
                }

                if (deviceString == "valkyrie")
                {
                    return DeviceType.Valkyrie;
                }

                if (deviceString == "shotgun")
                {
                    return DeviceType.Shotgun;
                }

                if (deviceString == "irsaw")
                {
                    return DeviceType.IrSAW;
                }

                if (deviceString == "core_bell")
                {
                    return DeviceType.IRBellWithAmmo;
                }

                return DeviceType.Unknown;
            }
        }

        public string ZigbeeId
        {
            get
            {
                var value = FindMessageValue("Zigbee ID:");
                // Colons are removed from the value, so "AB:CD" becomes "ABCD"; a missing field
                // stays null.
                return value?.Replace(":", string.Empty);
            }
        }

        public string ZigbeeChannel
        {
            get
            {
                var terminalChannel = FindMessageValue("Zigbee Channel:");
                // Converts decimal to hex, so "15" becomes "0F". Null or unrecognised text passes
                // through unchanged, including values with spaces.
                return TermainlChannelToHex(terminalChannel);
            }
        }

        private string TermainlChannelToHex(string terminalChannel)
        {
            switch (terminalChannel)
            {
                case "12": return "0C";
                case "13": return "0D";
                case "14": return "0E";
                case "15": return "0F";
                case "16": return "10";
                case "17": return "11";
                case "18": return "12";
                case "19": return "13";
                case "20": return "14";
                case "21": return "15";
                case "22": return "16";
                case "23": return "17";
                default: return terminalChannel;
            }
        }

        public string ShortRangeRadioFrequencyId
        {
            get
            {
                var zigbeeId = FindMessageValue("SRRF ID:");
                // "0" and "00000000" are reported as null, the same as a missing field.
                return !(zigbeeId == "0" || zigbeeId == "00000000") ? zigbeeId : null;
            }
        }

        public string ApplicationVersion
        {
            get { return FindMessageValue("Application:"); }
        }

        public string LoaderVersion
        {
            get { return FindMessageValue("Loader:"); }
        }

        public string CommVersion
        {
            get { return FindMessageValue("Comm:"); }
        }

        public string FileVersion
        {
            get { return FindMessageValue("File Version:"); }
        }

        public string AudioVersion
        {
            get { return FindMessageValue("Audio Version:"); }
        }

        public string MacAddress
        {
            // Always null; the reply is not searched for it.
            get { return null; }
        }

        public long? Mileage
        {
            get
            {
                long mileage;
                // Null when the field is missing or not a whole number, since long.TryParse fails
                // on null.
                return long.TryParse(FindMessageValue("Mileage:"), out mileage) ? mileage : (long?)null;
            }
        }

        public short LocalId { get; private set; }

        public void UpdateLocalId(short localId)
        {
            LocalId = localId;
        }

        public int PulseLength
        {
            get
            {
                int value;
                // Returns 0 when the field is missing or not numeric.
                return !int.TryParse(FindMessageValue("785nm pulse length(ms):"), out value) ? 0 : value;
            }
        }

        public bool Has785NanoMeterLaser
        {
            get
            {
                var irModule = FindMessageValue("IR module:");
                // True only when the "IR module:" value contains "785nm" with that exact case.
                return !string.IsNullOrEmpty(irModule) && irModule.Contains("785nm");
            }
        }

        #endregion

        private string FindMessageValue(string value)
        {
            int index = _message.IndexOf(value, System.StringComparison.InvariantCultureIgnoreCase);
            if (index < 0)
            {
                return null;
            }

            index += value.Length;
            // endIndex is the value's length up to the next carriage return. A missing '\r' makes
            // it negative and an empty value makes it 0; both return null. For "Loader:1.2\r" the
            // result is "1.2".
            int endIndex = _message.IndexOf('\r', index) - index;
            if (endIndex < 1)
            {
                return null;
            }

            return _message.Substring(index, endIndex);
        }
    }
}
