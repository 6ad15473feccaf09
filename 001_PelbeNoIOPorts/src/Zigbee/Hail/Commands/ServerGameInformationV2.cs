/*
 * Builds the payload of a game-settings hail command sent to one device. The payload is a fixed
 * block of session, flag, timing, respawn, ammo, health, auto-shoot and colour fields, followed by
 * a tail that depends on DeviceType. The boolean properties are views over the flag enums. Setting
 * one goes through a private Set*Flag helper, so GameFlag, InvictusFlag, SmgFlag and ShotgunFlag
 * hold the state that is serialized. The constructor fills defaults, and the Add* methods replace
 * groups of values before GetHailData assembles the bytes. The vest weapon properties read up to
 * three entries of VestSlaveDeviceShooters and give zero for slots that are empty.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;
using HailCmdType = PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailCommandType;
using HailFlags = PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailPacketFlags;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    /// <summary>
    /// Sent with RequiresAcknowledgment. Any field the constructor does not assign keeps its zero
    /// default and is still written to the payload.
    /// </summary>
    public class ServerGameInformationV2 : ZigbeeHailCommand
    {
        #region Game info

        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Written first in the payload.
        /// </summary>
        public short SessionId { get; set; }

        /// <summary>
        /// Cast to a byte when serialized, so only the low eight bits of the flag value reach the
        /// device.
        /// </summary>
        public GameInformationV2Flags GameFlag { get; set; }

        public byte TeamNumber { get; set; }

        /// <summary>
        /// The pod(s) use a game duration of 0 to represent an infinite game duration. Any non-zero value will set a game counter that ends the game when it reaches 0 seconds.
        /// </summary>
        public short GameDurationSeconds { get; set; }

        public short AfterDamageInvulnerabilityMs { get; set; }

        /// <summary>
        /// Unsigned, unlike the neighbouring timing fields, so it holds 0 to 65535 ms. The
        /// constructor leaves it at 0.
        /// </summary>
        public ushort AutoRespawnTimeMs { get; set; }

        public short RespawnBoxDelayMs { get; set; }

        /// <summary>
        /// The constructor sets byte.MaxValue (255), which it marks as infinite. Any lower value is
        /// a real limit.
        /// </summary>
        public byte MaxRespawnCount { get; set; }

        public byte StartingRespawns { get; set; }

        public GunOutputMode GunOutputMode { get; set; }

        public short IrId { get; set; }

        public byte MagazineSize { get; set; }

        public byte RoundsInMagazine { get; set; }

        public ushort MaxAmmo { get; set; }

        public ushort RespawnAmmo { get; set; }

        public ushort StartingAmmo { get; set; }

        public short MaxHealth { get; set; }

        public short RespawnHealth { get; set; }

        public short StartingHealth { get; set; }

        public short AutoShootId { get; set; }

        public short AutoShootPeriodMs { get; set; }

        public LedColor TeamBaseColor { get; set; }

        public LedColor TeamActiveColor { get; set; }
        #endregion

        #region Game flags

        /// <summary>
        /// Applying this game info to the Delta vest or Invictus gun will keep their current state/game and update any values that changed.
        ///
        /// Provides us a way to update the IR emitter and stats on a vest for extended play without needing to reset their state.
        /// </summary>
        public bool ModifyCurrent
        {
            // HasFlag is true only when every bit of the given flag is set in GameFlag.
            get { return GameFlag.HasFlag(GameInformationV2Flags.ModifyCurrent); }
            set { SetGameFlag(value, GameInformationV2Flags.ModifyCurrent); }
        }

        /// <summary>
        /// The MRF Device have the option of using a parity-bit to send more reliable data IR. A flag for this option will be available in the pod config command.
        /// </summary>
        public bool UseErrorCorrection
        {
            get { return GameFlag.HasFlag(GameInformationV2Flags.UseErrorCorrection); }
            set { SetGameFlag(value, GameInformationV2Flags.UseErrorCorrection); }
        }

        public bool FireWhileSpawning
        {
            get { return GameFlag.HasFlag(GameInformationV2Flags.FireWhileSpawning); }
            set { SetGameFlag(value, GameInformationV2Flags.FireWhileSpawning); }
        }
        #endregion

        #region Invictus info
        /// <summary>
        /// Written to the payload only when DeviceType is Invictus. For other devices it is
        /// ignored.
        /// </summary>
        public GameInformationV2InvictusFlags InvictusFlag { get; set; }

        public TriggerEffectMode InvictusGripButtonEffect { get; set; }

        public TriggerEffectMode InvictusHalfTriggerButtonEffect { get; set; }

        public bool InvictusDisplayShield
        {
            get { return InvictusFlag.HasFlag(GameInformationV2InvictusFlags.DisplayShield); }
            set { SetInvictusFlag(value, GameInformationV2InvictusFlags.DisplayShield); }
        }

        public bool InvictusDisplayFlashlight
        {
            get { return InvictusFlag.HasFlag(GameInformationV2InvictusFlags.DisplayFlashlight); }
            set { SetInvictusFlag(value, GameInformationV2InvictusFlags.DisplayFlashlight); }
        }
        #endregion

        #region Submachine Gun info
        /// <summary>
        /// Written only for the two submachine gun device types. It has no boolean property and is
        /// changed through AddSmgInfo.
        /// </summary>
        public GameInformationV2SmgFlags SmgFlag { get; set; }
        #endregion

        #region Precision Gun

        public byte PgGunGunType { get; set; }

        #endregion

        #region Vest info
        /// <summary>
        /// Only the first three entries are read, and any further shooters are never serialized.
        /// The VestWeapon getters read Count directly, so the list must not be null when a
        /// CommanderVest payload is built.
        /// </summary>
        public List<ISlaveDevice> VestSlaveDeviceShooters { get; set; }
        #endregion

        #region Vest weapon info

        public uint VestWeapon0ESN
        {
            // A missing slot yields ESN 0 and Id 0. For example, with two shooters, VestWeapon2ESN
            // and VestWeapon2Id both return 0 while slots 0 and 1 come from the list.
            get { return VestSlaveDeviceShooters.Count > 0 ? VestSlaveDeviceShooters[0].DeviceId : 0; }
        }

        public short VestWeapon0Id
        {
            get { return VestSlaveDeviceShooters.Count > 0 ? VestSlaveDeviceShooters[0].GunId : (short)0; }
        }

        public uint VestWeapon1ESN
        {
            get { return VestSlaveDeviceShooters.Count > 1 ? VestSlaveDeviceShooters[1].DeviceId : 0; }
        }

        public short VestWeapon1Id
        {
            get { return VestSlaveDeviceShooters.Count > 1 ? VestSlaveDeviceShooters[1].GunId : (short)0; }
        }

        public uint VestWeapon2ESN
        {
            get { return VestSlaveDeviceShooters.Count > 2 ? VestSlaveDeviceShooters[2].DeviceId : 0; }
        }

        public short VestWeapon2Id
        {
            get { return VestSlaveDeviceShooters.Count > 2 ? VestSlaveDeviceShooters[2].GunId : (short)0; }
        }
        #endregion

        #region Shotgun flags
        /// <summary>
        /// Written only when DeviceType is ShotgunGun.
        /// </summary>
        public GameInformationV2ShotgunFlags ShotgunFlag { get; set; }

        public bool ShotgunEnableSlamFire
        {
            get { return ShotgunFlag.HasFlag(GameInformationV2ShotgunFlags.EnableSlamFire); }
            set { SetShotgunFlag(value, GameInformationV2ShotgunFlags.EnableSlamFire); }
        }
        #endregion

        #region Constructors

        public ServerGameInformationV2(string destinationAddress, short sessionId, DeviceType deviceType)
            : base(HailCmdType.ServerGameInformation, HailFlags.RequiresAcknowledgment, destinationAddress)
        {
            SessionId = sessionId;
            DeviceType = deviceType;
            // GameFlag starts at zero, so clearing these bits leaves it at zero. These lines spell
            // out the defaults rather than change anything.
            ModifyCurrent = false;
            UseErrorCorrection = false;
            FireWhileSpawning = false;
            TeamNumber = 1;
            GameDurationSeconds = 0;                     // infinite
            RespawnBoxDelayMs = 3000;
            StartingHealth = 1;
            AfterDamageInvulnerabilityMs = 300;
            MaxRespawnCount = byte.MaxValue;             // infinite
            AutoShootPeriodMs = 0;
            GunOutputMode = GunOutputMode.MrfOutput;
            InvictusGripButtonEffect = TriggerEffectMode.Heavy;
            InvictusHalfTriggerButtonEffect = TriggerEffectMode.Light;
            TeamBaseColor = new LedColor(0, 0, 0);
            TeamActiveColor = new LedColor(0, 0, 0);
            // Starts empty so the vest getters return zeros before AddVestInfo is called.
            VestSlaveDeviceShooters = new List<ISlaveDevice>();
            ShotgunEnableSlamFire = false;
        }
        #endregion

        /// <summary>
        /// The receiver reads the payload by position, so the order of these appends is the wire
        /// layout. Reordering or resizing a field shifts every field after it.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var returnVal = new List<byte>();
            returnVal.AddRange(SessionId.GetBytes());
            // Only one byte of the game flags is sent.
            returnVal.Add((byte)GameFlag);
            returnVal.Add(TeamNumber);
            returnVal.AddRange(GameDurationSeconds.GetBytes());
            returnVal.AddRange(AfterDamageInvulnerabilityMs.GetBytes());
            returnVal.AddRange(AutoRespawnTimeMs.GetBytes());
            returnVal.AddRange(RespawnBoxDelayMs.GetBytes());
            returnVal.Add(MaxRespawnCount);
            returnVal.Add(StartingRespawns);
            returnVal.Add((byte)GunOutputMode);
            returnVal.AddRange(IrId.GetBytes());
            returnVal.Add(MagazineSize);
            returnVal.Add(RoundsInMagazine);
            returnVal.AddRange(MaxAmmo.GetBytes());
            returnVal.AddRange(RespawnAmmo.GetBytes());
            returnVal.AddRange(StartingAmmo.GetBytes());
            returnVal.AddRange(MaxHealth.GetBytes());
            returnVal.AddRange(RespawnHealth.GetBytes());
            returnVal.AddRange(StartingHealth.GetBytes());
            returnVal.AddRange(AutoShootId.GetBytes());
            returnVal.AddRange(AutoShootPeriodMs.GetBytes());
            returnVal.AddRange(TeamBaseColor.GetBytes());
            returnVal.AddRange(TeamActiveColor.GetBytes());

            // Chooses the device-specific tail that follows the common block.
            switch (DeviceType)
            {
                case DeviceType.Invictus:
                    returnVal.Add((byte)InvictusFlag);
                    returnVal.Add((byte)InvictusGripButtonEffect);
                    returnVal.Add((byte)InvictusHalfTriggerButtonEffect);
                    break;
                case DeviceType.SubmachineGun:
                case DeviceType.SubmachineGunTwoTone:
                    returnVal.Add((byte)SmgFlag);
                    break;
                case DeviceType.ShotgunGun:
                    returnVal.Add((byte)ShotgunFlag);
                    break;
                // All three ESN/Id pairs are always written, zero-filled for missing shooters, so
                // the vest tail has the same length whatever the list holds.
                case DeviceType.CommanderVest:
                    //ESN's/Ids
                    returnVal.AddRange(VestWeapon0ESN.GetBytes());
                    returnVal.AddRange(VestWeapon0Id.GetBytes());
                    returnVal.AddRange(VestWeapon1ESN.GetBytes());
                    returnVal.AddRange(VestWeapon1Id.GetBytes());
                    returnVal.AddRange(VestWeapon2ESN.GetBytes());
                    returnVal.AddRange(VestWeapon2Id.GetBytes());
                    break;
                // These devices get no tail, so the payload ends after TeamActiveColor.
                case DeviceType.KineticVest:
                case DeviceType.ModularPeripheral:
                    //All flags have already been added
                    break;
                // A command built for any other device type is constructed without complaint but
                // fails here, when the payload is built.
                default:
                    throw new InvalidOperationException($"Unsupported Device Type during ServerGameInformationV2 serialization: {DeviceType}");
            }

            return returnVal.ToArray();
        }

        #region Helpers
        /// <summary>
        /// ORing in sets the bit and ANDing with the complement clears it, leaving other bits
        /// untouched. For example, if ModifyCurrent and UseErrorCorrection are both set, clearing
        /// UseErrorCorrection leaves ModifyCurrent set.
        /// </summary>
        private void SetGameFlag(bool value, GameInformationV2Flags flag)
        {
            if (value)
            {
                GameFlag |= flag;
                return;
            }
            GameFlag &= ~flag;
        }

        private void SetInvictusFlag(bool value, GameInformationV2InvictusFlags flag)
        {
            if (value)
            {
                InvictusFlag |= flag;
                return;
            }
            InvictusFlag &= ~flag;
        }

        private void SetSmgFlag(bool value, GameInformationV2SmgFlags flag)
        {
            if (value)
            {
                SmgFlag |= flag;
                return;
            }
            SmgFlag &= ~flag;
        }

        private void SetShotgunFlag(bool value, GameInformationV2ShotgunFlags flag)
        {
            if (value)
            {
                ShotgunFlag |= flag;
                return;
            }
            ShotgunFlag &= ~flag;
        }

        /// <summary>
        /// Replaces both colours at once.
        /// </summary>
        public void AddColorInfo(LedColor baseColor, LedColor activeColor)
        {
            TeamBaseColor = baseColor;
            TeamActiveColor = activeColor;
        }

        /// <summary>
        /// Assigns the whole flag value, so earlier InvictusDisplayShield or
        /// InvictusDisplayFlashlight settings are overwritten by whatever flags are passed.
        /// </summary>
        public void AddInvictusInfo(GameInformationV2InvictusFlags flags, TriggerEffectMode gripButtonEffect, TriggerEffectMode halfTriggerEffect)
        {
            InvictusFlag = flags;
            InvictusGripButtonEffect = gripButtonEffect;
            InvictusHalfTriggerButtonEffect = halfTriggerEffect;
        }

        /// <summary>
        /// Changes only the EasyReload bit and keeps any other SmgFlag bits.
        /// </summary>
        public void AddSmgInfo(bool easyReload)
        {
            SetSmgFlag(easyReload, GameInformationV2SmgFlags.EasyReload);
        }

        public void AddShotgunInfo(bool enableSlamFire)
        {
            SetShotgunFlag(enableSlamFire, GameInformationV2ShotgunFlags.EnableSlamFire);
        }

        /// <summary>
        /// Copies into a new list, so later changes to the caller's sequence do not reach this
        /// command. A null argument makes the List constructor throw ArgumentNullException.
        /// </summary>
        public void AddVestInfo(IEnumerable<ISlaveDevice> slaveDevices)
        {
            VestSlaveDeviceShooters = new List<ISlaveDevice>(slaveDevices);
        }
        #endregion
    }
}
