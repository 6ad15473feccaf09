/*
 * Builds a hail that preloads one numbered set of four role definitions. The constructor fills
 * Roles with four default RoleData objects and callers edit them. GetHailData then writes the set
 * number, followed by each role's spawn values, scaled timings, respawn count, magazine size,
 * flags, effect modes and four damage bit fields, in a fixed order. ToHash returns the CRC16 of
 * that same payload.
 */
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerRolesPreLoad : ZigbeeHailCommand
    {
        /// <summary>
        /// GetHailData accepts exactly this many roles and no other count.
        /// </summary>
        public const int RolesPerSet = 4;
        /// <summary>
        /// Divisor for the auto-spawn and respawn-tube times: each is sent as one byte counting 100
        /// ms steps.
        /// </summary>
        public const int RespawnMinimumIntervalMilliseconds = 100;
        /// <summary>
        /// Divisor for hit invulnerability, which is sent as one byte counting 10 ms steps.
        /// </summary>
        public const int InvulernabilityIntervalMilliseconds = 10;

        /// <summary>
        /// Public field that callers may replace or resize; a count other than RolesPerSet makes
        /// GetHailData and ToHash throw.
        /// </summary>
        public List<RoleData> Roles;

        public byte SetNumber { get; set; }

        public ServerRolesPreLoad(string destinationAddress, byte setNumber) : base(HailCommandType.ServerRolesPreLoad, HailPacketFlags.None, destinationAddress)
        {
            SetNumber = setNumber;
            // Each role starts with every value zero and every enum at its default.
            Roles = Enumerable.Range(0, RolesPerSet).Select(x => new RoleData()).ToList();
        }

        protected override byte[] GetHailData()
        {
            if (Roles.Count != RolesPerSet)
            {
                throw new System.InvalidOperationException($"{RolesPerSet} Roles Must Be Present");
            }

            var bytes = new List<byte>();
            bytes.Add(SetNumber);
            foreach (var role in Roles)
            {
                bytes.AddRange(role.AmmoAtSpawn.GetBytes());
                bytes.AddRange(role.HealthAtSpawn.GetBytes());
                // Integer division drops remainders: 505 ms of invulnerability becomes 50, and
                // 3050 ms of auto-spawn becomes 30. Values up to 2550 ms and 25500 ms fit in the
                // byte.
                bytes.Add((byte)(role.HitInvulnerabilityMilliseconds / InvulernabilityIntervalMilliseconds));
                bytes.Add((byte)(role.AutoSpawnTimeMilliseconds / RespawnMinimumIntervalMilliseconds));
                bytes.Add((byte)(role.RespawnTubeTimeMilliseconds / RespawnMinimumIntervalMilliseconds));
                bytes.Add(role.Respawns);
                bytes.Add(role.MagazineSize);

                // Flags and mode enums are each sent as a single byte.
                bytes.Add((byte)role.InvictusFlags);
                bytes.Add((byte)role.InvictusGripButtonEffect);
                bytes.Add((byte)role.InvictusHalfTriggerButtonEffect);
                bytes.Add((byte)role.GunOutputMode);

                // Each damage bit field is packed into a ushort before it is written.
                bytes.AddRange(role.StandardDamage.ToUShort().GetBytes());
                bytes.AddRange(role.InvictusTitanDamage.ToUShort().GetBytes());
                bytes.AddRange(role.InvictusCommandoDamage.ToUShort().GetBytes());
                bytes.AddRange(role.InvictusMedicDamage.ToUShort().GetBytes());
            }

            return bytes.ToArray();
        }

        public ushort ToHash()
        {
            // Rebuilds the full payload on every call, so the hash reflects the current Roles and
            // throws under the same count rule.
            return Crc16.CRCGet(GetHailData(), true);
        }

        public class RoleData
        {
            public short AmmoAtSpawn { get; set; }
            public short HealthAtSpawn { get; set; }

            public ushort AutoSpawnTimeMilliseconds { get; set; }
            public int HitInvulnerabilityMilliseconds { get; set; }
            public ushort RespawnTubeTimeMilliseconds { get; set; }
            public byte Respawns { get; set; }
            public byte MagazineSize { get; set; }

            public GameInformationV2InvictusFlags InvictusFlags { get; set; }
            /// <summary>
            /// DisplayShield and DisplayFlashlight are views onto single bits of InvictusFlags.
            /// </summary>
            public bool DisplayShield { get => InvictusFlags.HasFlag(GameInformationV2InvictusFlags.DisplayShield); set => SetInvictusFlag(value, GameInformationV2InvictusFlags.DisplayShield); }
            public bool DisplayFlashlight { get => InvictusFlags.HasFlag(GameInformationV2InvictusFlags.DisplayFlashlight); set => SetInvictusFlag(value, GameInformationV2InvictusFlags.DisplayFlashlight); }

            public TriggerEffectMode InvictusGripButtonEffect { get; set; }
            public TriggerEffectMode InvictusHalfTriggerButtonEffect { get; set; }
            public GunOutputMode GunOutputMode { get; set; }

            public TypeAndDamageBitField StandardDamage { get; set; }

            public TypeAndDamageBitField InvictusTitanDamage { get; set; }
            public TypeAndDamageBitField InvictusCommandoDamage { get; set; }
            public TypeAndDamageBitField InvictusMedicDamage { get; set; }

            /// <summary>
            /// Sets or clears one flag bit, masking through the byte value so the other bits are
            /// kept.
            /// </summary>
            private void SetInvictusFlag(bool value, GameInformationV2InvictusFlags flag)
            {
                if (value)
                {
                    InvictusFlags = InvictusFlags | flag;
                }
                else
                {
                    InvictusFlags = (GameInformationV2InvictusFlags)((byte)InvictusFlags & ~(byte)flag);
                }
            }
        }
    }

}
