namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Bitwise enumeration of all device hit locations
    /// </summary>
    /// <remarks>
    /// NOTE: Don't renumber values unless there's a good reason.
    /// Since iRv1 gear only has an exception method for hits other than custom, this is the only thing that lets us know the location of the hit.
    /// </remarks>
    public enum DeviceHitLocation : short
    {
        /// <summary>
        /// The values are plain numbers, not bit flags, and two locations cannot be combined.
        /// </summary>
        None = 0,
        VestLFL = 1,
        VestLFM = 2,
        VestLFH = 3,
        VestRFH = 4,
        VestRFM = 5,
        VestRFL = 6,
        /// <summary>
        /// VestLRL and VestLRH are listed out of numeric order; the numbers matter, not the listing
        /// order.
        /// </summary>
        VestLRL = 8,
        VestLRH = 7,
        VestRRH = 9,
        VestRRL = 10,
        VestAux = 11,
        PredatorGun = 12,
        Headband = 13,
        Domination = 14,
        Bell = 15,
        Chest = 16,
        HeroBlastUnit = 17,
        IrSubMachineGun = 18,
        Invictus = 19,
        IrShotgun = 20,
        IrSaw = 21,
        WirelessTarget = 22,
        /// <summary>
        /// Operator sits at 99, well apart from device locations, so new locations can use 23 and
        /// up.
        /// </summary>
        Operator = 99
    }
}
