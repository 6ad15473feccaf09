/*
 * Command starting an ID download to one address, carrying a session ID, a device count and CRC
 * bytes.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerStartIdDownload : ZigbeeOldCommand
    {
        public ServerStartIdDownload(string destinationAddress, 
            short sessionId, 
            short totalDeviceCount, 
            byte[] crc) : base((int)IrTacticalCommandType.ServerStartIdDownload, destinationAddress)
        {
            SessionId = sessionId;
            TotalDeviceCount= totalDeviceCount;
            Crc = crc;
        }

        #region Properties
        private short SessionId { get; set; }
        private short TotalDeviceCount { get; set; }
        private byte[] Crc { get; set; }
        #endregion

        protected override byte[] GetData()
        {
            // TotalDeviceCount is written before SessionId, the reverse of the constructor's
            // argument order. The Crc array is appended as given, with no length check.
            var data = new List<byte> { Id };
            data.AddRange(TotalDeviceCount.GetBytes());
            data.AddRange(SessionId.GetBytes());
            data.AddRange(Crc);
            return data.ToArray();
        }
    }
}
