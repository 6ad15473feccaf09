/*
 * Reply to "SH" or "SL". Each value byte is appended as two uppercase hex digits, so 0x01, 0xFF
 * give "01FF". Empty data leaves Address null.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages
{
    public class ClientCcmZigbeeAddress : ZigbeeAtMessage
    {
        #region Constuctors

        public ClientCcmZigbeeAddress(byte status, string portName, IEnumerable<byte> data) : base(status, portName, data)
        {
            foreach (var b in Data)
            {
                Address += b.ToString("X2");
            }
        }

        #endregion

        #region Receiver Properties

        public string Address { get; set; }

        #endregion
    }
}
