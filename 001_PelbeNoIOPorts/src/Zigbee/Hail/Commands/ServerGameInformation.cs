/*
 * Builds the ServerGameInformation hail payload, which carries game rules, an optional smart-host
 * record and a list of slave shooters. The boolean properties are views onto bits of GameFlag, and
 * SetGameFlag updates them. The constructor sets defaults through these properties and gives
 * SlaveDeviceShooters an empty list. GetHailData writes a fixed header, and when ModifyCurrent is
 * clear it also writes the smart-host record, if one is flagged, and the shooter list. The command
 * asks for a timestamp through HailPacketFlags.RequireTimestamp.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerGameInformation : ZigbeeHailCommand
    {
        const int ExpectedNameByteLength = 14;
        public ServerGameInformation(string destinationAddress, short sessionId)
            : base(HailCommandType.ServerGameInformation, HailPacketFlags.RequireTimestamp, destinationAddress)
        {
            SessionId = sessionId;
            // These setters each change one bit of GameFlag, which starts at zero, so any flag not
            // named here, such as SmgEasyReload, starts out clear.
            ModifyCurrent = false;
            RespawnBoxEnabled = true;
            MachineGunsEnabled = false;
            SmartHostRecordPresent = false;
            SmartHostShowsLiveScore = true;
            UseErrorCorrection = false;
            TeamNumber = 1;
            GameDurationMilliseconds = 0; // unlimited gameplay
            RespawnTimeMilliseconds = 0;
            StartingHealth = 1;
            AfterDamageInvulnerabilityMilliseconds = 300;
            RespawnBoxDelayMilliseconds = 3000;
            GunActivationDelayMilliseconds = 3000;
            MaxRespawnCount = 0xff;
            IrAutoShootPeriodMilliseconds = 0;
            GunOutputMode = GunOutputMode.NormalIr;
            // Starts with an empty list, so GetHailData can read Count and loop over it without a
            // null check unless a caller replaces it with null.
            SlaveDeviceShooters = new List<ISlaveDevice>();

        }

        public short SessionId { get; set; }
        public GameInformationFlags GameFlag { get; set; }
        public byte TeamNumber { get; set; }
        public int GameDurationMilliseconds { get; set; }
        public int RespawnTimeMilliseconds { get; set; }
        public short StartingHealth { get; set; }
        public uint AfterDamageInvulnerabilityMilliseconds { get; set; }
        public uint RespawnBoxDelayMilliseconds { get; set; }
        public uint GunActivationDelayMilliseconds { get; set; }
        public uint IrAutoShootPeriodMilliseconds { get; set; }
        public byte MaxRespawnCount { get; set; }
        public GunOutputMode GunOutputMode { get; set; }
        public short SmartHostDeviceAmmo { get; set; }
        public byte SmartHostDeviceType { get; set; }
        public string SmartHostDevicePlayerName { get; set; }
        public List<ISlaveDevice> SlaveDeviceShooters { get; set; }

        public bool ModifyCurrent
        {
            get { return GameFlag.HasFlag(GameInformationFlags.ModifyCurrent); }
            set { SetGameFlag(value, GameInformationFlags.ModifyCurrent); }
        }

        public bool RespawnBoxEnabled
        {
            get { return GameFlag.HasFlag(GameInformationFlags.RespawnBoxEnabled); }
            set { SetGameFlag(value, GameInformationFlags.RespawnBoxEnabled); }
        }

        public bool MachineGunsEnabled
        {
            get { return GameFlag.HasFlag(GameInformationFlags.MachineGunsEnabled); }
            set { SetGameFlag(value, GameInformationFlags.MachineGunsEnabled); }
        }

        public bool SmartHostRecordPresent
        {
            get { return GameFlag.HasFlag(GameInformationFlags.SmartHostRecordPresent); }
            set { SetGameFlag(value, GameInformationFlags.SmartHostRecordPresent); }
        }

        public bool SmartHostShowsLiveScore
        {
            get { return GameFlag.HasFlag(GameInformationFlags.SmartHostShowsLiveScore); }
            set { SetGameFlag(value, GameInformationFlags.SmartHostShowsLiveScore); }
        }

        public bool UseErrorCorrection
        {
            get { return GameFlag.HasFlag(GameInformationFlags.UseErrorCorrection); }
            set { SetGameFlag(value, GameInformationFlags.UseErrorCorrection); }
        }

        public bool SmgEasyReload
        {
            get { return GameFlag.HasFlag(GameInformationFlags.SmgEasyReload); }
            set { SetGameFlag(value, GameInformationFlags.SmgEasyReload); }
        }

        /// <summary>
        /// Reads the same bit as SmartHostRecordPresent and decides whether the smart-host block is
        /// written.
        /// </summary>
        private bool IsSmartHostDevice { get { return GameFlag.HasFlag(GameInformationFlags.SmartHostRecordPresent); } }

        protected override byte[] GetHailData()
        {
            var buffer = new List<byte>();
            buffer.AddRange(SessionId.GetBytes());
            // GameFlag is sent as a short, so only flag bits within 16 bits reach the wire.
            buffer.AddRange(((short)GameFlag).GetBytes());
            buffer.Add(TeamNumber);
            // A duration of 0 is sent as int.MaxValue, so the wire never carries 0; for example,
            // the constructor default of 0 goes out as 2147483647.
            buffer.AddRange(GameDurationMilliseconds != 0 ? GameDurationMilliseconds.GetBytes() : int.MaxValue.GetBytes());
            buffer.AddRange(RespawnTimeMilliseconds.GetBytes());
            buffer.AddRange(StartingHealth.GetBytes());
            buffer.AddRange(AfterDamageInvulnerabilityMilliseconds.GetBytes());
            buffer.AddRange(RespawnBoxDelayMilliseconds.GetBytes());
            buffer.AddRange(GunActivationDelayMilliseconds.GetBytes());
            buffer.Add(MaxRespawnCount);
            buffer.AddRange(IrAutoShootPeriodMilliseconds.GetBytes());
            buffer.Add((byte)GunOutputMode);
            // When ModifyCurrent is set, the count is sent as 0 and the blocks below are skipped,
            // so the payload holds only the header settings. Otherwise the count is cast to a byte
            // and must stay within 255.
            buffer.Add(ModifyCurrent ? (byte)0 : (byte)SlaveDeviceShooters.Count);

            if (IsSmartHostDevice && !ModifyCurrent)
            {
                buffer.AddRange(SmartHostDeviceAmmo.GetBytes());
                buffer.Add(SmartHostDeviceType);
                // The name is encoded as ASCII into ExpectedNameByteLength (14) bytes by the
                // GetBytes extension, and a zero byte follows it.
                buffer.AddRange(SmartHostDevicePlayerName.GetBytes(StringEncoding.ASCII, ExpectedNameByteLength));
                buffer.Add(0);
            }

            if (!ModifyCurrent)
            {
                // Each shooter entry is DeviceId then GunId, in list order, with no sorting.
                foreach (var shooter in SlaveDeviceShooters)
                {
                    buffer.AddRange(shooter.DeviceId.GetBytes());
                    buffer.AddRange(shooter.GunId.GetBytes());
                }
            }
            return buffer.ToArray();
        }

        /// <summary>
        /// Setting ORs the bit in. Clearing ANDs GameFlag, as a short, with the complement of the
        /// bit. For example, clearing bit 0x0004 from 0x0006 leaves 0x0002.
        /// </summary>
        private void SetGameFlag(bool value, GameInformationFlags flag)
        {
            if (value)
                GameFlag |= flag;
            else
                GameFlag = (GameInformationFlags)((short)GameFlag & ~(short)flag);
        }
    }

}
