/*
 * Holds one global, mutable table of damage, heal, magazine and timing settings, and turns a
 * device type, subtype and player mode into a number from it. GetNormalDamage and GetTeamDamage
 * both start from a per-weapon base value from GetWeaponDamage. The device type can then override
 * that base with a mode-specific value or with a per-subtype lookup, and GetTeamDamage finally
 * zeroes positive results unless friendly fire is on. GetAmmoCapacity follows the same
 * subtype-then-device dispatch for magazine sizes. All values live in static properties that the
 * static constructor fills through ResetSettings, so every caller shares them and a setter
 * anywhere changes the results everywhere.
 */
using TalroDor.Common.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.IO.Ports.RS485.Target.Messages;

using PelbeNo.IO.Ports;

namespace TalroDor.Common.Helpers {
    /// <summary>
    /// Damage configurable static class for all weapons and players.
    /// </summary>
    public static class DamageUtility {

        #region CTOR

        /// <summary>
        /// Initializes all damages with their default values.
        /// </summary>
        static DamageUtility() {
            // Runs once before any member is first used, so no property is read at its type's zero
            // default. ResetSettings can be called again later to undo changes made at runtime.
            ResetSettings();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Damage values are signed. GetTeamDamage zeroes positive values when friendly fire is
        /// off, while the medic, respawn and heal settings default to negative values that it lets
        /// through.
        /// </summary>
        public static short CalnoNexDamage { get; set; }
        public static short CalnoNexMedicDamage { get; set; }
        /// <summary>
        /// Defaults to -1. GetNormalDamage uses it for RespawnFunction mode and GetTeamDamage uses
        /// it for Respawn mode.
        /// </summary>
        public static short CalnoNexMedicRespawnDamage { get; set; }
        public static short ValkyrieDamage { get; set; }
        public static short ValkyrieMedicDamage { get; set; }
        public static short ValkyrieMedicRespawnDamage { get; set; }
        public static short HeadbandMedicDamage { get; set; }
        /// <summary>
        /// GetWeaponDamage also returns this as the base damage for RangeRedTagger with the plain
        /// M4 subtypes.
        /// </summary>
        public static short HeadbandZombieDamage { get; set; }
        /// <summary>
        /// GetWeaponDamage also returns this as the base damage for RangeBlueTagger, so changing it
        /// changes that tagger too.
        /// </summary>
        public static short HeadbandRespawnDamage { get; set; }
        /// <summary>
        /// Used for RangePistol, RangeDartailta, RangeOberonArc and RangeOberonBiggerLed with the
        /// plain M4 subtypes, and for the MicroPistolPulseLaser subtype on any device.
        /// </summary>
        public static short PistolDamage { get; set; }
        public static short M4StandardDamage { get; set; }
        public static short M4LightDamage { get; set; }
        public static short M4MediumDamage { get; set; }
        public static short M4HeavyDamage { get; set; }
        public static short M4SniperDamage { get; set; }
        public static short SmgDamage { get; set; }
        /// <summary>
        /// Held as a short but returned by GetAmmoCapacity through a byte cast, like
        /// InvictusMagazineSize and IrShotgunMagazineSize, so keep these sizes within 0 to 255.
        /// </summary>
        public static short SmgMagazineSize { get; set; }
        public static ReloadMode SmgReloadMode { get; set; }
        public static short HeroBlastCommandoDamage { get; set; }
        public static short HeroBlastTitanDamage { get; set; }
        /// <summary>
        /// Returned for the medic subtype by GetHeroBlastTeamDamage and by GetHealAmountFor.
        /// GetHeroBlastNormalDamage gives that subtype 0 instead.
        /// </summary>
        public static short HeroBlastMedicDamage { get; set; }
        public static short HeroBlastStandardDamage { get; set; }

        public static short InvictusStandardDamage { get; set; }
        public static short InvictusTitanDamage { get; set; }
        public static short InvictusCommandoDamage { get; set; }
        /// <summary>
        /// Tied to the RangeInvictusTaggerSupply subtype in GetInvictusTeamDamage and to the device
        /// type in GetHealAmountFor.
        /// </summary>
        public static short InvictusMedicDamage { get; set; }
        public static short InvictusMagazineSize { get; set; }
        public static bool InvictusShieldEnabled { get; set; }
        public static bool InvictusFlashlightEnabled { get; set; }
        public static TriggerEffectMode InvictusHalfTriggerEffectMode { get; set; }
        public static TriggerEffectMode InvictusGripTriggerEffectMode { get; set; }

        public static short IrShotgunStandardDamage { get; set; }
        public static short IrShotgunLongRangeDamage { get; set; }
        public static short IrShotgunMagazineSize { get; set; }
        public static bool IrShotgunSlamFireEnabled { get; set; }

        public static short IrSawDamage { get; set; }

        public static short IrGrenadeDamage { get; set; }

        public static short BorgHealthPerPlayer { get; set; }
        public static short TicketsPerPlayer { get; set; }

        /// <summary>
        /// GetAmmoCapacity returns these byte capacities as they are. The plain M4 one covers
        /// RangeElectronicArcM4, RangeGG4 and RangeSilencedM4 with the plain M4 subtypes, while the
        /// LRSAP and sniper ones are chosen by subtype alone.
        /// </summary>
        public static byte PistolMagazineCapacity { get; set; }
        public static byte M4MagazineCapacity { get; set; }
        public static byte M4LightMagazineCapacity { get; set; }
        public static byte M4MediumMagazineCapacity { get; set; }
        public static byte M4HeavyMagazineCapacity { get; set; }
        public static byte M4SniperMagazineCapacity { get; set; }
        public static int RespawnBoxDelaySeconds { get; set; }
        public static int AfterDamageInvulnerabilityMilliseconds { get; set; }
        /// <summary>
        /// Read by ToAutoShootMilliseconds, which returns it for every mode except Browser and
        /// Zombie.
        /// </summary>
        public static int AutoShootPeriodMedic { get; set; }
        public static int AutoShootPeriodZombie { get; set; }
        public static short ForceHealAmount { get; set; }
        public static short ServerDamageAmount { get; set; }
        public static short ServerHealAmount { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Assigns every property its default. The order does not matter because no value is
        /// derived from another. Most primary weapons default to 50 damage, the medic and heal
        /// settings are negative, and magazine sizes range from 5 to 50.
        /// </summary>
        public static void ResetSettings() {
            CalnoNexDamage = 50;
            ValkyrieDamage = 50;
            CalnoNexMedicDamage = -50;
            CalnoNexMedicRespawnDamage = -1;
            ValkyrieMedicDamage = -50;
            ValkyrieMedicRespawnDamage = -1;
            HeadbandMedicDamage = -50;
            HeadbandRespawnDamage = -1;
            HeadbandZombieDamage = 100;
            PistolDamage = 50;
            M4StandardDamage = 50;
            M4LightDamage = 34;
            M4MediumDamage = 15;
            M4HeavyDamage = 20;
            M4SniperDamage = 100;
            HeroBlastCommandoDamage = 20;
            HeroBlastMedicDamage = -20;
            HeroBlastStandardDamage = 25;
            HeroBlastTitanDamage = 100;
            InvictusCommandoDamage = 20;
            InvictusMedicDamage = -20;
            InvictusStandardDamage = 25;
            InvictusTitanDamage = 100;
            InvictusShieldEnabled = true;
            InvictusFlashlightEnabled = true;
            InvictusGripTriggerEffectMode = TriggerEffectMode.AutoTriggerOnDraw;
            InvictusHalfTriggerEffectMode = TriggerEffectMode.None;
            InvictusMagazineSize = 30;
            PistolMagazineCapacity = 15;
            M4MagazineCapacity = 30;
            M4LightMagazineCapacity = 30;
            M4MediumMagazineCapacity = 50;
            M4HeavyMagazineCapacity = 50;
            M4SniperMagazineCapacity = 5;
            AutoShootPeriodMedic = 250;
            AutoShootPeriodZombie = 250;
            AfterDamageInvulnerabilityMilliseconds = 100;
            RespawnBoxDelaySeconds = 3;
            BorgHealthPerPlayer = 1000;
            TicketsPerPlayer = 4;
            ForceHealAmount = -25;
            ServerDamageAmount = 50;
            ServerHealAmount = -25;
            IrGrenadeDamage = 25;
            SmgDamage = 50;
            SmgMagazineSize = 30;
            SmgReloadMode = ReloadMode.ByClip;
            IrShotgunStandardDamage = 100;
            IrShotgunLongRangeDamage = 20;
            IrShotgunMagazineSize = 5;
            IrShotgunSlamFireEnabled = false;
            IrSawDamage = 25;
        }

        /// <summary>
        /// Works out the damage for a hit on an opponent, as an extension on the device type. It
        /// takes the base from GetWeaponDamage and lets the device type override it: the two
        /// medic-capable weapons and the headbands swap in mode-specific values, RangeBlueTagger
        /// drops to 0 in Respawn mode, and the three class-based taggers ignore the base and look
        /// up their subtype. A mode with no matching case keeps the base value. Example:
        /// RangePredator with M4WithLaser in Medic mode starts at 50 and ends at -50.
        /// </summary>
        public static short GetNormalDamage(this DeviceType deviceType, SubType subType, HostDevicePlayerMode hostDevicePlayerMode) {
            var damage = GetWeaponDamage(deviceType, subType);
            if (deviceType == DeviceType.RangePredator)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.Medic:
                    case HostDevicePlayerMode.MedicForcedByAdministrator:
                        damage = CalnoNexMedicDamage;
                        break;
                    case HostDevicePlayerMode.RespawnFunction:
                        damage = CalnoNexMedicRespawnDamage;
                        break;
                }
            } else if (deviceType == DeviceType.SonawayMagazine) {
                switch (hostDevicePlayerMode) {
                    case HostDevicePlayerMode.Medic:
                    case HostDevicePlayerMode.MedicForcedByAdministrator:
                        damage = ValkyrieMedicDamage;
                        break;
                    case HostDevicePlayerMode.RespawnFunction:
                        damage = ValkyrieMedicRespawnDamage;
                        break;
                }
            } else if (deviceType == DeviceType.RangeTarget || deviceType == DeviceType.FriendlyFireHeadband) {
                // MedicForcedByAdministrator is not listed here, so that mode keeps the base
                // value. For headband types with an M4 subtype that base is 0, because
                // GetWeaponDamage has no case for them.
                switch (hostDevicePlayerMode) {
                    case HostDevicePlayerMode.Zombie:
                        damage = HeadbandZombieDamage;
                        break;
                    case HostDevicePlayerMode.RespawnFunction:
                        damage = HeadbandRespawnDamage;
                        break;
                    case HostDevicePlayerMode.Medic:
                        damage = HeadbandMedicDamage;
                        break;
                }
            } else if (deviceType == DeviceType.RangeBlueTagger) {
                // In Respawn mode the result is 0. Otherwise it is the base from GetWeaponDamage,
                // which is HeadbandRespawnDamage (-1 by default) for the plain M4 subtypes.
                damage = (short)(hostDevicePlayerMode != HostDevicePlayerMode.Respawn ? damage : 0);
            } else if (deviceType == DeviceType.RangeEliteHeroTagger) {
                // The base from GetWeaponDamage is discarded and the subtype alone picks the
                // value, so RangeEliteHeroTaggerTitan gives 100 whatever the player mode.
                damage = GetHeroBlastNormalDamage(subType);
            } else if (deviceType == DeviceType.RangeInvictusTagger) {
                damage = GetInvictusNormalDamage(subType);
            } else if (deviceType == DeviceType.RangeIgniteShotgun) {
                damage = GetShotgunNormalDamage(subType);
            }
            return damage;
        }

