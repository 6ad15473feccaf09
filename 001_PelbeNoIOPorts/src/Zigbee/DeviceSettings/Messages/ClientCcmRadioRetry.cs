/*
 * Reply to "RN". The value bytes become uppercase hex with no separators, so 0x03 gives "03".
 * Empty data leaves Rn null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages
{
    public class ClientCcmRadioRetry : ZigbeeAtMessage
    {
        #region Constuctors

        public ClientCcmRadioRetry(byte status, string portName, IEnumerable<byte> data) : base(status, portName, data)
        {
            if (!Data.Any()) { return; }

            Rn = BitConverter.ToString(Data.ToArray()).Replace("-", "");
        }

        #endregion

        #region Receiver Properties

        public string Rn { get; set; }

        #endregion
    }
}
