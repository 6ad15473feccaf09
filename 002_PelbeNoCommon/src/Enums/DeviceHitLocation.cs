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
        Operator = 99,

        // Members the other parts use; numbers after those already given.
        AllHitsNLEDs = 100,
        ArmLeft = 101,
        ArmLeftShoulder = 102,
        ArmRightShoulder = 103,
        Back = 104,
        BackLeftHigh = 105,
        BackLeftLow = 106,
        BackLeftLower = 107,
        BackLeftUpper = 108,
        BackRightHigh = 109,
        BackRightLow = 110,
        BackRightLower = 111,
        BackRightUpper = 112,
        Body = 113,
        CapturedTube = 114,
        Dom1 = 115,
        DominationTube = 116,
        Entity1 = 117,
        FlagHit = 118,
        FrontCenterLowerLeft = 119,
        FrontCenterLowerRight = 120,
        FrontCenterUpperCenter = 121,
        FrontCenterUpperCenterRight = 122,
        FrontCenterUpperLeft = 123,
        FrontCenterUpperRight = 124,
        GunBarrel = 125,
        GunSensor = 126,
        Hack = 127,
        Head = 128,
        Headshot = 129,
        LeftForwardHigh = 130,
        LeftForwardLow = 131,
        LeftForwardMiddle = 132,
        LeftRearHigh = 133,
        LeftRearLow = 134,
        LegLeftFront = 135,
        LegLeftMiddle = 136,
        LegRightFront = 137,
        LegRightMiddle = 138,
        NaturalLightingBlinkerHit = 139,
        Node = 140,
        RightForwardHigh = 141,
        RightForwardLow = 142,
        RightForwardMiddle = 143,
        RightRearHigh = 144,
        RightRearLow = 145,
        ScoreBoard = 146,
        TargetHit = 147,
        Vest = 148,
    }
}