        /// <summary>
        /// Works out the damage for a hit on a teammate by the same base-then-override path as
        /// GetNormalDamage, but with different modes. The headbands and medic weapons react to
        /// Respawn rather than RespawnFunction, and Redeemer and ReclaimMedic also select the medic
        /// value. Example: RangePredator with M4WithLaser in an unlisted mode, friendly fire off,
        /// starts at 50 and becomes 0, while the same call in Medic mode returns -50.
        /// </summary>
        public static short GetTeamDamage(this DeviceType deviceType, SubType subType, HostDevicePlayerMode hostDevicePlayerMode, bool friendlyFire) {
            var damage = GetWeaponDamage(deviceType, subType);
            
            if (deviceType == DeviceType.RangeTarget || deviceType == DeviceType.FriendlyFireHeadband)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.Respawn:
                        damage = HeadbandRespawnDamage;
                        break;
                    case HostDevicePlayerMode.Medic:
                    case HostDevicePlayerMode.ReclaimMedic:
                        damage = HeadbandMedicDamage;
                        break;
                }
            }
            else if (deviceType == DeviceType.RangePredator)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.Respawn:
                        damage = CalnoNexMedicRespawnDamage;
                        break;
                    case HostDevicePlayerMode.Medic:
                    case HostDevicePlayerMode.MedicForcedByAdministrator:
                    case HostDevicePlayerMode.Redeemer:
                    case HostDevicePlayerMode.ReclaimMedic:
                        damage = CalnoNexMedicDamage;
                        break;
                }
            }
            else if (deviceType == DeviceType.SonawayMagazine)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.Respawn:
                        damage = ValkyrieMedicRespawnDamage;
                        break;
                    case HostDevicePlayerMode.Medic:
                    case HostDevicePlayerMode.MedicForcedByAdministrator:
                    case HostDevicePlayerMode.Redeemer:
                    case HostDevicePlayerMode.ReclaimMedic:
                        damage = ValkyrieMedicDamage;
                        break;
                }
            } else if (deviceType == DeviceType.RangeEliteHeroTagger) {
                // The helper already returns 0 for non-medic subtypes when friendly fire is off.
                // The final check therefore only affects the medic value, and only if that value
                // has been set positive.
                damage = GetHeroBlastTeamDamage(subType, friendlyFire);
            } else if (deviceType == DeviceType.RangeInvictusTagger) {
                damage = GetInvictusTeamDamage(subType, friendlyFire);
            } else if (deviceType == DeviceType.RangeIgniteShotgun) {
                damage = GetShotgunTeamDamage(subType, friendlyFire);
            }
            if (!friendlyFire && damage > 0) {
                damage = 0;
            }
            return damage;
        }

        /// <summary>
        /// Returns the base damage shared by both public damage methods. The LRSAP, sniper and
        /// micro pistol subtypes decide the value alone, and only the two plain M4 subtypes look at
        /// the device type. Examples: LRSAPLight on any device gives 34, M4WithLaser on RangeSmg
        /// gives 50, and an unlisted subtype or device gives 0.
        /// </summary>
        private static short GetWeaponDamage(DeviceType deviceType, SubType subType) {
            switch (subType) {
                case SubType.M4WithLaser:
                case SubType.M4WithoutLaser:
                    switch (deviceType) {
                        case DeviceType.RangePredator:
                            return CalnoNexDamage;
                        case DeviceType.RangeEliteHeroTagger:
                            return HeroBlastStandardDamage;
                        case DeviceType.RangeInvictusTagger:
                            return InvictusStandardDamage;
                        case DeviceType.RangeIgniteShotgun:
                            return IrShotgunStandardDamage;
                        case DeviceType.SonawayMagazine:
                            return ValkyrieDamage;
                        case DeviceType.RangeSilencedM4:
                        case DeviceType.RangeElectronicArcM4:
                        case DeviceType.RangeGG4:
                            return M4StandardDamage;
                        case DeviceType.RangeSmg:
                            return SmgDamage;
                        case DeviceType.RangeIgniteSaw:
                            return IrSawDamage;
                        case DeviceType.RangePistol:
                        case DeviceType.RangeDartailta:
                        case DeviceType.RangeOberonArc:
                        case DeviceType.RangeOberonBiggerLed:
                            return PistolDamage;
                        // The red and blue taggers reuse the headband values rather than settings
                        // of their own.
                        case DeviceType.RangeRedTagger:
                            return HeadbandZombieDamage;
                        case DeviceType.RangeBlueTagger:
                            return HeadbandRespawnDamage;
                        default:
                            return 0;
                    }
                case SubType.M4WithLaserSniper:
                    return M4SniperDamage;
                case SubType.LRSAPLight:
                    return M4LightDamage;
                case SubType.LRSAPMedium:
                    return M4MediumDamage;
                case SubType.LRSAPHeavy:
                    return M4HeavyDamage;
                case SubType.MicroPistolPulseLaser:
                    return PistolDamage;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps a hero tagger subtype to its damage against opponents. The medic subtype gets 0,
        /// and any unlisted subtype gets 1 rather than 0.
        /// </summary>
        private static short GetHeroBlastNormalDamage(SubType subType) {
            switch (subType) {
                case SubType.RangeEliteHeroTaggerStandard:
                    return HeroBlastStandardDamage;
                case SubType.RangeEliteHeroTaggerCommando:
                    return HeroBlastCommandoDamage;
                case SubType.RangeEliteHeroTaggerTitan:
                    return HeroBlastTitanDamage;
                case SubType.RangeEliteHeroTaggerMedic:
                    return 0;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// The medic subtype always returns its value. Other subtypes are 0 unless friendly fire is
        /// on, in which case they match the normal damage.
        /// </summary>
        private static short GetHeroBlastTeamDamage(SubType subType, bool friendlyFire) {
            if (subType == SubType.RangeEliteHeroTaggerMedic) {
                return HeroBlastMedicDamage;
            }
            return friendlyFire ? GetHeroBlastNormalDamage(subType) : (short)0;
        }

        /// <summary>
        /// Follows the same pattern as the hero tagger lookup: the supply subtype takes the 0 and
        /// unlisted subtypes get 1.
        /// </summary>
        private static short GetInvictusNormalDamage(SubType subType) {
            switch (subType) {
                case SubType.RangeInvictusTaggerStandard:
                    return InvictusStandardDamage;
                case SubType.RangeInvictusTaggerCommando:
                    return InvictusCommandoDamage;
                case SubType.RangeInvictusTaggerTitan:
                    return InvictusTitanDamage;
                case SubType.RangeInvictusTaggerSupply:
                    return 0;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// The shotgun has no zero-damage subtype; anything other than standard or long range gives
        /// 1.
        /// </summary>
        private static short GetShotgunNormalDamage(SubType subType) {
            switch (subType) {
                case SubType.RangeIgniteShotgunStandard:
                    return IrShotgunStandardDamage;
                case SubType.RangeIgniteShotgunLongRange:
                    return IrShotgunLongRangeDamage;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// The supply subtype takes the medic role here and returns InvictusMedicDamage even when
        /// friendly fire is off.
        /// </summary>
        private static short GetInvictusTeamDamage(SubType subType, bool friendlyFire) {
            if (subType == SubType.RangeInvictusTaggerSupply) {
                return InvictusMedicDamage;
            }
            return friendlyFire ? GetInvictusNormalDamage(subType) : (short)0;
        }

        /// <summary>
        /// With no medic subtype, the shotgun deals nothing to teammates unless friendly fire is
        /// on.
        /// </summary>
        private static short GetShotgunTeamDamage(SubType subType, bool friendlyFire) {
            return friendlyFire ? GetShotgunNormalDamage(subType) : (short)0;
        }

        /// <summary>
        /// Picks the auto-shoot period for a player mode. Browser gets 0 and Zombie gets its own
        /// setting. Every other mode, including ones that are not medic modes, falls back to the
        /// medic period, with the int setting cast to uint.
        /// </summary>
        public static uint ToAutoShootMilliseconds(this HostDevicePlayerMode playerMode) {
            switch (playerMode) {
                case HostDevicePlayerMode.Browser:
                    return 0;
                case HostDevicePlayerMode.Zombie:
                    return (uint)AutoShootPeriodZombie;
                default:
                    return (uint)AutoShootPeriodMedic;
            }
        }

        /// <summary>
        /// Uses the same dispatch as GetWeaponDamage, but for magazine sizes. Combinations with no
        /// capacity, including RangePredator or RangeEliteHeroTagger with an M4 subtype, return
        /// byte.MaxValue rather than 0. Examples: RangeGG4 with M4WithoutLaser gives 30, and
        /// LRSAPMedium on any device gives 50.
        /// </summary>
        public static byte GetAmmoCapacity(this DeviceType deviceType, SubType subType) {
            switch (subType) {
                case SubType.M4WithLaser:
                case SubType.M4WithoutLaser:
                    switch (deviceType) {
                        case DeviceType.RangeElectronicArcM4:
                        case DeviceType.RangeGG4:
                        case DeviceType.RangeSilencedM4:
                            return M4MagazineCapacity;
                        case DeviceType.RangeDartailta:
                        case DeviceType.RangePistol:
                        case DeviceType.RangeOberonBiggerLed:
                        case DeviceType.RangeOberonArc:
                            return PistolMagazineCapacity;
                        case DeviceType.RangeSmg:
                            return (byte)SmgMagazineSize;
                        case DeviceType.RangeInvictusTagger:
                            return (byte)InvictusMagazineSize;
                        case DeviceType.RangeIgniteShotgun:
                            return (byte)IrShotgunMagazineSize;
                        default:
                            return byte.MaxValue;
                    }
                case SubType.M4WithLaserSniper:
                    return M4SniperMagazineCapacity;
                case SubType.LRSAPLight:
                    return M4LightMagazineCapacity;
                case SubType.LRSAPMedium:
                    return M4MediumMagazineCapacity;
                case SubType.LRSAPHeavy:
                    return M4HeavyMagazineCapacity;
                default:
                    return byte.MaxValue;
            }
        }
        /// <summary>
        /// Counts six modes as medic modes, including Respawn, RespawnFunction and Redeemer, which
        /// the damage methods also map to medic or respawn values.
        /// </summary>
        public static bool IsHostDevicePlayerModeMedic(this HostDevicePlayerMode hostDevicePlayerMode) {
            return hostDevicePlayerMode == HostDevicePlayerMode.Medic ||
                   hostDevicePlayerMode == HostDevicePlayerMode.ReclaimMedic ||
                   hostDevicePlayerMode == HostDevicePlayerMode.RespawnFunction ||
                   hostDevicePlayerMode == HostDevicePlayerMode.Respawn ||
                   hostDevicePlayerMode == HostDevicePlayerMode.MedicForcedByAdministrator ||
                   hostDevicePlayerMode == HostDevicePlayerMode.Redeemer;
        }
        /// <summary>
        /// Chooses the heal amount by device type alone. The two class-based taggers have their own
        /// medic values, and every other type uses the headband medic value, -50 by default.
        /// </summary>
        public static short GetHealAmountFor(DeviceType deviceType) {
            switch (deviceType) {
                case DeviceType.RangeInvictusTagger:
                    return InvictusMedicDamage;
                case DeviceType.RangeEliteHeroTagger:
                    return HeroBlastMedicDamage;
                default:
                    return HeadbandMedicDamage;
            }
        }
        #endregion
    }
}
