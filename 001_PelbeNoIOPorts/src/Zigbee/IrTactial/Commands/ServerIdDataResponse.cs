/*
 * Answers an ID data request with one entry: its index, device ID, device type and team.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerIdDataResponse : ZigbeeOldCommand
    {
        public ServerIdDataResponse(string destinationAddress, 
            short idIndex,
            uint deviceId,
            short deviceType,
            short teamId) : base((int)IrTacticalCommandType.ServerIdDataResponse, destinationAddress)
        {
            IdIndex = idIndex;
            DeviceId = deviceId;
            DeviceType = deviceType;
            TeamId = teamId;
        }

        #region Properties
        private short IdIndex { get; set; }
        private uint DeviceId { get; set; }
        private short DeviceType { get; set; }
        private short TeamId { get; set; }
        #endregion

        protected override byte[] GetData()
        {
            // Order is Id, IdIndex, DeviceId as uint bytes, then DeviceType and TeamId as short
            // bytes.
            var data = new List<byte> { Id };
            data.AddRange(IdIndex.GetBytes());
            data.AddRange(DeviceId.GetBytes());
            data.AddRange(DeviceType.GetBytes());
            data.AddRange(TeamId.GetBytes());

            return data.ToArray();
        }
    }
}
