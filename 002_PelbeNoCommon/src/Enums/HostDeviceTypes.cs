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

        // Members the other parts use; numbers after those already given.
        ESM100 = 65536,
        Eclipse = 65537,
        Eclipse200 = 65538,
        Eclipse200PRO = 65539,
        Eclipse300 = 65540,
        GameMaker100 = 65541,
        Games100 = 65542,
        InfraRed3 = 65543,
        Katana3 = 65544,
        MgTopadDownlink = 65545,
        MgTopadUplink = 65546,
        PShotMax = 65547,
        Predator2 = 65548,
        RHR2 = 65549,
        Recon13 = 65550,
        SA100 = 65551,
        Shield = 65552,
        StandAlone = 65553,
        Straive90 = 65554,
        Sword = 65555,
        Weapon = 65556,
    }
}
