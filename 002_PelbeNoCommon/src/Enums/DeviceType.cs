using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Bitwise enumeration of all device types
    /// NOTE: Don't renumber values unless there's a good reason.
    /// These are saved numeric values in the database
    /// </summary>
    public enum DeviceType : short
    {
        /// <summary>
        /// Values are stored in the database as a short; any new device needs an unused number that
        /// stays fixed for good.
        /// </summary>
        Unknown = 0,

        /// <remarks>
        /// Used in the Barracks only to display the Pred Gun 2.0 Battery Pack
        /// </remarks>
        [AssignableLocalId]
        PGGun2Battery = 1,

        /// <summary>
        /// Attributes on each member mark which capability checks include it; adding or removing
        /// one changes where the device shows up.
        /// </summary>
        [Display(Name = nameof(DisplayResources.BarracudaOrEagleEye), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [DraveZo]
        [HostDevice]
        [AssignableLocalId]
        [Tactical]
        [LiveLoadSupport]
        PGGun = 2,

        [Display(Name = nameof(DisplayResources.irVest), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [HostDevice]
        [DraveZo]
        [GameInfoV2Support]
        IRVest = 3,

        [Display(Name = nameof(DisplayResources.Tablet), ResourceType = typeof(DisplayResources))]
        Tablet = 4,

        /// <remarks>
        /// Older name for the belt
        /// </remarks>
        [Display(Name = nameof(DisplayResources.StressXBelt), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        StressX = 5,

        /// <summary>
        /// Members without a Display attribute have no localized name.
        /// </summary>
        StressXAdapter = 6,

        [Display(Name = nameof(DisplayResources.irM4), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [AssignableLocalId]
        [LiveLoadSupport]
        IRM4 = 7,

        [Display(Name = nameof(DisplayResources.irPistol), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [AssignableLocalId]
        [LiveLoadSupport]
        IRPistol = 8,

        [Display(Name = nameof(DisplayResources.irHeadband), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        IRHeadband = 9,

        [Display(Name = nameof(DisplayResources.CommandCenterModule), ResourceType = typeof(DisplayResources))]
        CCM = 10,

        SRRF = 11,

        Infrared = 12,

        [Display(Name = nameof(DisplayResources.Ice), ResourceType = typeof(DisplayResources))]
        ICE = 13,

        [Display(Name = nameof(DisplayResources.TargetControlModule), ResourceType = typeof(DisplayResources))]
        TCM = 14,

        [Display(Name = nameof(DisplayResources.WirelessTarget), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [HostDevice]
        [Target]
        IRTargetWireless = 15,

        /// <summary>
        /// Number 37 is unused; it is skipped and should not be reused carelessly.
        /// </summary>
        [AssignableLocalId]
        IRBomb = 16,

        CardSwiperIceMode = 17,

        [Display(Name = nameof(DisplayResources.Rfid), ResourceType = typeof(DisplayResources))]
        RfidReader = 18,

        [Display(Name = nameof(DisplayResources.irM4Gen2), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [AssignableLocalId]
        [LiveLoadSupport]
        IRM4r2 = 19,

        [Display(Name = nameof(DisplayResources.RespawnBox), ResourceType = typeof(DisplayResources))]
        RespawnBox = 20,

        ZombieBite = 21,


        /// <summary>
        /// The Invisible attribute is set on field devices like this box, together with host and
        /// game-mode support.
        /// </summary>
        [Display(Name = nameof(DisplayResources.DominationBox), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [Invisible]
        DominationBox = 22,

        [Display(Name = nameof(DisplayResources.Bell), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [Invisible]
        Bell = 23,

        [Display(Name = nameof(DisplayResources.irBandolier), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        IRBandolier = 24,

        [Display(Name = nameof(DisplayResources.AmmoBox), ResourceType = typeof(DisplayResources))]
        AmmoBox = 25,

        [AssignableLocalId]
        HeavyMachineGun = 26,

        CO2FillStation = 27,

        [Display(Name = nameof(DisplayResources.IRTargetWired), ResourceType = typeof(DisplayResources))]
        [HostDevice]
        [Target]
        IRTargetWired = 28,

        [Display(Name = nameof(DisplayResources.RespawnPod), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Invisible]
        RespawnPod = 29,

        [Display(Name = nameof(DisplayResources.AssaultPod), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [Invisible]
        [AssignableLocalId]
        AssaultPod = 30,

        CardSwiperKioskMode = 31,

        [Display(Name = nameof(DisplayResources.HeroBlast), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [DraveZo]
        [HostDevice]
        [AssignableLocalId]
        [IntelHex]
        [Tactical]
        [GameInfoV2Support]
        [PreloadInfoSupport]
        [LiveLoadSupport]
        HeroBlast = 32,

        [Display(Name = nameof(DisplayResources.Barracks), ResourceType = typeof(DisplayResources))]
        Barracks = 33,

        [Display(Name = nameof(DisplayResources.ShootingGalleryClient), ResourceType = typeof(DisplayResources))]
        [HostDevice]
        ShootingGalleryClient = 34,

        [Display(Name = nameof(DisplayResources.irGamingPistol), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        IRPistolGaming = 35,

        [Display(Name = nameof(DisplayResources.CommandCenterModuleEthernet), ResourceType = typeof(DisplayResources))]
        CCMEthernet = 36,

        /// <summary>
        /// This member name starts lowercase, unlike its neighbors; keep it as written, since the
        /// name itself is the enum's text form.
        /// </summary>
        [Display(Name = nameof(DisplayResources.irGrenade), ResourceType = typeof(DisplayResources))]
        [AssignableLocalId]
        irGrenade = 38,

        /// <summary>
        /// The 785nm variants carry only a display name and none of the capability attributes their
        /// base guns have.
        /// </summary>
        [Display(Name = nameof(DisplayResources.IRM4_785nm), ResourceType = typeof(DisplayResources))]
        IRM4R2_785nm = 39,

        [Display(Name = nameof(DisplayResources.irPistol_785nm), ResourceType = typeof(DisplayResources))]
        IRPistol_785nm = 40,

        [Display(Name = nameof(DisplayResources.irPistolGaming_785nm), ResourceType = typeof(DisplayResources))]
        IRPistolGaming_785nm = 41,

        [Display(Name = nameof(DisplayResources.IRSMG), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [AssignableLocalId]
        [Apocalypse]
        [GunCore]
        [GameInfoV2Support]
        [GunAnnouncerSupport]
        [LiveLoadSupport]
        irSubMachineGun = 42,

        /// <summary>
        /// Shares the IRSMG display name with irSubMachineGun, so both show the same label and only
        /// the number tells them apart.
        /// </summary>
        [Display(Name = nameof(DisplayResources.IRSMG), ResourceType = typeof(DisplayResources))]
        irSubMachineGun_785nm = 43,

        LightingController = 44,

        GunCore = 45,

        SmartSensor = 46,

        [Display(Name = nameof(DisplayResources.Invictus), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [AssignableLocalId]
        [Apocalypse]
        [GunCore]
        [GameInfoV2Support]
        [PreloadInfoSupport]
        [LiveLoadSupport]
        Invictus = 47,

        /// <summary>
        /// CoreBell uses the same Bell display name as Bell, 23, so the UI cannot tell them apart.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Bell), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [Invisible]
        [IntelHex]
        [GunCore]
        CoreBell = 48,

        EMVReader = 49,

        StarPrinter = 50,

        IRSensorCore = 51,

        IRHeadband2 = 52,

        [Display(Name = nameof(DisplayResources.IRShotgun), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [HostDevice]
        [AssignableLocalId]
        [Apocalypse]
        [GunCore]
        [GameInfoV2Support]
        [GunAnnouncerSupport]
        [LiveLoadSupport]
        IRShotgun = 53,

        GenericPrinter = 54,

        [Display(Name = nameof(DisplayResources.IRSAW), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [HostDevice]
        [AssignableLocalId]
        [Apocalypse]
        [GunCore]
        [GameInfoV2Support]
        [GunAnnouncerSupport]
        [LiveLoadSupport]
        IRSaw = 55,

        [Display(Name = nameof(DisplayResources.Valkyrie), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [AssignableLocalId]
        [Apocalypse]
        [GameInfoV2Support]
        [GunAnnouncerSupport]
        [LiveLoadSupport]
        [PreloadInfoSupport]
        Valkyrie = 56,

        //
        // No physical devices should be past this point
        //

        [Display(Name = nameof(DisplayResources.CoreDevice), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [GunCore]
        CoreNoDeviceType = 2_000,

        /// <summary>
        /// Values at 2000 and above are not physical devices; they sit past the last hardware
        /// number, Valkyrie at 56.
        /// </summary>
        [Display(Name = nameof(DisplayResources.SensorCoreDevice), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [GunCore]
        SensorCoreNoDeviceType = 2_001,

        //
        // XTAC use different values
        //
        XTacX1 = 1_000,
        /// <summary>
        /// The XTac range from 1000 sits between the physical devices and the core entries.
        /// </summary>
        XTacReceiver = 1_001,
        XTacTarget = 1_002
    }
}
