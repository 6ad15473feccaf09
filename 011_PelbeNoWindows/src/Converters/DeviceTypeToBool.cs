/*
 * Maps a DeviceType to a bool for bindings, so each device type can have its own answer while
 * every other type falls back to one shared default. In Convert's switch, each nullable property
 * is matched to the enum member of the same name. A property's value wins whenever it is set, and
 * DefaultValue is used whenever the property is null or no case matches. Setting DefaultValue once
 * and overriding only a few types keeps markup short. For example, DefaultValue false with IRVest
 * true and Tablet true yields true only for vests and tablets.
 */
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class DeviceTypeToBool : AbstractConverter<DeviceType, bool>
    {
        /// <summary>
        /// The answer for every device type whose own property is still null, and for any value
        /// that no case matches. As a plain bool it starts as false, so a converter with nothing
        /// set returns false for every input.
        /// </summary>
        public bool DefaultValue { get; set; }

        /// <summary>
        /// Overridable bool values for each type of <see cref="DeviceType"/>
        /// </summary>
        public bool? Unknown { get; set; }
        /// <summary>
        /// Each property here is nullable so that it has three states: null defers to DefaultValue,
        /// while true and false override it. An explicit false therefore still wins when
        /// DefaultValue is true, which a plain bool could not express.
        /// </summary>
        public bool? PGGun2Battery { get; set; }
        public bool? PGGun { get; set; }
        public bool? Valkyrie { get; set; }
        public bool? IRVest { get; set; }
        public bool? Tablet { get; set; }
        public bool? StressX { get; set; }
        public bool? StressXAdapter { get; set; }
        public bool? IRM4 { get; set; }
        public bool? IRPistol { get; set; }
        public bool? IRHeadband { get; set; }
        public bool? CCM { get; set; }
        public bool? SRRF { get; set; }
        public bool? Infrared { get; set; }
        public bool? ICE { get; set; }
        public bool? TCM { get; set; }
        public bool? IRTargetWireless { get; set; }
        public bool? IRBomb { get; set; }
        public bool? CardSwiperIceMode { get; set; }
        public bool? RfidReader { get; set; }
        public bool? IRM4r2 { get; set; }
        public bool? RespawnBox { get; set; }
        public bool? ZombieBite { get; set; }
        public bool? DominationBox { get; set; }
        public bool? Bell { get; set; }
        public bool? CoreBell { get; set; }
        public bool? IRBandolier { get; set; }
        public bool? AmmoBox { get; set; }
        public bool? HeavyMachineGun { get; set; }
        public bool? CO2FillStation { get; set; }
        public bool? IRTargetWired { get; set; }
        public bool? RespawnPod { get; set; }
        public bool? AssaultPod { get; set; }
        public bool? CardSwiperKioskMode { get; set; }
        public bool? HeroBlast { get; set; }
        public bool? Barracks { get; set; }
        public bool? IRPistolGaming { get; set; }
        public bool? CCMEthernet { get; set; }
        public bool? IrSubMachineGun { get; set; }
        public bool? Invictus { get; set; }
        public bool? IrShotgun { get; set; }
        public bool? IrSaw { get; set; }

        /// <summary>
        /// Looks up the override for the incoming type through a switch that pairs each enum member
        /// with its same-named property, then turns an unset override into DefaultValue. Example:
        /// with DefaultValue true and StressX false, StressX yields false, StressXAdapter (unset)
        /// yields true, and Unknown yields true unless Unknown is set.
        /// </summary>
        protected override bool Convert(DeviceType value)
        {
            // Starts as null so that a value no case matches takes the same fallback path as an
            // unset property, without needing a default branch.
            bool? returnValue = null;

            // Adding a DeviceType member needs both a new nullable property and a case here;
            // without the case, the new type always gets DefaultValue, even if a property with its
            // name exists.
            switch(value)
            {
                case DeviceType.Unknown:
                    returnValue = Unknown;
                    break;
                case DeviceType.PGGun2Battery:
                    returnValue = PGGun2Battery;
                    break;
                case DeviceType.PGGun:
                    returnValue = PGGun;
                    break;
                case DeviceType.Valkyrie:
                    returnValue = Valkyrie;
                    break;
                case DeviceType.IRVest:
                    returnValue = IRVest;
                    break;
                case DeviceType.Tablet:
                    returnValue = Tablet;
                    break;
                case DeviceType.StressX:
                    returnValue = StressX;
                    break;
                case DeviceType.StressXAdapter:
                    returnValue = StressXAdapter;
                    break;
                case DeviceType.IRM4:
                    returnValue = IRM4;
                    break;
                case DeviceType.IRPistol:
                    returnValue = IRPistol;
                    break;
                case DeviceType.IRHeadband:
                    returnValue = IRHeadband;
                    break;
                case DeviceType.CCM:
                    returnValue = CCM;
                    break;
                case DeviceType.SRRF:
                    returnValue = SRRF;
                    break;
                case DeviceType.Infrared:
                    returnValue = Infrared;
                    break;
                case DeviceType.ICE:
                    returnValue = ICE;
                    break;
                case DeviceType.TCM:
                    returnValue = TCM;
                    break;
                case DeviceType.IRTargetWireless:
                    returnValue = IRTargetWireless;
                    break;
                case DeviceType.IRBomb:
                    returnValue = IRBomb;
                    break;
                case DeviceType.CardSwiperIceMode:
                    returnValue = CardSwiperIceMode;
                    break;
                case DeviceType.RfidReader:
                    returnValue = RfidReader;
                    break;
                case DeviceType.IRM4r2:
                    returnValue = IRM4r2;
                    break;
                case DeviceType.RespawnBox:
                    returnValue = RespawnBox;
                    break;
                case DeviceType.ZombieBite:
                    returnValue = ZombieBite;
                    break;
                case DeviceType.DominationBox:
                    returnValue = DominationBox;
                    break;
                case DeviceType.Bell:
                    returnValue = Bell;
                    break;
                case DeviceType.CoreBell:
                    returnValue = CoreBell;
                    break;
                case DeviceType.IRBandolier:
                    returnValue = IRBandolier;
                    break;
                case DeviceType.AmmoBox:
                    returnValue = AmmoBox;
                    break;
                case DeviceType.HeavyMachineGun:
                    returnValue = HeavyMachineGun;
                    break;
                case DeviceType.CO2FillStation:
                    returnValue = CO2FillStation;
                    break;
                case DeviceType.IRTargetWired:
                    returnValue = IRTargetWired;
                    break;
                case DeviceType.RespawnPod:
                    returnValue = RespawnPod;
                    break;
                case DeviceType.AssaultPod:
                    returnValue = AssaultPod;
                    break;
                case DeviceType.CardSwiperKioskMode:
                    returnValue = CardSwiperKioskMode;
                    break;
                case DeviceType.HeroBlast:
                    returnValue = HeroBlast;
                    break;
                case DeviceType.Barracks:
                    returnValue = Barracks;
                    break;
                case DeviceType.IRPistolGaming:
                    returnValue = IRPistolGaming;
                    break;
                case DeviceType.CCMEthernet:
                    returnValue = CCMEthernet;
                    break;
                case DeviceType.IrSubMachineGun:
                    returnValue = IrSubMachineGun;
                    break;
                case DeviceType.Invictus:
                    returnValue = Invictus;
                    break;
                case DeviceType.IrShotgun:
                    returnValue = IrShotgun;
                    break;
                case DeviceType.IrSaw:
                    returnValue = IrSaw;
                    break;
            }

            // DefaultValue enters only here: a set property is returned as it is, including false,
            // and only null falls through.
            return returnValue ?? DefaultValue;
        }
    }
}
