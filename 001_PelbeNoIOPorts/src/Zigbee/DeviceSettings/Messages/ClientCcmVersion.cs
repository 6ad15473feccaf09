/*
 * Reply to "VR" that decodes the first two value bytes into a version number.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages
{
    public class ClientCcmVersion : ZigbeeAtMessage
    {
        #region Constuctors

        public ClientCcmVersion(byte status, string portName, IEnumerable<byte> data) : base(status, portName, data)
        {
            var dataList = data.ToList();
            if (dataList.Count < 2) { return; }

            // The high nibble of the first byte is the major number, and the remaining 12 bits are
            // the minor. For example, 0x23, 0x45 give 2 and 0x345 (837). Fewer than two bytes
            // leave both at 0.
            MajorVersion = dataList[0] >> 4;
            MinorVersion = ((dataList[0] & 0x0f) << 8) | dataList[1];
        }

        #endregion

        #region Receiver Properties

        public int MajorVersion { get; }

        public int MinorVersion { get; }

        public Version Version { get { return new Version(MajorVersion, MinorVersion); } }

        #endregion
    }
}
