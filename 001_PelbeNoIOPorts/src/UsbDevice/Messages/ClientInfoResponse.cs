/*
 * Wraps an INFO reply and exposes each labelled field as a string that is looked up only when
 * read. The constructor caches the decoded text and marks the reply valid when it starts with
 * "INFO", ignoring case. Every property passes its label to FindMessageValue. The device type
 * passed in defaults to Unknown and only affects how ShortRangeRadioFrequencyId is looked up.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientInfoResponse : DeviceMessage
    {
        private readonly DeviceType _deviceType;
        private readonly string _message;

        public ClientInfoResponse(string comPort, IEnumerable<byte> data, DeviceType deviceType = DeviceType.Unknown)
            : base(UsbDeviceMessageType.ClientInfoResponse, comPort, data)
        {
            _deviceType = deviceType;
            _message = GetMessage();
            IsValidAcknowledgement = _message.StartsWith("INFO", StringComparison.InvariantCultureIgnoreCase);
        }

        public string IceGameMode
        {
            get { return FindMessageValue("Ice Game Mode:"); }
        }

        public string IcePlayerState
        {
            get { return FindMessageValue("Ice Player State:"); }
        }

        public string InfraredRecieveEdgeCount
        {
            get { return FindMessageValue("IR RX edge count:"); }
        }

        public string InfraredTimerExpiredCount
        {
            get { return FindMessageValue("IR Timer expired count:"); }
        }

        public override bool IsValidAcknowledgement { get; }

        public string OperatingMode
        {
            get { return FindMessageValue("Operating Mode:"); }
        }

        public string ShortRangeRadioFrequencyId
        {
            get
            {
                string sRRfId = null;

                // For these two types the bare "ID:" label is tried first. The search ignores case
                // and takes the first match, which can fall inside a longer label such as "Zigbee
                // ID:".
                if (_deviceType == DeviceType.StressX || _deviceType == DeviceType.IrTacticalGun)
                {
                    sRRfId = FindMessageValue("ID:");
                }

                // Falls back to "SRRF ID:" when the first lookup was skipped or found nothing.
                if (string.IsNullOrEmpty(sRRfId))
                {
                    sRRfId = FindMessageValue("SRRF ID:");
                }

                return sRRfId;
            }
        }

        public string SyncedStressXAddress
        {
            get { return FindMessageValue("Synced StressX address:"); }
        }

        public string Uptime
        {
            get { return FindMessageValue("Uptime:"); }
        }

        public string ZigbeeHostId
        {
            get { return FindMessageValue("Zigbee Host ID:"); }
        }

        public string ZigbeeHostType
        {
            get { return FindMessageValue("Zigbee Host Type:"); }
        }

        public string ZigbeeId
        {
            get { return FindMessageValue("Zigbee ID:"); }
        }

        public string ID
        {
            get { return FindMessageValue("ID:"); }
        }

        private string FindMessageValue(string value)
        {
            int index = _message.IndexOf(value, StringComparison.InvariantCultureIgnoreCase);
            if (index < 0)
            {
                return string.Empty;
            }

            index += value.Length;
            // endIndex is a length: the distance from the value's start to the next carriage
            // return. For "INFO\rUptime:123\r" the value starts at 12 and the '\r' is at 15, so
            // "123" is returned. With no '\r' the length is negative, and with an empty value it
            // is 0; both return an empty string.
            int endIndex = _message.IndexOf('\r', index) - index;
            if (endIndex < 1)
            {
                return string.Empty;
            }

            return _message.Substring(index, endIndex);
        }
    }
}
