/*
 * Reply to the "WR" command. It keeps only the status, port name and raw data held by its base
 * class.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages
{
    public class ClientCcmCommitSettings : ZigbeeAtMessage
    {
        #region Constuctors

        public ClientCcmCommitSettings(byte status, string portName, IEnumerable<byte> data) : base(status, portName, data)
        {
        }

        #endregion
    }
}
