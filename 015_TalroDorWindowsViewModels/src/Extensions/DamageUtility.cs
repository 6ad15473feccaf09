using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;

using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Extensions
{
    /// <summary>
    /// The defaults are static and shared by every caller, so a change made through a setter is
    /// seen everywhere until ResetSettings runs.
    /// </summary>
    public static class DamageUtility
    {
        // this class has been made static because it is meant to be available everywhere without instancing

        // these game setting defaults are first defined here because the desktop config values need to be able to be null but the game logic doesn't

        // this is the default damage done, can be overridden by environment or session settings for Predator Gun
        public static short CalnoNexDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Predator Medic Gun
        public static short CalnoNexMedicDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Predator Medic Respawn Gun
        public static short CalnoNexMedicRespawnDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Headband Medic
        public static short HeadbandMedicDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Headband Zombie
        public static short HeadbandZombieDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for M4 Respawn
        public static short HeadbandRespawnDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Pistol
        public static short PistolDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for M4 Standard
        public static short M4StandardDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for M4 Light
        public static short M4LightDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for M4 Medium
        public static short M4MediumDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for M4 Heavy
        public static short M4HeavyDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for M4 Sniper
        public static short M4SniperDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Hero Blast Headgear Commando
        public static short HeroBlastCommandoDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Hero Blast Headgear Titan
        public static short HeroBlastTitanDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Hero Blast Headgear Medic
        public static short HeroBlastMedicDamage { get; set; }

        // this is the default damage done, can be overridden by environment or session settings for Hero Blast Headgear Standard and Grenade
        public static short HeroBlastStandardDamage { get; set; }

        /// <summary>
        /// No comment in this class says how the Borg health and tickets per player are used.
        /// </summary>
        public static short BorgHealthPerPlayer { get; set; }

        public static short TicketsPerPlayer { get; set; }

        // these are the default magazine capacities, can be overridden by environment or session settings

        // this is the default ammo quantity, can be overridden by environment or session settings for the Pistol
        public static byte PistolMagazineCapacity { get; set; }

        // this is the default ammo quantity, can be overridden by environment or session settings for the M4 Standard
        public static byte M4MagazineCapacity { get; set; }

        // this is the default ammo quantity, can be overridden by environment or session settings for the M4 Light
        public static byte M4LightMagazineCapacity { get; set; }

        // this is the default ammo quantity, can be overridden by environment or session settings for the M4 Medium
        public static byte M4MediumMagazineCapacity { get; set; }

        // this is the default ammo quantity, can be overridden by environment or session settings for the M4 Heavy
        public static byte M4HeavyMagazineCapacity { get; set; }

        /// <summary>
        /// this is the default ammo quantity for the M4 Sniper
        /// </summary>
        public static byte M4SniperMagazineCapacity { get; set; }

        /// <summary>
        /// how many seconds in the past should a newly received heroblast event (where RSSI is checked at receipt, not send) be discarded (manually fired)
        /// </summary>
        public static int RespawnBoxDelaySeconds { get; set; }

        /// <summary>
        /// when you are hit (not manually pressing the fire button but having damage done), this is how long you are invulnerable.  This prevents the auto-shoot mode from dropping inputs so quickly and is not configurable in higher level applications.
        /// </summary>
        public static int AfterDamageInvulnerabilityMilliseconds { get; set; }

        /// <summary>
        /// when in auto shoot mode, medic has this value for milliseconds between packet sent automatically
        /// </summary>
        public static int AutoShootPeriodMedic { get; set; }

        /// <summary>
        /// when in auto shoot mode, zombie has this value for milliseconds between packet sent automatically
        /// </summary>
        public static int AutoShootPeriodZombie { get; set; }

        /// <summary>
        /// The static constructor loads the defaults before any property is first read.
        /// </summary>
        static DamageUtility()
        {
            ResetSettings();
        }

        /// <summary>
        /// Restores every default and discards any overrides set since. A negative damage value
        /// heals, and -1 marks a respawn shot; for example the medic value -50 adds 50 health.
        /// </summary>
        public static void ResetSettings()
        {
            CalnoNexDamage = 50;
            CalnoNexMedicDamage = -50;
            CalnoNexMedicRespawnDamage = -1;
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
        }

        /// <summary>
        /// Starts from the weapon's base damage, then lets the player mode replace it on Predator
        /// guns, headbands and respawn guns. Hero Blast always uses its headgear table, so the
        /// player mode never affects it.
        /// </summary>
        public static short GetNormalDamage(this DeviceType deviceType, SubType subType, HostDevicePlayerMode hostDevicePlayerMode)
        {
            var normalDamage = GetWeaponDamage(deviceType, subType);

            if (deviceType == DeviceType.PredatorGun)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.MedicHealAll:
                    case HostDevicePlayerMode.MedicGunHealAll:
                        normalDamage = CalnoNexMedicDamage;
                        break;
                    case HostDevicePlayerMode.MedicRespawnAll:
                        normalDamage = CalnoNexMedicRespawnDamage;
                        break;
                }
            }
            else if (deviceType == DeviceType.Headband || deviceType == DeviceType.HeadbandLite)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.Zombie:
                        normalDamage = HeadbandZombieDamage;
                        break;
                    case HostDevicePlayerMode.MedicRespawnAll:
                        normalDamage = HeadbandRespawnDamage;
                        break;
                    case HostDevicePlayerMode.MedicHealAll:
                        normalDamage = HeadbandMedicDamage;
                        break;
                }
            }
            else if (deviceType == DeviceType.RespawnGun)
            {
                // In team respawn mode the respawn gun does nothing to opponents; other modes keep
                // the base value.
                normalDamage = hostDevicePlayerMode == HostDevicePlayerMode.MedicRespawnTeam ? (short)0 : normalDamage;
            }
            else if (deviceType == DeviceType.HeroBlast)
            {
                normalDamage = GetHeroBlastNormalDamage(subType);
            }

            return normalDamage;
        }

        /// <summary>
        /// Damage done to a teammate. Medic modes return their negative heal values, and any
        /// positive damage becomes 0 unless friendly fire is on.
        /// </summary>
        public static short GetTeamDamage(this DeviceType deviceType, SubType subType, HostDevicePlayerMode hostDevicePlayerMode, bool friendlyFire)
        {
            var teamDamage = GetWeaponDamage(deviceType, subType);

            if (deviceType == DeviceType.Headband || deviceType == DeviceType.HeadbandLite)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.MedicRespawnTeam:
                        teamDamage = HeadbandRespawnDamage;
                        break;
                    case HostDevicePlayerMode.MedicHealTeam:
                    case HostDevicePlayerMode.MedicHealAll:
                        teamDamage = HeadbandMedicDamage;
                        break;
                }
            }
            else if (deviceType == DeviceType.PredatorGun)
            {
                switch (hostDevicePlayerMode)
                {
                    case HostDevicePlayerMode.MedicRespawnTeam:
                        teamDamage = CalnoNexMedicRespawnDamage;
                        break;
                    case HostDevicePlayerMode.MedicHealTeam:
                    case HostDevicePlayerMode.MedicHealAll:
                    case HostDevicePlayerMode.MedicGunHealTeam:
                    case HostDevicePlayerMode.MedicGunHealAll:
                        teamDamage = CalnoNexMedicDamage;
                        break;
                }
            }
            else if (deviceType == DeviceType.HeroBlast)
            {
                teamDamage = GetHeroBlastTeamDamage(subType, friendlyFire);
            }

            // Only positive values are cleared, so heals (negative) and respawns (-1) still reach
            // teammates with friendly fire off.
            if (!friendlyFire && teamDamage > 0)
            {
                teamDamage = 0;
            }

            return teamDamage;
        }

        /// <summary>
        /// The sub type is checked first: Sniper, Light, Medium, Heavy and HollowPoint pick their
        /// value whatever the device. Standard and full metal jacket ammo depend on the device, and
        /// an unlisted device gets 0.
        /// </summary>
        private static short GetWeaponDamage(DeviceType deviceType, SubType subType)
        {
            switch (subType)
            {
                case SubType.StandardAmmo:
                case SubType.FullMetalJacket:
                    switch (deviceType)
                    {
                        case DeviceType.PredatorGun:
                        case DeviceType.HeroBlast:
                            return CalnoNexDamage;
                        case DeviceType.M4:
                        case DeviceType.M4Range:
                            return M4StandardDamage;
                        case DeviceType.SpecOps:
                        case DeviceType.SpecOpsRange:
                            return PistolDamage;
                        case DeviceType.ZombieGun:
                            return HeadbandZombieDamage;
                        case DeviceType.RespawnGun:
                            return HeadbandRespawnDamage;
                    }
                    break;
                case SubType.Sniper:
                    return M4SniperDamage;
                case SubType.Light:
                    return M4LightDamage;
                case SubType.Medium:
                    return M4MediumDamage;
                case SubType.Heavy:
                    return M4HeavyDamage;
                case SubType.HollowPoint:
                    return PistolDamage;
            }

            return 0;
        }

        /// <summary>
        /// Any sub type not listed here returns 1, so an unknown headgear still does minimal damage
        /// instead of none.
        /// </summary>
        private static short GetHeroBlastNormalDamage(SubType subType)
        {
            // dravezo headgear logic

            if (subType == SubType.StandardHeadgear)
            {
                // this is known as standard standard 
                return HeroBlastStandardDamage;
            }

            if (subType == SubType.Commando)
            {
                // this is known as standard commando (plus bonus addition inside equipment
                return HeroBlastCommandoDamage;
            }

            if (subType == SubType.Titan)
            {
                // this is known as specops titan (100 points immediate elimination)
                return HeroBlastTitanDamage;
            }

            if (subType == SubType.Medic)
            {
                // medic can only heal here, don't give it real damage
                return 0;
            }

            // this was a normal received sub-type
            return 1;
        }

        /// <summary>
        /// The medic heals teammates even with friendly fire off; the other headgear hurt teammates
        /// only with friendly fire on.
        /// </summary>
        private static short GetHeroBlastTeamDamage(SubType subType, bool friendlyFire)
        {
            if (subType == SubType.Medic)
            {
                return HeroBlastMedicDamage;
            }

            return friendlyFire ? GetHeroBlastNormalDamage(subType) : (short)0;
        }

        /// <summary>
        /// NoSelection turns auto shoot off with 0. Every other mode, non-medic ones included, uses
        /// the medic period, 250 ms by default.
        /// </summary>
        public static uint ToAutoShootMilliseconds(this HostDevicePlayerMode playerMode)
        {
            switch (playerMode)
            {
                case HostDevicePlayerMode.NoSelection:
                    return 0;
                case HostDevicePlayerMode.Zombie:
                    return (uint)AutoShootPeriodZombie;
                default:
                    return (uint)AutoShootPeriodMedic;
            }
        }

        /// <summary>
        /// byte.MaxValue (255) is returned where no capacity is defined for the device or sub type,
        /// such as a Predator gun with standard ammo.
        /// </summary>
        public static byte GetAmmoCapacity(this DeviceType deviceType, SubType subType)
        {
            switch (subType)
            {
                case SubType.StandardAmmo:
                case SubType.FullMetalJacket:
                    switch (deviceType)
                    {
                        case DeviceType.M4:
                        case DeviceType.M4Range:
                            return M4MagazineCapacity;
                        case DeviceType.SpecOps:
                        case DeviceType.SpecOpsRange:
                            return PistolMagazineCapacity;
                        default:
                            return byte.MaxValue;
                    }
                case SubType.Sniper:
                    return M4SniperMagazineCapacity;
                case SubType.Light:
                    return M4LightMagazineCapacity;
                case SubType.Medium:
                    return M4MediumMagazineCapacity;
                case SubType.Heavy:
                    return M4HeavyMagazineCapacity;
                default:
                    return byte.MaxValue;
            }
        }

        /// <summary>
        /// Only the six medic modes listed count; Zombie and NoSelection do not.
        /// </summary>
        public static bool IsHostDevicePlayerModeMedic(this HostDevicePlayerMode hostDevicePlayerMode)
        {
            return hostDevicePlayerMode == HostDevicePlayerMode.MedicHealAll ||
                   hostDevicePlayerMode == HostDevicePlayerMode.MedicHealTeam ||
                   hostDevicePlayerMode == HostDevicePlayerMode.MedicRespawnAll ||
                   hostDevicePlayerMode == HostDevicePlayerMode.MedicRespawnTeam ||
                   hostDevicePlayerMode == HostDevicePlayerMode.MedicGunHealAll ||
                   hostDevicePlayerMode == HostDevicePlayerMode.MedicGunHealTeam;
        }
    }
}
