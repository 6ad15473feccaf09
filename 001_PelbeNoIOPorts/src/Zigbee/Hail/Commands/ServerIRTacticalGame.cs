/*
 * Builds the device-flagged IR tactical game setup command, which holds game rules for a session
 * and serializes them in a fixed order. The five boolean properties are views over single bits of
 * GameFlag, and the constructor's defaults run through them. After construction only the
 * respawn-box bit is set, and TargetModeEnabled, which the constructor never touches, stays clear.
 * The other defaults are team 1, starting health 1, 300 ms post-damage invulnerability, 3000 ms
 * respawn-box delay and a MaxRespawnCount of UInt32.MaxValue.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerIrTacticalGame : ZigbeeHailCommand
    {
        public ServerIrTacticalGame(string destinationAddress, short sessionId) : base(HailCommandType.ServerIrTacticalGame, HailPacketFlags.Device, destinationAddress)
        {
            SessionId = sessionId;

            //Defaults
            DurationMilliseconds = 0;
            RespawnTimeMilliseconds = 0;
            TeamNumber = 1;
            FriendlyFire = false;
            RespawnBoxEnabled = true;
            MachineGunsEnabled = false;
            IrAutoShootEnabled = false;
            IrAutoShootPeriodMilliseconds = 0;
            StartingHealth = 1;
            AfterDamageInvulnerabilityMilliseconds = 300;
            RespawnBoxDelayMilliseconds = 3000;
            MaxRespawnCount = UInt32.MaxValue;
            Custom10BitId = 0;
        }
        public short SessionId { get; set; }
        public int DurationMilliseconds { get; set; }
        public int RespawnTimeMilliseconds { get; set; }
        public byte TeamNumber { get; set; }
        public IrTacticalGameFlags GameFlag { get; set; }

        public bool FriendlyFire
        {
            get => GameFlag.HasFlag(IrTacticalGameFlags.FriendlyFireOn);
            set
            {
                SetGameFlag(value, IrTacticalGameFlags.FriendlyFireOn);
            }
        }

        public bool RespawnBoxEnabled
        {
            get => GameFlag.HasFlag(IrTacticalGameFlags.RespawnBoxEnabled);
            set
            {
                SetGameFlag(value, IrTacticalGameFlags.RespawnBoxEnabled);
            }
        }

        public bool MachineGunsEnabled
        {
            get => GameFlag.HasFlag(IrTacticalGameFlags.MachineGunsEnabled);
            set
            {
                SetGameFlag(value, IrTacticalGameFlags.MachineGunsEnabled);
            }
        }

        public bool IrAutoShootEnabled
        {
            get => GameFlag.HasFlag(IrTacticalGameFlags.IrAutoShootEnabled);
            set
            {
                SetGameFlag(value, IrTacticalGameFlags.IrAutoShootEnabled);
            }
        }

        public bool TargetModeEnabled
        {
            get => GameFlag.HasFlag(IrTacticalGameFlags.TargetModeEnabled);
            set
            {
                SetGameFlag(value, IrTacticalGameFlags.TargetModeEnabled);
            }
        }
        public short StartingHealth { get; set; }
        public uint AfterDamageInvulnerabilityMilliseconds { get; set; }
        public uint RespawnBoxDelayMilliseconds { get; set; }
        public uint MaxRespawnCount { get; set; }
        public uint IrAutoShootPeriodMilliseconds { get; set; }
        public ushort Custom10BitId { get; set; }

        /// <summary>
        /// The field order is session, duration, respawn time, flag byte, team, starting health,
        /// invulnerability, respawn-box delay, max respawns, auto-shoot period and Custom10BitId.
        /// The receiver reads by position, so the order and widths must stay as they are.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());
            // A duration of 0 is sent as int.MaxValue: the default 0 goes out as 2147483647, while
            // 60000 goes out as 60000. Negative values are sent unchanged.
            returnValue.AddRange((DurationMilliseconds == 0 ? int.MaxValue.GetBytes() : DurationMilliseconds.GetBytes()));
            returnValue.AddRange(RespawnTimeMilliseconds.GetBytes());
            // GameFlag is cast to one byte, so only its low eight bits reach the payload.
            returnValue.Add((byte)GameFlag);
            returnValue.Add(TeamNumber);
            returnValue.AddRange(StartingHealth.GetBytes());
            returnValue.AddRange(AfterDamageInvulnerabilityMilliseconds.GetBytes());
            returnValue.AddRange(RespawnBoxDelayMilliseconds.GetBytes());
            returnValue.AddRange(MaxRespawnCount.GetBytes());
            returnValue.AddRange(IrAutoShootPeriodMilliseconds.GetBytes());
            returnValue.AddRange(Custom10BitId.GetBytes());

            return returnValue.ToArray();
        }

        /// <summary>
        /// Turns one flag bit on or off without touching the others. Clearing ANDs with the
        /// complement of the flag's byte value; for example, 0b0101 with flag 0b0001 becomes
        /// 0b0100.
        /// </summary>
        private void SetGameFlag(bool value, IrTacticalGameFlags flag)
        {
            if (value)
            {
                GameFlag |= flag;
            }
            else
            {
                GameFlag = (IrTacticalGameFlags)((byte)GameFlag & ~(byte)flag);
            }
        }
    }
}
