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
    }
}
