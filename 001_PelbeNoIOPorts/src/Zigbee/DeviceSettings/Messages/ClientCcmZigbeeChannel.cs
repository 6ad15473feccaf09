/*
 * Reply to "CH". Only the first value byte is kept, as two uppercase hex digits (0x0C gives "0C"),
 * the same form ServerCcmZigbeeChannel parses. Empty data leaves Channel null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages
{
    public class ClientCcmZigbeeChannel : ZigbeeAtMessage
    {
        #region Constuctors

        public ClientCcmZigbeeChannel(byte status, string portName, IEnumerable<byte> data) : base(status, portName, data)
        {
            if (!Data.Any()) { return; }

            Channel = Data.First().ToString("X2");
        }

        #endregion

        #region Receiver Properties

        public string Channel { get; set; }

        #endregion
    }
}
