/*
 * Reply to "MY". A non-empty value is written as uppercase hex with no separators, so bytes 0x12,
 * 0xAB give "12AB". Empty data leaves MyAddress null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages
{
    public class ClientCcmMyAddress : ZigbeeAtMessage
    {
        #region Constuctors

        public ClientCcmMyAddress(byte status, string portName, IEnumerable<byte> data) : base(status, portName, data)
        {
            if (!Data.Any()) { return; }

            MyAddress = BitConverter.ToString(Data.ToArray()).Replace("-", "");
        }

        #endregion

        #region Receiver Properties

        public string MyAddress { get; set; }

        #endregion
    }
}
