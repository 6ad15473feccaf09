/*
 * Carries raw string fields that describe a newly built device: firmware versions, build time,
 * device type, RFID mode, hardware addresses and work orders. It exposes parsed views of those
 * strings and implements IEquipmentQueryAdapter. Each parsed property is recomputed from its
 * string on every read, so changing a string changes the parsed value at once. Enum strings that
 * fail to parse fall back to a default value, and a tick string that fails to parse falls back to
 * the current time.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using TalroDor.Web.Data.Interfaces;

namespace TalroDor.Web.Data.Models
{
    public class NewProductRequest : IEquipmentQueryAdapter
    {
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Parsed through the ToVersionWithModifier extension each time it is read. The audio,
        /// bootloader, communication processor and graphics versions follow the same pattern.
        /// </summary>
        public Version ApplicationVersionParsed => ApplicationVersion.ToVersionWithModifier();

        public string AudioVersion { get; set; }

        public Version AudioVersionParsed => AudioVersion.ToVersionWithModifier();

        public string BootloaderVersion { get; set; }

        public Version BootloaderVersionParsed => BootloaderVersion.ToVersionWithModifier();

        public DateTime BuildDateTime
        {
            get
            {
                // A null, empty or non-numeric BuildDateTimeTicks yields DateTime.UtcNow, so the
                // result then differs on each read. A parsed value outside DateTime's tick range
                // makes the constructor throw ArgumentOutOfRangeException.
                if (!long.TryParse(BuildDateTimeTicks, out var ticks)) return DateTime.UtcNow;

                // Ticks are read as UTC; for example, "0" gives DateTime.MinValue with Kind Utc.
                return new DateTime(ticks, DateTimeKind.Utc);
            }
        }

        public string BuildDateTimeTicks { get; set; }

        public string CommunicationProcessorVersion { get; set; }

        public Version CommunicationProcessorVersionParsed
            => CommunicationProcessorVersion.ToVersionWithModifier();

        public string DeviceType { get; set; }

        public DeviceType DeviceTypeParsed
        {
            get
            {
                // Matching ignores case, and Enum.TryParse also accepts numeric strings, even
                // values the enum does not define. The enum is written with its full name because
                // the string property DeviceType hides the type name inside this class.
                if (!Enum.TryParse<DeviceType>(DeviceType, true, out var value)) return PelbeNo.Common.Enums.DeviceType.Unknown;

                return value;
            }
        }

        public string RfidMode { get; set; }

        public RfidMode RfidModeParsed
        {
            get
            {
                // Uses the same case-insensitive parse as DeviceTypeParsed and falls back to
                // RfidMode.Undefined. The enum is qualified because the string property RfidMode
                // hides its name.
                if (!Enum.TryParse<RfidMode>(RfidMode, true, out var value)) return PelbeNo.Common.Interfaces.RfidMode.Undefined;

                return value;
            }
        }

        public string GraphicsVersion { get; set; }

        public Version GraphicsVersionParsed => GraphicsVersion.ToVersionWithModifier();

        public string InfraredAddress { get; set; }

        public string MacAddress { get; set; }

        public string Rs485Address { get; set; }

        public string JallelinWorkOrder { get; set; }

        public string VisibleSerialNumber { get; set; }

        public string WorkOrder { get; set; }

        public string ZigbeeAddress { get; set; }

        public double RfidAntennaPower { get; set; }

        /// <summary>
        /// True when at least one of the four hardware addresses is non-empty. The serial number
        /// and work orders do not count, so a request with only VisibleSerialNumber set returns
        /// false.
        /// </summary>
        public bool HasIdentifierInformation =>
            !string.IsNullOrEmpty(InfraredAddress) || !string.IsNullOrEmpty(MacAddress) ||
            !string.IsNullOrEmpty(Rs485Address) || !string.IsNullOrEmpty(ZigbeeAddress);
    }
}
