/*
 * Decodes a device's report that an id download has finished, reading the 16-bit session id at
 * byte 1 and a status byte at byte 3.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientReportIdDownloadComplete : ZigbeeOldMessage
    {
        private const int SessionIdDataPosition = 1;
        private const int CompleteCodeDataPosition = 3;

        public ClientReportIdDownloadComplete(string sourceAddress, List<byte> data) : base((byte) IrTacticalMessageType.ClientReportIdDownloadComplete, sourceAddress, data)
        {
            SessionId = data.ToInt16(SessionIdDataPosition);
            // The byte is cast straight to ClientReportDownloadStatus, so values outside the enum
            // pass through unchanged.
            CompleteCode = (ClientReportDownloadStatus) data[CompleteCodeDataPosition];
        }

        public short SessionId { get; private set; }
        public ClientReportDownloadStatus CompleteCode { get; private set; }
    }
}
