/*
 * Flag sets for game information: a 16-bit set for the first version, and byte or int sets for the
 * V2 message and its per-weapon parts.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum GameInformationFlags : short
    {
        Nothing = 0,
        ModifyCurrent = 1 << 0,
        RespawnBoxEnabled = 1 << 1,
        MachineGunsEnabled = 1 << 2,
        SmartHostRecordPresent = 1 << 3,
        SmartHostShowsLiveScore = 1 << 4,
        UseErrorCorrection = 1 << 5,
        SmgEasyReload = 1 << 6
    }

    /// <summary>
    /// Bit positions differ from GameInformationFlags: UseErrorCorrection is bit 1 here but bit 5
    /// there, so a value must be mapped by name, not cast.
    /// </summary>
    [Flags]
    public enum GameInformationV2Flags : byte
    {
        Nothing = 0,
        ModifyCurrent = 1 << 0,
        UseErrorCorrection = 1 << 1,
        FireWhileSpawning = 1 << 2
    }

    public enum GameInformationV2ShotgunFlags : Int32
    {
        Nothing = 0,
        EnableSlamFire =  1 << 0,
    }

    [Flags]
    public enum GameInformationV2SmgFlags : byte
    {
        Nothing = 0,
        EasyReload = 1 << 0
    }

    [Flags]
    public enum GameInformationV2InvictusFlags : byte
    {
        Nothing = 0,
        DisplayShield = 1 << 0,
        DisplayFlashlight = 1 << 1,
        /// <summary>
        /// Each alias reuses one of the two bits: the shield names equal 1 and the flashlight names
        /// equal 2.
        /// </summary>
        InvictusShield = DisplayShield,
        FlashlightEnabled = DisplayFlashlight,
        InvictusWeaponShieldEnabled = DisplayShield,
        InvictusWeaponFlashlightEnabled = DisplayFlashlight
    }
}
