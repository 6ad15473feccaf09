/*
 * Assigns each device kind a fixed short value and, on some members, marker attributes plus a
 * Display attribute whose Name is a key into DisplayResources. The first block runs from 0 to 56,
 * XTac members take 1000 to 1002, the two core placeholders take 2000 and 2001, and further names
 * run from 2002 to 2604. Many names are aliases that reuse another member's value, so one stored
 * number can stand for several names and ToString on it may return any of them. Because the
 * underlying type is short, new values must stay at or below 32767.
 */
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
        /// Unknown is 0, so default(DeviceType) and an unset field read as Unknown; the member
        /// named None is 2337 and is not the default.
        /// </summary>
        Unknown = 0,

        /// <remarks>
        /// Used in the Barracks only to display the Pred Gun 2.0 Battery Pack
        /// </remarks>
        [AssignableLocalId]
        PGGun2Battery = 1,

        /// <summary>
        /// Values are sequence numbers, not single bits, and the enum has no Flags attribute, so
        /// OR-ing members gives an unrelated member: PGGun (2) | PGGun2Battery (1) is 3, which is
        /// IRVest.
        /// </summary>
        [Display(Name = nameof(DisplayResources.BarracudaOrEagleEye), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [DraveZo]
        [HostDevice]
        [AssignableLocalId]
        [Tactical]
        [LiveLoadSupport]
        PGGun = 2,

        /// <summary>
        /// Attributes belong to this field, not to the value 3: IrVest and irVest share the value
        /// but carry none of them, so reading attributes through the name returned for a stored 3
        /// can find nothing if that name is an alias.
        /// </summary>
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
        /// Carries no attributes, so reflection finds neither a Display name nor any marker for
        /// value 6.
        /// </summary>
        StressXAdapter = 6,

        /// <summary>
        /// IRM4, IRPistol and IRM4r2 carry the same five attributes; their 785nm counterparts, 39
        /// and 40, carry only a Display attribute.
        /// </summary>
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

        /// <summary>
        /// IrHeadband and irHeadband alias this value, 9, but Headband and HeadBand are a different
        /// member, 2178, so the spelling that is parsed decides which device results.
        /// </summary>
        [Display(Name = nameof(DisplayResources.irHeadband), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        IRHeadband = 9,

        /// <summary>
        /// Ccm, CommandCenter and CommandCenterModule further down all equal 10, and none of them
        /// repeats this Display attribute.
        /// </summary>
        [Display(Name = nameof(DisplayResources.CommandCenterModule), ResourceType = typeof(DisplayResources))]
        CCM = 10,

        /// <summary>
        /// SrrfRadio (2489) is a separate value, not an alias of 11.
        /// </summary>
        SRRF = 11,

        Infrared = 12,

        /// <summary>
        /// Ice aliases 13; Ice47, IcePistol and the other Ice-prefixed names from 2215 upward are
        /// separate members.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Ice), ResourceType = typeof(DisplayResources))]
        ICE = 13,

        [Display(Name = nameof(DisplayResources.TargetControlModule), ResourceType = typeof(DisplayResources))]
        TCM = 14,

        /// <summary>
        /// IrTargetWireless aliases 15, but TargetWireless (2510), WirelessIrTarget (2572) and
        /// WirelessTarget (2575) are distinct values.
        /// </summary>
        [Display(Name = nameof(DisplayResources.WirelessTarget), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [HostDevice]
        [Target]
        IRTargetWireless = 15,

        /// <summary>
        /// Like PGGun2Battery and HeavyMachineGun, IRBomb carries AssignableLocalId alone and so
        /// has no Display name.
        /// </summary>
        [AssignableLocalId]
        IRBomb = 16,

        /// <summary>
        /// MagTekIceSwiper (2296) and MagTekSwiper (2297) are separate values from 17; only the
        /// aliases near the end of the enum share it.
        /// </summary>
        CardSwiperIceMode = 17,

        /// <summary>
        /// Rfid (2441) is a separate member, not an alias of 18.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Rfid), ResourceType = typeof(DisplayResources))]
        RfidReader = 18,

        /// <summary>
        /// IrM4r2 and irm4r2 alias 19; they differ from this name only in letter case, so a
        /// case-insensitive parse of any of them gives 19.
        /// </summary>
        [Display(Name = nameof(DisplayResources.irM4Gen2), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [AssignableLocalId]
        [LiveLoadSupport]
        IRM4r2 = 19,

        /// <summary>
        /// RespawnBox (20), RespawnPod (29), RespawnDevice (2438) and RespawnGun (2439) are four
        /// values; only Respawn_Pod aliases one of them.
        /// </summary>
        [Display(Name = nameof(DisplayResources.RespawnBox), ResourceType = typeof(DisplayResources))]
        RespawnBox = 20,

        ZombieBite = 21,


        /// <summary>
        /// DominationBox, Bell, RespawnPod, AssaultPod, CoreBell and the alias Respawn_Pod carry
        /// Invisible. Domination (2099), DominationTube (2101) and RangeDomination (2415) are
        /// separate values.
        /// </summary>
        [Display(Name = nameof(DisplayResources.DominationBox), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [Invisible]
        DominationBox = 22,

        /// <summary>
        /// CoreBell (48) uses the same Bell resource key, so both values show the same text and
        /// only the number tells them apart.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Bell), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [Invisible]
        Bell = 23,

        /// <summary>
        /// IrBandolier aliases 24; Bandolier (2037) is a separate member.
        /// </summary>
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

        /// <summary>
        /// CO2_Fill (2055), Co2Filler (2067) and GasStationCO2FillStation (2156) are separate
        /// values from 27.
        /// </summary>
        CO2FillStation = 27,

        /// <summary>
        /// IrTargetWired aliases 28 without any attributes, while WiredTarget near the end repeats
        /// all three; TargetWired (2509) is a separate value.
        /// </summary>
        [Display(Name = nameof(DisplayResources.IRTargetWired), ResourceType = typeof(DisplayResources))]
        [HostDevice]
        [Target]
        IRTargetWired = 28,

        /// <summary>
        /// Respawn_Pod near the end repeats these three attributes for value 29.
        /// </summary>
        [Display(Name = nameof(DisplayResources.RespawnPod), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Invisible]
        RespawnPod = 29,

        /// <summary>
        /// The only member carrying both Invisible and AssignableLocalId.
        /// </summary>
        [Display(Name = nameof(DisplayResources.AssaultPod), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        [DraveZo]
        [HostDevice]
        [Invisible]
        [AssignableLocalId]
        AssaultPod = 30,

        /// <summary>
        /// Kiosk (2263) is a separate member, and the KioskMagTekFinancial alias points at 17, not
        /// at this value.
        /// </summary>
        CardSwiperKioskMode = 31,

        /// <summary>
        /// HeroBlast and CoreBell are the only members with IntelHex, and HeroBlast, Invictus and
        /// Valkyrie the only ones with PreloadInfoSupport. HeroBlaster (2189) is a different value.
        /// </summary>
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

        /// <summary>
        /// ShootingGalleryClient, IRTargetWired and WiredTarget are the only members that carry
        /// HostDevice without ConsoleSupport.
        /// </summary>
        [Display(Name = nameof(DisplayResources.ShootingGalleryClient), ResourceType = typeof(DisplayResources))]
        [HostDevice]
        ShootingGalleryClient = 34,

        /// <summary>
        /// IrPistolGaming aliases 35, but irGamingPistol and IrGamingPistol resolve to 2241, so the
        /// word order in the name decides which value a parse returns.
        /// </summary>
        [Display(Name = nameof(DisplayResources.irGamingPistol), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Tactical]
        IRPistolGaming = 35,

        /// <summary>
        /// Value 36 is also reached through EthernetCcm, EthernetCommandCenter,
        /// EthernetCommandCenterModule and ZigbeeTcp; TcpCcm is a separate value, 2512.
        /// </summary>
        [Display(Name = nameof(DisplayResources.CommandCenterModuleEthernet), ResourceType = typeof(DisplayResources))]
        CCMEthernet = 36,

        /// <summary>
        /// No member holds 37, so a stored 37 casts to an undefined value for which Enum.IsDefined
        /// returns false. IRGrenade and IrGrenade alias 38; Grenade (2162) and IrHandGrenade (2243)
        /// are separate.
        /// </summary>
        [Display(Name = nameof(DisplayResources.irGrenade), ResourceType = typeof(DisplayResources))]
        [AssignableLocalId]
        irGrenade = 38,

        /// <summary>
        /// irm4r2_785nm and IrM4r2_785nm alias 39, and like IRPistol_785nm it carries no marker
        /// attributes.
        /// </summary>
        [Display(Name = nameof(DisplayResources.IRM4_785nm), ResourceType = typeof(DisplayResources))]
        IRM4R2_785nm = 39,

        /// <summary>
        /// IrPistol785Nm, IrPistol_785nm and irPistol785nm all alias 40; Pistol785nm (2366) is a
        /// separate value.
        /// </summary>
        [Display(Name = nameof(DisplayResources.irPistol_785nm), ResourceType = typeof(DisplayResources))]
        IRPistol_785nm = 40,

        /// <summary>
        /// IrPistolGaming_785nm aliases 41, while IrGamingPistol785nm and irGamingPistol785nm
        /// resolve to 2242.
        /// </summary>
        [Display(Name = nameof(DisplayResources.irPistolGaming_785nm), ResourceType = typeof(DisplayResources))]
        IRPistolGaming_785nm = 41,

        /// <summary>
        /// IrSubMachineGun aliases 42, but IrSMG and IR_SMG give 2213 and SMG or Smg give 2451, so
        /// three spellings of the device parse to three values. irSubMachineGun, IRShotgun, IRSaw
        /// and Valkyrie are the only members with GunAnnouncerSupport.
        /// </summary>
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
        /// Shares the IRSMG resource key with irSubMachineGun, so 42 and 43 display the same text,
        /// but 43 carries none of the marker attributes.
        /// </summary>
        [Display(Name = nameof(DisplayResources.IRSMG), ResourceType = typeof(DisplayResources))]
        irSubMachineGun_785nm = 43,

        LightingController = 44,

        /// <summary>
        /// This member does not carry the GunCore marker; irSubMachineGun, Invictus, CoreBell,
        /// IRShotgun, IRSaw and the two core placeholders do.
        /// </summary>
        GunCore = 45,

        SmartSensor = 46,

        /// <summary>
        /// Carries HeroBlast's attribute types minus IntelHex, plus Apocalypse and GunCore.
        /// IceInvictus (2222), InvictusMedic (2236) and InvictusWeapon (2237) are separate values.
        /// </summary>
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
        /// BellCore (2048) is a separate value from CoreBell (48) although the names differ only in
        /// word order.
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

        /// <summary>
        /// EmvReader and StarEmvReader alias 49, but EmvReaderDevice is a separate value, 2119.
        /// </summary>
        EMVReader = 49,

        /// <summary>
        /// Printer (2389), Printer80mm, PrinterDevice, AutoPrinter and GenericPrinter (54) are all
        /// separate from 50.
        /// </summary>
        StarPrinter = 50,

        /// <summary>
        /// SensorCoreNoDeviceType (2001), SensorCoreConsole (2462) and SensorCoreIrHeadband (2463)
        /// are separate values from 51.
        /// </summary>
        IRSensorCore = 51,

        /// <summary>
        /// Carries no attributes and no alias points at 52, unlike IRHeadband (9).
        /// </summary>
        IRHeadband2 = 52,

        /// <summary>
        /// IrShotgun aliases 53. IRShotgun and IRSaw carry the same ten attribute types, those of
        /// irSubMachineGun without DraveZo.
        /// </summary>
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

        /// <summary>
        /// IrSAW, IrSaw and irSAW all alias 55; Saw (2454) and ActionSaw (2009) are separate.
        /// </summary>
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

        /// <summary>
        /// Valkyrie is the only member with Apocalypse that lacks GunCore.
        /// </summary>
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
        /// Like CoreNoDeviceType it carries ConsoleSupport and GunCore but not Tactical or
        /// HostDevice. CoreDevice (2086) is a separate value even though CoreNoDeviceType takes its
        /// text from the CoreDevice resource key.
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
        /// XTac values 1000 to 1002 lie between the first block and the core placeholders, so
        /// Enum.GetValues, which orders by value, lists them before CoreNoDeviceType although they
        /// are declared after it.
        /// </summary>
        XTacReceiver = 1_001,
        XTacTarget = 1_002,

        // Members the other parts use; numbers after those already given.
        A2 = 2002,
        /// <summary>
        /// Values written out here start at 2002 and rise by one per new name, while alias lines
        /// take no number; the highest in use is 2604, held by PopUpTarget.
        /// </summary>
        ARGun = 2003,
        Accessory = 2004,
        AccessoryAlpha = 2005,
        AccessoryBravo = 2006,
        AccessoryCharlie = 2007,
        AccessoryDelta = 2008,
        ActionSaw = 2009,
        AdvancedMultipleActuationTower = 2010,
        AdvancedSingleActuationTower = 2011,
        AdvantageClient = 2012,
        Aegis = 2013,
        AerialAssault = 2014,
        Ai = 2015,
        AirCannon = 2016,
        Ak47 = 2017,
        AlphaNumeric = 2018,
        AlphaNumericTimer = 2019,
        AmpUsbMotionSensor = 2020,
        ArmoryCrateSe = 2021,
        AssaultRifleClient = 2022,
        AutoPrinter = 2023,
        AutomaticCarbine = 2024,
        AutomaticPistol = 2025,
        BCB = 2026,
        BLE_Blade_Plus_Left = 2027,
        BLE_Cannon = 2028,
        BLE_Glasses_Plus = 2029,
        BLE_Grenade = 2030,
        BLE_Holster_Plus = 2031,
        BLE_Launcher_Plus = 2032,
        BLE_Stripe_Plus = 2033,
        BLE_Trooper_Helmet_Plus = 2034,
        BLE_Vest_Plus = 2035,
        BackstepHid = 2036,
        Bandolier = 2037,
        Banner = 2038,
        Banshee = 2039,
        BaseStation = 2040,
        BasicVitalParameter = 2041,
        Baton = 2042,
        BattleTagPistol = 2043,
        Bbg = 2044,
        Beacon = 2045,
        BeaconReceive = 2046,
        Beast = 2047,
        BellCore = 2048,
        Blackbox = 2049,
        BladeReady = 2050,
        Blaster = 2051,
        BlasterPistol = 2052,
        Boss = 2053,
        CCMS = 2054,
        CO2_Fill = 2055,
        CalicoCorners = 2056,
        CalnoNex = 2057,
        CalnoNexConsole = 2058,
        CalnoNexDevice = 2059,
        CalnoNexGun = 2060,
        CalnoNexPlayer = 2061,
        Carbine = 2062,
        CasioScoreboardCommunicatorAdapter = 2063,
        /// <summary>
        /// Ccm, CommandCenter and CommandCenterModule all equal CCM (10), so ToString or
        /// Enum.GetName on a stored 10 may return any of the four names; the runtime does not fix
        /// which.
        /// </summary>
        Ccm = CCM,
        ChestPlate = 2064,
        ChestPlateBuzzer = 2065,
        ClassicTrainingSimulator = 2066,
        Co2Filler = 2067,
        Collar = 2068,
        CombatCenterT2 = 2069,
        CombatMedicT2 = 2070,
        CommandCenter = CCM,
        CommandCenterHail = 2072,
        CommandCenterModule = CCM,
        CommandPost = 2074,
        CommanderTurret = 2075,
        CommanderVest = 2076,
        Computer = 2077,
        ConfigurableArmoredInfraredSubMachineGun = 2078,
        ConfigurableInfraredSubMachineGun = 2079,
        ConfigurableIrShotgun = 2080,
        ConnectPort = 2081,
        ContinuumContXt360 = 2082,
        ControlPoint = 2083,
        CoreBootloaderDevice = 2084,
        CoreConsole = 2085,
        CoreDevice = 2086,
        CoreGraphics = 2087,
        CsV3Gun = 2088,
        CtShockwave = 2089,
        CurrentConnectionModelEthernet = 2090,
        CzEmulator = 2091,
        DartTarget = 2092,
        DeadDrop = 2093,
        DetonationChallenge = 2094,
        DeviceManager = 2095,
        DeviceNotFound = 2096,
        /// <summary>
        /// DeviceType_NONE, DeviceNotFound, Empty, Invalid, InvalidDevice, None, NotApplicable,
        /// Undefined, Undetermined, Unspecified and Unsupported are all separate nonzero values, so
        /// a test against Unknown (0) matches none of them.
        /// </summary>
        DeviceType_NONE = 2097,
        Dome = 2098,
        Domination = 2099,
        DominationBucket = 2100,
        DominationTube = 2101,
        Dominator = 2102,
        DoubleGun = 2103,
        DoubleGunBarrier = 2104,
        DragonFly = 2105,
        ESM100 = 2106,
        ESM50 = 2107,
        Eclipse = 2108,
        Eclipse100 = 2109,
        Eclipse100PRO = 2110,
        Eclipse200 = 2111,
        Eclipse200PRO = 2112,
        Eclipse300 = 2113,
        Ed971 = 2114,
        Edge = 2115,
        EdgeNode = 2116,
        Eliminator = 2117,
        Empty = 2118,
        EmvReader = EMVReader,
        EmvReaderDevice = 2119,
        Enforcer = 2120,
        Entity = 2121,
        EntityAlpha = 2122,
        EntityBravo = 2123,
        EquinoxETP = 2124,
        EquipmentServer = 2125,
        /// <summary>
        /// The three Ethernet aliases resolve to 36. No member holds 2071, 2073, 2126 to 2128 or
        /// 2490, so, like 37, those numbers cast to values that Enum.IsDefined rejects.
        /// </summary>
        EthernetCcm = CCMEthernet,
        EthernetCommandCenter = CCMEthernet,
        EthernetCommandCenterModule = CCMEthernet,
        ExtremeDedUsbHid = 2129,
        Fan = 2130,
        FenraroGamePlanet = 2131,
        FenraroRaldenor = 2132,
        FenraroRaldenorConsole = 2133,
        Field = 2134,
        FireHydrant = 2135,
        Firearm = 2136,
        FittedEntity = 2137,
        FixedAsset = 2138,
        Flag = 2139,
        Flashbang = 2140,
        Fob = 2141,
        ForcedEvent = 2142,
        FriendlyFireHeadband = 2143,
        FullBody = 2144,
        Furion = 2145,
        GameBeacon = 2146,
        GameController = 2147,
        GameInformation = 2148,
        GameMaker100 = 2149,
        GameVest = 2150,
        Games100 = 2151,
        Games50 = 2152,
        GamingPistol = 2153,
        GasStationApStation = 2154,
        GasStationApllyPad = 2155,
        GasStationCO2FillStation = 2156,
        GasStationIrGunFillStation = 2157,
        GasStationMultiFillStation = 2158,
        Glove = 2159,
        GmsRifleConsole = 2160,
        GmsVestConsole = 2161,
        Grenade = 2162,
        GrenadeLauncher = 2163,
        GrenadeLauncher2 = 2164,
        GripTrigger = 2165,
        Gun = 2166,
        Gunmate = 2167,
        GunmateLegacy = 2168,
        HID = 2169,
        HID_Graphics = 2170,
        HID_Keyboard = 2171,
        HYDRA = 2172,
        Hades = 2173,
        Handgun = 2174,
        HangingTarget = 2175,
        HawketPro = 2176,
        HawketSA = 2177,
        HeadBand = 2178,
        Headband = HeadBand,
        HeadbandLite = 2179,
        Headgear = 2180,
        Headquarters = 2181,
        Headset = 2182,
        HeatHunter = 2183,
        HellsBell = 2184,
        HellsBellBoost = 2185,
        HellsBells = 2186,
        Helmet = 2187,
        HepburnV2 = 2188,
        HeroBlaster = 2189,
        HeroDongle = 2190,
        HeroZero = 2191,
        Hex = 2192,
        Hex2 = 2193,
        Hex3 = 2194,
        HiddenZoneBeacon = 2195,
        HiddenZoneBeaconProximity = 2196,
        HiddenZoneBeaconSensor = 2197,
        HiddenZoneBeaconSensorProximity = 2198,
        HitGunWithSound = 2199,
        HitZoneTarget = 2200,
        Hitbox = 2201,
        Hmg = 2202,
        HoverMatch = 2203,
        Hpm = 2204,
        HuntServer = 2205,
        IComponent = 2206,
        IRBellWithAmmo = 2207,
        IRGrenade = irGrenade,
        IRHandGun = 2208,
        IRKiller = 2209,
        IRS2000 = 2210,
        IRSaber = 2211,
        IRTargetMultiHit = 2212,
        /// <summary>
        /// IR_SMG (2213), the target of IrSMG, is distinct from InfraredSubMachineGun (2233),
        /// ConfigurableInfraredSubMachineGun (2079) and irSubMachineGun (42).
        /// </summary>
        IR_SMG = 2213,
        IcDuino = 2214,
        Ice = ICE,
        Ice47 = 2215,
        IceAssaultRifle = 2216,
        IceBlaster2 = 2217,
        IceDefault = 2218,
        IceFifty = 2219,
        IceGrenade = 2220,
        IceHeavyMachineGun = 2221,
        IceInvictus = 2222,
        IceMachineGun = 2223,
        IcePistol = 2224,
        IceShotgun = 2225,
        IceZ3Drs = 2226,
        Idtc = 2227,
        ImmersiveVestSimulator = 2228,
        ImprovisedRod = 2229,
        InFieldIndicator = 2230,
        InfoPod = 2231,
        InfraredModule = 2232,
        InfraredSubMachineGun = 2233,
        Invalid = 2234,
        InvalidDevice = 2235,
        InvictusMedic = 2236,
        InvictusWeapon = 2237,
        IoTMedKitV1 = 2238,
        IoTUsbDevice = 2239,
        Ir300 = 2240,
        IrBandolier = IRBandolier,
        IrGamingPistol = 2241,
        IrGamingPistol785nm = 2242,
        IrGrenade = irGrenade,
        IrHandGrenade = 2243,
        IrHeadband = IRHeadband,
        IrHub = 2244,
        IrM4 = IRM4,
        IrM4r2 = IRM4r2,
        IrM4r2_785nm = IRM4R2_785nm,
        IrPistol = IRPistol,
        IrPistol785Nm = IRPistol_785nm,
        IrPistolGaming = IRPistolGaming,
        IrPistolGaming_785nm = IRPistolGaming_785nm,
        IrPistol_785nm = IRPistol_785nm,
        IrSAW = IRSaw,
        IrSMG = IR_SMG,
        IrSaw = IRSaw,
        IrShotgun = IRShotgun,
        IrSmgCoreDevice = 2245,
        IrSmgHmiDevice = 2246,
        IrSubMachineGun = irSubMachineGun,
        IrSuperShotgun = 2247,
        IrTactical = 2248,
        IrTacticalConsole = 2249,
        IrTacticalGun = 2250,
        IrTarget = 2251,
        IrTargetWired = IRTargetWired,
        IrTargetWireless = IRTargetWireless,
        IrToy = 2252,
        IrVest = IRVest,
        JVCNaxon = 2253,
        JsonMirrorFrieldPiece = 2254,
        JungleTagPistol = 2255,
        Katana = 2256,
        Katana2 = 2257,
        Katana3Pro = 2258,
        KatanaSim = 2259,
        KeypadDualButton = 2260,
        KeypadSingleButton = 2261,
        KineticVest = 2262,
        Kiosk = 2263,
        Laser = 2264,
        LaserCapture = 2265,
        LaserForce = 2266,
        LaserForceThrower = 2267,
        LaserHacker = 2268,
        LaserMedic = 2269,
        LaserMegaResupply = 2270,
        LaserReconWeapon = 2271,
        LaserRfidTarget = 2272,
        LaserTag = 2273,
        LaserTagHail = 2274,
        LaserZombie = 2275,
        Launcher = 2276,
        LawRocket = 2277,
        LedDisplay = 2278,
        LegacyPregnancy = 2279,
        LightUnit = 2280,
        Lightning = 2281,
        LowerBody = 2282,
        LtgPistol = 2283,
        M1887 = 2284,
        M1887Expert = 2285,
        M2 = 2286,
        M3 = 2287,
        M4 = 2288,
        M4G = 2289,
        M4Range = 2290,
        M9 = 2291,
        MAC = 2292,
        MSC = 2293,
        MachineGun = 2294,
        Mag3MRFSensor = 2295,
        MagTekIceSwiper = 2296,
        MagTekSwiper = 2297,
        MagTekSwiperDevice = 2298,
        MagazineReload = 2299,
        MagnumAssaultRifle = 2300,
        MagnumHeavyMachineGun = 2301,
        ManDown = 2302,
        MarksmanRiffleClient = 2303,
        Medic = 2304,
        MedicVest = 2305,
        MedicVestTest = 2306,
        MeetingPoint = 2307,
        Melee = 2308,
        Micro = 2309,
        MileStoneGold = 2310,
        MiniGun = 2311,
        MiniHitCenter = 2312,
        /// <summary>
        /// Minigun and MiniGun differ only in letter case and share 2311, as do Smg and SMG (2451)
        /// and Zigbee and ZigBee (2586), so a case-insensitive parse of either spelling gives the
        /// same value.
        /// </summary>
        Minigun = MiniGun,
        Mobile = 2313,
        MobileApp = 2314,
        MobileHeadbandPc = 2315,
        Mock1022 = 2316,
        MockGlock17 = 2317,
        MockGlock19 = 2318,
        MockGlock41 = 2319,
        MockIce47 = 2320,
        MockM4785 = 2321,
        MockPistol = 2322,
        MockPistol2 = 2323,
        ModularPeripheral = 2324,
        Monitor = 2325,
        MotorRotationSimulator = 2326,
        NES30_Legacy = 2327,
        NESU2D = 2328,
        NESU2M = 2329,
        NESU3 = 2330,
        NXTDev_IR2UsbStick = 2331,
        NerfSidearm = 2332,
        NerfTrainingSidearm = 2333,
        Node = 2334,
        NonBasicVitalParameter = 2335,
        NonDashedInvictusAir = 2336,
        None = 2337,
        NotApplicable = 2338,
        NovaCore = 2339,
        NovaSkirmish = 2340,
        NovaStrobeMbd = 2341,
        NovaStrobeP95Mbd = 2342,
        NovaStrobeP96 = 2343,
        NukeClient = 2344,
        NukeServer = 2345,
        Nunchuck = 2346,
        NunchuckPlug = 2347,
        NunchuckPlugActive = 2348,
        NunchuckPlugLedBlueTest = 2349,
        ObjectiveBeacon = 2350,
        OtherReceiver = 2351,
        PDW = 2352,
        POS = 2353,
        PShot = 2354,
        PShotPro = 2355,
        PadZero = 2356,
        ParadiseWindow4 = 2357,
        Pellet785 = 2358,
        Personal16Pack = 2359,
        PersonalMissionAssign = 2360,
        PhantomHg40 = 2361,
        PhantomM1911 = 2362,
        PhysicalVest = 2363,
        Pistol = 2364,
        Pistol2 = 2365,
        Pistol785nm = 2366,
        PlasmaPistol = 2367,
        Player = 2368,
        PlayerEvasion = 2369,
        PlayerResuscitation = 2370,
        Playground1 = 2371,
        Pm75S = 2372,
        PocketDodgeball = 2373,
        Pod = 2374,
        PoleTarget4 = 2375,
        PolymerTile = 2376,
        Powerlight = 2377,
        Powerlight3 = 2378,
        Powerlight5 = 2379,
        PowerlightEx = 2380,
        PrecisionDecisionWeapon = 2381,
        Predator = 2382,
        PredatorGun = 2383,
        PregnancyConsole = 2384,
        PregnancyConsolePRO = 2385,
        PremeditatedEmulator = 2386,
        Primary = 2387,
        PrimaryBattery = 2388,
        Printer = 2389,
        Printer80mm = 2390,
        PrinterDevice = 2391,
        Prop = 2392,
        Propaq = 2393,
        PropaqEncore = 2394,
        Prototype1 = 2395,
        Prototype2 = 2396,
        Prototype3 = 2397,
        Prx = 2398,
        Pulmonary = 2399,
        Pulsox = 2400,
        PursuitBlaster = 2401,
        PursuitGrenade = 2402,
        PursuitSimulatorVest = 2403,
        PursuitSimulatorVestBelt = 2404,
        PursuitUniversalReceivingDevice = 2405,
        PursuitVehicle = 2406,
        Pyrotechnics = 2407,
        RHR2 = 2408,
        RS485 = 2409,
        RTSK = 2410,
        RackServer = 2411,
        RailGun = 2412,
        RangeBlueTagger = 2413,
        RangeDartailta = 2414,
        RangeDomination = 2415,
        RangeElectronicArcM4 = 2416,
        RangeEliteHeroTagger = 2417,
        RangeGG4 = 2418,
        RangeIgniteSaw = 2419,
        RangeIgniteShotgun = 2420,
        RangeInvictusTagger = 2421,
        RangeOberonArc = 2422,
        RangeOberonBiggerLed = 2423,
        RangePistol = 2424,
        RangePredator = 2425,
        RangeRedTagger = 2426,
        RangeSilencedM4 = 2427,
        RangeSmg = 2428,
        RangeTarget = 2429,
        RasSprocket = 2430,
        ReachTrigger = 2431,
        ReadOnlyConsolePro = 2432,
        Recon10 = 2433,
        Recon13 = 2434,
        RedeemerFlashlight = 2435,
        RelayStation = 2436,
        RemoteShockxtremeWithBacklight = 2437,
        RespawnDevice = 2438,
        RespawnGun = 2439,
        ResupplyBattery = 2440,
        Rfid = 2441,
        RfidHallway = 2442,
        RfidHallwayReader = 2443,
        Rifle = 2444,
        RifleTrigger = 2445,
        RocketPack = 2446,
        RpkMachineGun = 2447,
        RushTarget = 2448,
        SA100 = 2449,
        SA50 = 2450,
        SMG = 2451,
        SP1 = 2452,
        SP2 = 2453,
        Saw = 2454,
        ScoreboardHid = 2455,
        ScoringDisplay = 2456,
        ScreamingTarget = 2457,
        ScreamingTargetShell = 2458,
        SecondaryBattery = 2459,
        SecretMission = 2460,
        Sensor = 2461,
        SensorCoreConsole = 2462,
        SensorCoreIrHeadband = 2463,
        ServerTarget = 2464,
        ServiceConsolePro = 2465,
        Sfa = 2466,
        Shield = 2467,
        ShipWindow = 2468,
        ShortRangeGun = 2469,
        Shotgun = 2470,
        ShotgunClient = 2471,
        ShotgunDonkey = 2472,
        ShotgunGun = 2473,
        Sidearm = 2474,
        Sideshow = 2475,
        SimonSays = 2476,
        SmartCardReader = 2477,
        SmartFireSafetyTarget = 2478,
        SmartPlug = 2479,
        SmartRail = 2480,
        SmartThermostat = 2481,
        Smg = SMG,
        Sniper = 2482,
        SonawayMagazine = 2483,
        Spawn = 2484,
        SpecOps = 2485,
        SpecOpsRange = 2486,
        SpeedTrap = 2487,
        SportSwiper = 2488,
        SrrfRadio = 2489,
        StarEmvReader = EMVReader,
        StealthTriggerL785 = 2491,
        Straive5 = 2492,
        Straive9 = 2493,
        Straive9v2 = 2494,
        StressXBelt = 2495,
        StressXClient = 2496,
        StressXConsole = 2497,
        StressXServer = 2498,
        StressXTactical = 2499,
        SubmachineGun = 2500,
        SubmachineGunTwoTone = 2501,
        TacticalShortRangeGun = 2502,
        TacticalVest = 2503,
        TalTal = 2504,
        TalroDorLightingDevice = 2505,
        TarBreakerHealer = 2506,
        Target = 2507,
        TargetBox = 2508,
        TargetWired = 2509,
        TargetWireless = 2510,
        Targetpad = 2511,
        TcpCcm = 2512,
        Team = 2513,
        TeamStressX = 2514,
        TerminatorV2Gun = 2515,
        TestI1 = 2516,
        Thunder = 2517,
        ThunderCrosshairs = 2518,
        ThunderFlashlight = 2519,
        Tool = 2520,
        Torreador = 2521,
        TrainingPistol = 2522,
        TrainingSidearm = 2523,
        TryggQ = 2524,
        Ttgb = 2525,
        Turret = 2526,
        TurretPod = 2527,
        Unadopted = 2528,
        Unadopted2 = 2529,
        Undefined = 2530,
        Undetermined = 2531,
        UniversalIrLightingController = 2532,
        UniversalQuickInfusion = 2533,
        UniversalVestSimulator = 2534,
        Unknown22 = 2535,
        Unknown23 = 2536,
        Unspecified = 2537,
        Unsupported = 2538,
        UsbTargetSensor = 2539,
        UsbToUart = 2540,
        V2ConsoleDevice = 2541,
        Vector1 = 2542,
        Vector2 = 2543,
        Vector4 = 2544,
        VectorHaptics = 2545,
        VehicleTrigger = 2546,
        Vest = 2547,
        VestAdapter = 2548,
        VestClient = 2549,
        VestConsole = 2550,
        VestIr = 2551,
        VestServer = 2552,
        VestTest = 2553,
        VestTestV2 = 2554,
        Vibe = 2555,
        Vibration = 2556,
        Viper = 2557,
        VirtualInfusionPump = 2558,
        VirtualIrHub = 2559,
        VitalParameterInfusionPump = 2560,
        VitalParameterInfusionPumpAgilia = 2561,
        VolumeBoardHid = 2562,
        WalkOut = 2563,
        WalkOutVoice = 2564,
        WallMount = 2565,
        WaterMask = 2566,
        WaterMaskAlphaNumeric = 2567,
        Wedge = 2568,
        WiFiAlphaNumeric = 2569,
        WierlessPhoneTxRx = 2570,
        WirelessInterfaceDevice = 2571,
        WirelessIrTarget = 2572,
        WirelessPhoneRx = 2573,
        WirelessPhoneTx = 2574,
        WirelessTarget = 2575,
        Wristband = 2576,
        XGame = 2577,
        XModHelmet = 2578,
        XVest = 2579,
        XVestV2 = 2580,
        Xg1000FirearmInterface = 2581,
        ZapperBack_4p = 2582,
        ZapperFront_3p = 2583,
        Zapper_1p = 2584,
        Zapper_2p = 2585,
        ZigBee = 2586,
        Zigbee = ZigBee,
        /// <summary>
        /// ZigbeeTcp resolves to CCMEthernet (36), not to ZigBee (2586) or TcpCcm (2512).
        /// </summary>
        ZigbeeTcp = CCMEthernet,
        ZigbeeBridgeMode = 2587,
        ZigbeeCommandModuleAdapter = 2588,
        ZigbeeCommandModuleMicro = 2589,
        ZigbeeDongle = 2590,
        Zombie = 2591,
        ZombieConfig = 2592,
        ZombieGun = 2593,
        ZombiePrimary = 2594,
        ZombieShotgun = 2595,
        ZombieSmg = 2596,
        ZombieVestTest = 2597,
        ZombieXVest = 2598,
        iTamapro = 2599,
        /// <summary>
        /// The lowercase-initial aliases from here to irm4r2_785nm point back at the first block,
        /// except irGamingPistol, irGamingPistol785nm and irTarget, which resolve to 2241, 2242 and
        /// 2251.
        /// </summary>
        irGamingPistol = IrGamingPistol,
        irGamingPistol785nm = IrGamingPistol785nm,
        irHeadband = IRHeadband,
        irPistol = IRPistol,
        irPistol785nm = IRPistol_785nm,
        irSAW = IRSaw,
        irTarget = IrTarget,
        irVest = IRVest,
        irm4 = IRM4,
        irm4r2 = IRM4r2,
        irm4r2_785nm = IRM4R2_785nm,
        /// <summary>
        /// pShotMax (2600) is separate from PShot (2354) and PShotPro (2355).
        /// </summary>
        pShotMax = 2600,
        talroDorProxyHost = 2601,
        /// <summary>
        /// Receiver (2603) is not an alias of XTacReceiver (1001) or OtherReceiver (2351);
        /// PopUpTarget holds the highest value, 2604.
        /// </summary>
        Matrix = 2602,
        Receiver = 2603,
        PopUpTarget = 2604,

        // Other names of members above: the MagTek swiper in ICE mode, the respawn pod and the
        // wired target.
        KioskMagTekFinancial = CardSwiperIceMode,
        /// <summary>
        /// CardReader and KioskMagTekFinancial both equal CardSwiperIceMode (17);
        /// CardSwiperKioskMode (31) has no alias.
        /// </summary>
        CardReader = CardSwiperIceMode,
        /// <summary>
        /// Repeating RespawnPod's three attributes means the same Display, ConsoleSupport and
        /// Invisible are found for value 29 whichever of the two names a lookup lands on; removing
        /// them would make the result depend on the name returned.
        /// </summary>
        [Display(Name = nameof(DisplayResources.RespawnPod), ResourceType = typeof(DisplayResources))]
        [ConsoleSupport]
        [Invisible]
        Respawn_Pod = RespawnPod,
        /// <summary>
        /// Same pattern for value 28: WiredTarget repeats IRTargetWired's Display, HostDevice and
        /// Target, while IrTargetWired, a third name for 28, repeats none.
        /// </summary>
        [Display(Name = nameof(DisplayResources.IRTargetWired), ResourceType = typeof(DisplayResources))]
        [HostDevice]
        [Target]
        WiredTarget = IRTargetWired,
    }
}
