namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the different invictus sound effects.
    /// </summary>
    public enum PlaySoundType : short
    {
        /// <summary>
        /// Specifies the first blood sound type.
        /// </summary>
        FirstBlood = 1,

        /// <summary>
        /// Specifies the kill streak sound type.
        /// </summary>
        KillStreak = 2,

        /// <summary>
        /// Specifies the level up sound type.
        /// </summary>
        LevelUp = 3,

        /// <summary>
        /// Specifies the shoot sound type.
        /// </summary>
        Shoot = 4,

        /// <summary>
        /// Specifies the rampage sound type.
        /// </summary>
        Rampage = 5,

        /// <summary>
        /// Specifies the dominating sound type.
        /// </summary>
        Dominating = 6,

        /// <summary>
        /// Specifies the unstoppable sound type.
        /// </summary>
        Unstoppable = 7,

        /// <summary>
        /// Specifies the godlike sound type.
        /// </summary>
        Godlike = 8,

        // Members the other parts use; numbers after those already given.
        AmmoPickup = 9,
        BucketTooltips = 10,
        GunAnnouncer = 11,
        Idle = 12,
        KillStreak10 = 13,
        KillStreak15 = 14,
        KillStreak20 = 15,
        KillStreak25 = 16,
        KillStreak5 = 17,
        NormalUntag = 18,
        Respawn = 19,
        SpecialItemLoop = 20,
        Tagged = 21,
        UnTag = 22,
    }
}
