/*
 * Base for AT command replies. It holds the port the reply came from, the reply's value bytes and
 * a success flag.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages
{
    public abstract class ZigbeeAtMessage : ISerialMessage
    {
        #region Constuctors

        protected ZigbeeAtMessage(byte status, string portName, IEnumerable<byte> data)
        {
            // Only status 0 counts as success; any other status sets Success to false.
            Success = status == 0;
            PortName = portName;
            Data = data;
        }

        #endregion

        #region Receiver Properties

        public string SourceAddress { get; }

        public string PortName { get; }

        public bool Success { get; }

        public IEnumerable<byte> Data { get; }

        #endregion
    }
}
