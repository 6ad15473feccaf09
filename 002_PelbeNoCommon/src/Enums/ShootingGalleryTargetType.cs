namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Kinds of cell a shooting-gallery target can hold; Empty is the default value.
    /// </summary>
    public enum ShootingGalleryTargetType { Empty, Civilian, Terrorist,

        // Members the other parts use; numbers after those already given.
        None = 3,
        Penality = 4,
        Plinko = 5,
        Reward = 6,
    }
}
