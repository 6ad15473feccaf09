/*
 * Decodes the data as ASCII and stores it as a Zigbee address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientZigbeeAddressResponse : DeviceMessage
    {
        public ClientZigbeeAddressResponse(string comPort, IList<byte> data)
            : base(UsbDeviceMessageType.ClientZigbeeAddressResponse, comPort, data)
        {
            var dataBuffer = Encoding.ASCII.GetString(data.ToArray());
            // Any length other than 6 or 8 characters throws ArgumentException.
            if (dataBuffer.Length != 6 && dataBuffer.Length != 8)
            {
                throw new ArgumentException("Invalid Length", "data");
            }

            // A 6-character reply fills both AddressHigh and AddressLow with the same text. An
            // 8-character reply sets only AddressLow, and AddressHigh stays null.
            if (dataBuffer.Length == 6)
            {
                AddressHigh = dataBuffer;
            }

            AddressLow = dataBuffer;
        }

        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }

        public string AddressHigh { get; set; }
        public string AddressLow { get; set; }
    }
}
