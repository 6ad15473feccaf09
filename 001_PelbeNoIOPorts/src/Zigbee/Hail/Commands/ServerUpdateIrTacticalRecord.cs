/*
 * Sends a device's IR tactical record for a session. It reads the fields from an IDeviceData when
 * GetHailData runs, not at construction. The payload is the session id, the device type and
 * subtype as shorts, normal and team damage, the gun id as an int, then the team number as one
 * byte.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerUpdateIrTacticalRecord : ZigbeeHailCommand
    {
        public ServerUpdateIrTacticalRecord(short sessionId, IDeviceData deviceRecord) : this(BroadcastAddress, sessionId, deviceRecord)
        {
        }

        public ServerUpdateIrTacticalRecord(string destinationAddress, short sessionId, IDeviceData deviceRecord) : base(HailCommandType.ServerUpdateIrTacticalRecord, HailPacketFlags.None, destinationAddress)
        {
            SessionId = sessionId;
            DeviceData = deviceRecord;
        }

        /// <summary>
        /// Only the reference is stored, so changes to the record made before sending appear in the
        /// payload, and a null record throws when GetHailData runs.
        /// </summary>
        public IDeviceData DeviceData { get; set; }
        public short SessionId { get; set; }

        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(SessionId.GetBytes());
            bytes.AddRange(((short)DeviceData.DeviceType).GetBytes());
            bytes.AddRange(((short)DeviceData.SubType).GetBytes());
            bytes.AddRange(DeviceData.NormalDamage.GetBytes());
            bytes.AddRange(DeviceData.TeamDamage.GetBytes());
            bytes.AddRange(((int)DeviceData.GunId).GetBytes());
            bytes.Add(DeviceData.TeamNumber);
            return bytes.ToArray();
        }
    }
}
