using System;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Valid Host Device Types
    /// </summary>
    [Flags]
    public enum HostDeviceTypes
    {
        /// <summary>
        /// Vest
        /// </summary>
        Vest = 0x0001,

        /// <summary>
        /// Predator Gun
        /// </summary>
        PredatorGun = 0x0002,

        /// <summary>
        /// Headband
        /// </summary>
        Headband = 0x0004,

        /// <summary>
        /// Bell
        /// </summary>
        Bell = 0x0008,

        /// <summary>
        /// Domination Box
        /// </summary>
        DominationBox = 0x0010,

        /// <summary>
        /// Smart Drone
        /// </summary>
        AerialAssault = 0x0020,
        
        /// <summary>
        /// Respawn Device
        /// </summary>
        RespawnDevice = 0x0040,

        /// <summary>
        /// HeroBlast Device
        /// </summary>
        HeroBlast = 0x0080,

        /// <summary>
        /// Shooting Gallery Client
        /// </summary>
        ShootingGalleryClients = 0x0100,

        /// <summary>
        /// IR Targets (Wireless)
        /// </summary>
        IRTargetWireless = 0x0200,

        /// <summary>
        /// IR Targets (Wired)
        /// </summary>
        IRTargetWired = 0x0400,

        /// <summary>
        /// IR Submachine Gun
        /// </summary>
        IrSubMachineGun = 0x0800,

        /// <summary>
        /// Invictus
        /// </summary>
        Invictus = 0x1000,

        /// <summary>
        /// IR Shotgun
        /// </summary>
        IrShotgun = 0x2000,

        /// <summary>
        /// IR Saw
        /// </summary>
        IrSaw = 0x4000,

        /// <summary>
        /// LUX: Valkyrie
        /// </summary>
        Valkyrie = 0x8000,

        /// <summary>
        /// Player Devices
        /// </summary>
        PlayerDevices = Vest | PredatorGun | Headband | HeroBlast | IrSubMachineGun | Invictus | IrShotgun | IrSaw | Valkyrie,

        /// <summary>
        /// All Host Devices
        /// </summary>
        All = 0xFFFF,

        // Members the other parts use, numbered above the 16 device bits so that none of them
        // holds a bit of the types above.
        ESM100 = 0x10000,
        Eclipse = 0x20000,
        Eclipse200 = 0x30000,
        Eclipse200PRO = 0x40000,
        Eclipse300 = 0x50000,
        GameMaker100 = 0x60000,
        Games100 = 0x70000,
        InfraRed3 = 0x80000,
        Katana3 = 0x90000,
        MgTopadDownlink = 0xA0000,
        MgTopadUplink = 0xB0000,
        PShotMax = 0xC0000,
        Predator2 = 0xD0000,
        RHR2 = 0xE0000,
        Recon13 = 0xF0000,
        SA100 = 0x100000,
        Shield = 0x110000,
        StandAlone = 0x120000,
        Straive90 = 0x130000,
        Sword = 0x140000,
        Weapon = 0x150000,

        // Members ArmoryService maps to device types with HasFlag, so each holds one bit of its
        // own above the 16 device bits (bit 20 is also part of SA100 to Weapon above).
        DeviceTypeOnInfusionPump = 1 << 20,
        DeviceTypeOnED230Bluetooth = 1 << 21,
        PulseOx = 1 << 22,
        DeviceTypeOnDevicesOfTypeRemoteIrPhilipsMonitor = 1 << 23,
        DeviceTypeOnTalrodorComponentTouchscreen = 1 << 24,
        IrThermometer = 1 << 25,
        UniversalQuickInfusion = 1 << 26,
        Propaq = 1 << 27,
        PropaqEncore = 1 << 28,
        NonTalrodorComponentTouchscreen = 1 << 29,
        DeviceTypeOnInfusionPumpAgilia = 1 << 30,
        Ed971 = 1 << 31,

        // The game mode screen's names: its domination tube is the domination box, its speed
        // trap and batting cage roles are the two targets, and laser tag roles take the player
        // devices.
        DominationTube = DominationBox,
        SpeedTrap = IRTargetWireless,
        BattingCage = IRTargetWired,
        LaserTag = PlayerDevices,

        /// <summary>
        /// The 16 device bits and every type ArmoryService maps (the seeded roles' types)
        /// </summary>
        ALL_HOST_DEVICE_TYPES = All | DeviceTypeOnInfusionPump | DeviceTypeOnED230Bluetooth | PulseOx | DeviceTypeOnDevicesOfTypeRemoteIrPhilipsMonitor
            | DeviceTypeOnTalrodorComponentTouchscreen | IrThermometer | UniversalQuickInfusion | Propaq | PropaqEncore
            | NonTalrodorComponentTouchscreen | DeviceTypeOnInfusionPumpAgilia | Ed971,
    }
}
