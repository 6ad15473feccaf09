/*
 * Builds the payload of a hail command that configures a respawn pod. It carries the session, a
 * game start/stop switch, spawn id, auto-shoot period and two team colours. The public constructor
 * fixes the destination and default colours, while the protected one lets subclasses choose them.
 * Both apply the default spawn id and a 250 ms auto-shoot period and enable UseGameStartStop.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerRespawnPodConfig : ZigbeeHailCommand
    {
        public const ushort DefaultAutoShootPeriodMilliseconds = 250;
        public const ushort DefaultSpawnId = 2043;

        /// <summary>
        /// Always targets the fixed address string below, with base colour None and active colour
        /// White.
        /// </summary>
        public ServerRespawnPodConfig(short sessionId)
            : this("000000000000FFFF", sessionId)
        {
        }

        /// <summary>
        /// Protected, so only subclasses can pick a different destination or colours.
        /// </summary>
        protected ServerRespawnPodConfig(string destinationAddress, short sessionId, TeamColor baseColor = TeamColor.None, TeamColor activeColor = TeamColor.White)
            : base(HailCommandType.ServerRespawnPodConfig, HailPacketFlags.None, destinationAddress)
        {
            SessionId = sessionId;
            BaseColor = baseColor;
            ActiveColor = activeColor;
            AutoShootPeriodMilliseconds = DefaultAutoShootPeriodMilliseconds;
            SpawnId = DefaultSpawnId;
            UseGameStartStop = true;
        }

        public short SessionId { get; set; }
        
        public bool UseGameStartStop { get; set; }

        public TeamColor BaseColor { get; set; }

        public TeamColor ActiveColor { get; set; }

        public ushort AutoShootPeriodMilliseconds { get; set; }

        public ushort SpawnId { get; set; }

        /// <summary>
        /// The payload order is session, start/stop flag, spawn id, auto-shoot period, base colour,
        /// active colour. It does not follow the order the properties are declared in.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var returnVal = new List<byte>();

            returnVal.AddRange(SessionId.GetBytes());
            // The boolean and the two TeamColor values are encoded by extension methods, so their
            // width on the wire is set there.
            returnVal.AddRange(UseGameStartStop.GetBytes());
            returnVal.AddRange(SpawnId.GetBytes());
            returnVal.AddRange(AutoShootPeriodMilliseconds.GetBytes());

            returnVal.AddRange(BaseColor.GetBytes());
            returnVal.AddRange(ActiveColor.GetBytes());

            return returnVal.ToArray();
        }
    }
}
