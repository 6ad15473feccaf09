/*
 * Builds the device-flagged game setup command for a CalnoNex gun. It holds per-player game
 * settings and serializes them in a fixed field order as the command payload. The four boolean
 * properties are views over single bits of GameFlag, not separate state, so assigning GameFlag
 * directly replaces whatever those properties set earlier. The constructor stores the session id
 * and turns on the respawn-box and machine-gun bits, leaving auto-shoot and medic display clear.
 * Every other field keeps its type default until the caller sets it.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerCalnoNexGunGameInformation : ZigbeeHailCommand
    {
        public ServerCalnoNexGunGameInformation(string destinationAddress, short sessionId) : base(HailCommandType.ServerCalnoNexGunGameInformation,
            HailPacketFlags.Device, destinationAddress)
        {
            SessionId = sessionId;

            //Some default values
            RespawnBoxEnabled = true;
            MachineGunsEnabled = true;
            IrAutoShootEnabled = false;
            DeviceSubType = SubType.Singular;
        }

        public short SessionId { get; set; }
        public short Ammo { get; set; }
        public short Health { get; set; }
        public SubType DeviceSubType { get; set; }
        public int GameDurationMs { get; set; }
        public int RespawnTimeMs { get; set; }
        public CalnoNexModeFlags GameFlag { get; set; }

        public bool DisplayAsMedic
        {
            get => GameFlag.HasFlag(CalnoNexModeFlags.DisplayAsMedicEnabled);
            set
            {
                SetGameFlag(value, CalnoNexModeFlags.DisplayAsMedicEnabled);
            }
        }

        public bool RespawnBoxEnabled
        {
            get => GameFlag.HasFlag(CalnoNexModeFlags.RespawnBoxEnabled);
            set
            {
                SetGameFlag(value, CalnoNexModeFlags.RespawnBoxEnabled);
            }
        }

        public bool MachineGunsEnabled
        {
            get => GameFlag.HasFlag(CalnoNexModeFlags.MachineGunsEnabled);
            set
            {
                SetGameFlag(value, CalnoNexModeFlags.MachineGunsEnabled);
            }
        }

        public bool IrAutoShootEnabled
        {
            get => GameFlag.HasFlag(CalnoNexModeFlags.IrAutoShootEnabled);
            set
            {
                SetGameFlag(value, CalnoNexModeFlags.IrAutoShootEnabled);
            }
        }
        public byte TeamNumber { get; set; }
        public short GunId { get; set; }
        public string GameName { get; set; }
        public string PlayerName { get; set; }
        public uint RespawnBoxDelayMilliseconds { get; set; }
        public uint MaxRespawnCount { get; set; }

        /// <summary>
        /// The payload order is session, ammo, health, sub-type byte, game duration, respawn time,
        /// flag byte, team, gun id, the two names, respawn-box delay and max respawn count. The
        /// receiver reads by position, so reordering or resizing any field shifts everything after
        /// it.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());
            returnValue.AddRange(Ammo.GetBytes());
            returnValue.AddRange(Health.GetBytes());
            returnValue.Add((byte)DeviceSubType);
            returnValue.AddRange(GameDurationMs.GetBytes());
            returnValue.AddRange(RespawnTimeMs.GetBytes());
            returnValue.Add((byte)GameFlag);
            returnValue.Add(TeamNumber);
            returnValue.AddRange(GunId.GetBytes());
            // Each name is requested as ExpectedNameByteLength (14) ASCII bytes and then followed
            // by a literal zero byte, which gives the name slot a terminator after the
            // fixed-length text.
            returnValue.AddRange(GameName.GetBytes(StringEncoding.ASCII, ExpectedNameByteLength));
            returnValue.Add(0x00);
            returnValue.AddRange(PlayerName.GetBytes(StringEncoding.ASCII, ExpectedNameByteLength));
            returnValue.Add(0x00);
            returnValue.AddRange(RespawnBoxDelayMilliseconds.GetBytes());
            returnValue.AddRange(MaxRespawnCount.GetBytes());

            return returnValue.ToArray();
        }

        /// <summary>
        /// Sets or clears one bit and leaves the rest of GameFlag intact. Clearing ANDs with the
        /// complement of the flag's byte value; for example, GameFlag 0b0110 with flag 0b0010 gives
        /// 0b0100.
        /// </summary>
        private void SetGameFlag(bool value, CalnoNexModeFlags flag)
        {
            if (value)
            {
                GameFlag |= flag;
            }
            else
            {
                // The ~ operator works on the numeric byte value (promoted to int), so the masked
                // result has to be cast back to the enum type.
                GameFlag = (CalnoNexModeFlags)((byte)GameFlag & ~(byte)flag);
            }
        }

        private const int MaximumGunId = 1023;
        private const int ExpectedNameByteLength = 14;
    }
}
