/*
 * Builds a download of IR tactical device records, one to six per command, tagged with the record
 * number of the batch's first player. GetHailData writes the session id, a record count byte and
 * the first record number, then each record in list order with no padding for unused slots. Only
 * the constructor without an address sets SessionId; the address-taking one leaves it at 0 unless
 * the caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerIrTacticalIdDownload : ZigbeeHailCommand
    {
        public const int MaxPlayerRecords = 6;

        public ServerIrTacticalIdDownload(short sessionId, short recordNumberFirstPlayer, IList<IDeviceData> deviceRecords) : this("000000000000FFFF", recordNumberFirstPlayer, deviceRecords)
        {
            SessionId = sessionId;
        }

        public ServerIrTacticalIdDownload(string destinationAddress, short recordNumberFirstPlayer, IList<IDeviceData> deviceRecords) : base(HailCommandType.ServerIrTacticalIdDownload, HailPacketFlags.None, destinationAddress)
        {
            // The upper limit here is the literal 6, not MaxPlayerRecords.
            if (deviceRecords.Count > 6)
            {
                throw new ArgumentException("Too many device records");
            }

            if (deviceRecords.Count == 0)
            {
                throw new ArgumentException("No device records");
            }

            DeviceRecords = deviceRecords;
            RecordNumberFirstPlayer = recordNumberFirstPlayer;
        }

        public short SessionId { get; set; }
        /// <summary>
        /// Read from DeviceRecords on each call, so replacing DeviceRecords after construction
        /// changes the count byte and skips the one-to-six check.
        /// </summary>
        public byte AmountOfIds => (byte)DeviceRecords.Count;
        public short RecordNumberFirstPlayer { get; set; }
        public IList<IDeviceData> DeviceRecords { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());
            returnValue.Add(AmountOfIds);
            returnValue.AddRange(RecordNumberFirstPlayer.GetBytes());

            foreach (var deviceRecord in DeviceRecords)
            {
                returnValue.AddRange(GetDeviceRecordBytes(deviceRecord));
            }

            return returnValue.ToArray();
        }

        /// <summary>
        /// Each record is DeviceType and SubType, both cast to short, then normal damage, team
        /// damage, device id and the team number byte.
        /// </summary>
        private static IEnumerable<byte> GetDeviceRecordBytes(IDeviceData deviceData)
        {
            var byteList = new List<byte>();
            byteList.AddRange(((short)deviceData.DeviceType).GetBytes());
            byteList.AddRange(((short)deviceData.SubType).GetBytes());
            byteList.AddRange(deviceData.NormalDamage.GetBytes());
            byteList.AddRange(deviceData.TeamDamage.GetBytes());
            byteList.AddRange(deviceData.DeviceId.GetBytes());
            byteList.Add(deviceData.TeamNumber);

            return byteList;
        }
    }
}
