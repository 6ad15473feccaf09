/*
 * Builds a packet listing gun ids and names for one team, capped at 91 payload bytes.
 * GetMaxNameLengthToAdd lets a caller check the space left before adding another NameData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerNamesPostLoad : ZigbeeHailCommand
    {

        public const int MaxNameLength = 14;

        public byte TeamId { get; set; }

        public List<NameData> Names { get; set; }

        /// <summary>
        /// This overload sends to the address string "000000000000FFFF".
        /// </summary>
        public ServerNamesPostLoad(byte teamId)
            : this("000000000000FFFF", teamId)
        {

        }

        public ServerNamesPostLoad(string destinationAddress, byte teamId)
            : base(HailCommandType.ServerNamesPostLoad, HailPacketFlags.PanSpecific, destinationAddress)
        {
            TeamId = teamId;
            Names = new List<NameData>();
        }

        /// <summary>
        /// Each existing name costs one gun id byte, up to 14 name bytes and a terminator, measured
        /// against a 90-byte budget less two. For example, two 14-character names use 32 bytes,
        /// leaving 90 - 32 - 2 = 56. The result never goes below zero.
        /// </summary>
        public int GetMaxNameLengthToAdd()
        {
            var currentSize = Names.Sum(x => 1 + Math.Min(x.Name.Length, MaxNameLength) + 1);
            var remainingSize = Math.Max(0, 90 - currentSize - 2);
            return remainingSize;
        }

        protected override byte[] GetHailData()
        {
            var list = new List<byte>
            {
                TeamId
            };
            foreach (var item in Names)
            {
                list.Add(item.GunId);
                // The name is clamped again because the public Name setter can bypass the
                // constructor's truncation.
                var length = Math.Min(item.Name.Length, MaxNameLength);
                list.AddRange(item.Name.GetBytes(PelbeNo.Common.Enums.StringEncoding.ASCII, length));
                list.Add(0);
            }
            // The team id byte counts toward the 91-byte limit. The check runs after the list is
            // built, so nothing is returned when the payload is too long.
            if (list.Count > 91)
            {
                throw new InvalidOperationException("Names is too long. Max of 91 bytes");
            }
            return list.ToArray();
        }
        
        public class NameData
        {
            public NameData(byte gunId, string name)
            {
                this.GunId = gunId;
                // Only the constructor truncates the name; assigning Name later does not.
                this.Name = name.Length > MaxNameLength ? name.Substring(0, MaxNameLength) : name;
            }
            public byte GunId { get; set; }
            public string Name { get; set; }
        }
    }
}
