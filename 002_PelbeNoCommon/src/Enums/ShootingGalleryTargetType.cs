namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Kinds of cell a shooting-gallery target can hold; Empty is the default value.
    /// </summary>
    public enum ShootingGalleryTargetType { Empty, Civilian, Terrorist }
}
