/*
 * Finds the device subtype in a reply with several lines. The reply is always accepted as valid.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientRequestDeviceSubTypeResponse : DeviceMessage
    {
        public ClientRequestDeviceSubTypeResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientSubTypeResponse, comPort, data)
        {
            // The text is split on carriage returns, and only the first line containing Currently:
            // is used. If no line contains it, SubType keeps its default value.
            var responses = GetMessage().Split('\r').ToList();
            foreach (var response in responses)
            {
                if (response.Contains("Currently:"))
                {
                    // Takes the text after the last colon. For example, Currently:M4 Light gives
                    // M4 Light, which maps to M4Light.
                    var subType = response.Split(':').Last();
                    SubType = ParseOutSubType(subType);
                    break;
                }
            }
        }

        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }

        public SubType SubType { get; set; }

        /// <summary>
        /// The comparison is exact and case-sensitive, so any extra spaces or different casing fall
        /// through to None, as does any unlisted text.
        /// </summary>
        internal static SubType ParseOutSubType(string subTypeString)
        {
            if (subTypeString == "M4 Sniper")
            {
                return SubType.M4Sniper;
            }

            if (subTypeString == "M4 Light")
            {
                return SubType.M4Light;
            }

            if (subTypeString == "M4 Medium")
            {
                return SubType.M4Medium;
            }

            if (subTypeString == "M4 Heavy")
            {
                return SubType.M4Heavy;
            }

            if (subTypeString == "Pistol Extended Magazine")
            {
                return SubType.PistolExtendedMagazine;
            }

            if (subTypeString == "M4 AR15")
            {
                return SubType.M4AR15;
            }

            if (subTypeString == "Custom")
            {
                return SubType.Custom;
            }

            return SubType.None;
        }
    }
}
