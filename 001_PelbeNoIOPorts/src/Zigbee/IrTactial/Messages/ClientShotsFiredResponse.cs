/*
 * Parses the reply to a shots fired request: SessionId as a short at index 1, DeviceSlot from an
 * int at index 3, and ShotsFired as a short at index 7.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientShotsFiredResponse : ZigbeeOldMessage
    {
        private const int SessionIdDataPosition = 1;//Short
        private const int DeviceSlotDataPosition = 3;//Int
        private const int ShotsFiredDataPosition = 7;//Short


        public ClientShotsFiredResponse(string sourceAddress, List<byte> data) : 
            base((int)IrTacticalMessageType.ClientShotsFiredResponse, sourceAddress, data)
        {
            SessionId = data.ToInt16(SessionIdDataPosition);
            // The enum cast does not validate, so an undefined slot value is kept as read.
            DeviceSlot = (DeviceSlot)data.ToInt32(DeviceSlotDataPosition);
            ShotsFired = data.ToInt16(ShotsFiredDataPosition);
        }

        #region Properties
        public short SessionId { get; private set; }
        public DeviceSlot DeviceSlot { get; private set; }
        public short ShotsFired { get; private set; }
        #endregion
    }
}
