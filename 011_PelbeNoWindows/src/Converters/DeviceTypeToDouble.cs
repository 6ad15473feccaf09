/*
 * Turns a DeviceType into a double taken from a per-device setting on the converter instance. Each
 * device case in the switch reads its own nullable property. A property left null, or a device
 * value that has no case, falls through to DefaultValue. The whole mapping is set through these
 * properties, so separate instances can hold separate numeric lookups. Convert is the typed
 * override for AbstractConverter and keeps no state beyond the properties.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    /// <summary>
    /// Per-device values are nullable so that a value that was never set can be told apart from a
    /// real 0.0. The fallback at the end of Convert depends on that difference.
    /// </summary>
    public class DeviceTypeToDouble : AbstractConverter<DeviceType, double>
    {
        /// <summary>
        /// Fallback for every device whose property is null and for any DeviceType value without a
        /// case below. As a plain double it is 0.0 unless it is set.
        /// </summary>
        public double DefaultValue { get; set; }

        /// <summary>
        /// Each nullable property below is read by one case, named like the DeviceType member it
        /// serves. Leaving it null hands that device to DefaultValue.
        /// </summary>
        public double? Unknown { get; set; }
        public double? PGGun2Battery { get; set; }
        public double? PGGun { get; set; }
        public double? Valkyrie { get; set; }
        public double? IRVest { get; set; }
        public double? Tablet { get; set; }
        public double? StressX { get; set; }
        public double? StressXAdapter { get; set; }
        public double? IRM4 { get; set; }
        public double? IRPistol { get; set; }
        public double? IRHeadband { get; set; }
        public double? CCM { get; set; }
        public double? SRRF { get; set; }
        public double? Infrared { get; set; }
        public double? ICE { get; set; }
        public double? TCM { get; set; }
        public double? IRTargetWireless { get; set; }
        public double? IRBomb { get; set; }
        public double? CardSwiperIceMode { get; set; }
        public double? RfidReader { get; set; }
        public double? IRM4r2 { get; set; }
        public double? RespawnBox { get; set; }
        public double? ZombieBite { get; set; }
        public double? DominationBox { get; set; }
        public double? Bell { get; set; }
        public double? CoreBell { get; set; }
        public double? IRBandolier { get; set; }
        public double? AmmoBox { get; set; }
        public double? HeavyMachineGun { get; set; }
        public double? CO2FillStation { get; set; }
        public double? IRTargetWired { get; set; }
        public double? RespawnPod { get; set; }
        public double? AssaultPod { get; set; }
        public double? CardSwiperKioskMode { get; set; }
        public double? HeroBlast { get; set; }
        public double? Barracks { get; set; }
        public double? IRPistolGaming { get; set; }
        public double? CCMEthernet { get; set; }
        public double? IrSubMachineGun { get; set; }
        public double? Invictus { get; set; }
        public double? IrShotgun { get; set; }
        public double? IrSaw { get; set; }
        public double? MSC { get; set; }


        /// <summary>
        /// Looks up the property for value and returns it, or returns DefaultValue when that lookup
        /// gives null. Example: with PGGun = 0.5 and DefaultValue = 1, PGGun yields 0.5, while
        /// Tablet, left unset, yields 1.
        /// </summary>
        protected override double Convert(DeviceType value)
        {
            // Starts as null so that an enum value matched by no case ends at DefaultValue rather
            // than at some leftover number.
            double? doubleValue = null;

            // DeviceType has members with no case here, such as IRTargetMultiHit, IRSaber,
            // IRKiller and IRGrenade. They leave the switch with doubleValue still null and so get
            // DefaultValue. A new device type needs both a property and a case, or it quietly
            // takes the default.
            switch (value)
            {
                // Unknown has its own property, so the Unknown device can be given a value that
                // differs from DefaultValue.
                case DeviceType.Unknown:
                    doubleValue = Unknown;
                    break;
                case DeviceType.PGGun2Battery:
                    doubleValue = PGGun2Battery;
                    break;
                case DeviceType.PGGun:
                    doubleValue = PGGun;
                    break;
                case DeviceType.Valkyrie:
                    doubleValue = Valkyrie;
                    break;
                case DeviceType.IRVest:
                    doubleValue = IRVest;
                    break;
                case DeviceType.Tablet:
                    doubleValue = Tablet;
                    break;
                case DeviceType.StressX:
                    doubleValue = StressX;
                    break;
                case DeviceType.StressXAdapter:
                    doubleValue = StressXAdapter;
                    break;
                case DeviceType.IRM4:
                    doubleValue = IRM4;
                    break;
                case DeviceType.IRPistol:
                    doubleValue = IRPistol;
                    break;
                case DeviceType.IRHeadband:
                    doubleValue = IRHeadband;
                    break;
                case DeviceType.CCM:
                    doubleValue = CCM;
                    break;
                case DeviceType.SRRF:
                    doubleValue = SRRF;
                    break;
                case DeviceType.Infrared:
                    doubleValue = Infrared;
                    break;
                case DeviceType.ICE:
                    doubleValue = ICE;
                    break;
                case DeviceType.TCM:
                    doubleValue = TCM;
                    break;
                case DeviceType.IRTargetWireless:
                    doubleValue = IRTargetWireless;
                    break;
                case DeviceType.IRBomb:
                    doubleValue = IRBomb;
                    break;
                case DeviceType.CardSwiperIceMode:
                    doubleValue = CardSwiperIceMode;
                    break;
                case DeviceType.RfidReader:
                    doubleValue = RfidReader;
                    break;
                case DeviceType.IRM4r2:
                    doubleValue = IRM4r2;
                    break;
                case DeviceType.RespawnBox:
                    doubleValue = RespawnBox;
                    break;
                case DeviceType.ZombieBite:
                    doubleValue = ZombieBite;
                    break;
                case DeviceType.DominationBox:
                    doubleValue = DominationBox;
                    break;
                case DeviceType.Bell:
                    doubleValue = Bell;
                    break;
                case DeviceType.CoreBell:
                    doubleValue = CoreBell;
                    break;
                case DeviceType.IRBandolier:
                    doubleValue = IRBandolier;
                    break;
                case DeviceType.AmmoBox:
                    doubleValue = AmmoBox;
                    break;
                case DeviceType.HeavyMachineGun:
                    doubleValue = HeavyMachineGun;
                    break;
                case DeviceType.CO2FillStation:
                    doubleValue = CO2FillStation;
                    break;
                case DeviceType.IRTargetWired:
                    doubleValue = IRTargetWired;
                    break;
                case DeviceType.RespawnPod:
                    doubleValue = RespawnPod;
                    break;
                case DeviceType.AssaultPod:
                    doubleValue = AssaultPod;
                    break;
                case DeviceType.CardSwiperKioskMode:
                    doubleValue = CardSwiperKioskMode;
                    break;
                case DeviceType.HeroBlast:
                    doubleValue = HeroBlast;
                    break;
                case DeviceType.Barracks:
                    doubleValue = Barracks;
                    break;
                case DeviceType.IRPistolGaming:
                    doubleValue = IRPistolGaming;
                    break;
                case DeviceType.CCMEthernet:
                    doubleValue = CCMEthernet;
                    break;
                case DeviceType.IrSubMachineGun:
                    doubleValue = IrSubMachineGun;
                    break;
                case DeviceType.Invictus:
                    doubleValue = Invictus;
                    break;
                // Every case assigns and then breaks, so the order of cases has no effect; MSC
                // coming before IrShotgun and IrSaw changes nothing.
                case DeviceType.MSC:
                    doubleValue = MSC;
                    break;
                case DeviceType.IrShotgun:
                    doubleValue = IrShotgun;
                    break;
                case DeviceType.IrSaw:
                    doubleValue = IrSaw;
                    break;
            }

            // The ?? operator only tests for null. A property set to 0.0 returns 0.0, not
            // DefaultValue. The only way to make a set property defer to DefaultValue again is to
            // clear it back to null.
            return doubleValue ?? DefaultValue;
        }
    }
}
