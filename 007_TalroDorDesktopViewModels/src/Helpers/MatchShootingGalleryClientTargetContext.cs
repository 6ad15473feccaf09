/*
 * Holds one shooting gallery target's settings: image and background indices, target type, seconds
 * to wait before the flip and seconds to show the target. All are fixed at construction.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class MatchShootingGalleryClientTargetContext
    {
        /// <summary>
        /// The argument order differs from the property order: image, wait, background, type, show.
        /// Mixing up the ints compiles without error.
        /// </summary>
        public MatchShootingGalleryClientTargetContext(int imageIndex, int waitBeforeFlipSeconds, int backgroundIndex, ShootingGalleryTargetType shootingGalleryTargetType, int showTargetSeconds)
        {
            ImageIndex = imageIndex;
            WaitBeforeFlipSeconds = waitBeforeFlipSeconds;
            BackgroundIndex = backgroundIndex;
            ShootingGalleryTargetType = shootingGalleryTargetType;
            ShowTargetSeconds = showTargetSeconds;
        }

        public int BackgroundIndex { get; private set; }
        public int ImageIndex { get; private set; }
        public ShootingGalleryTargetType ShootingGalleryTargetType { get; private set; }
        public int ShowTargetSeconds { get; private set; }
        public int WaitBeforeFlipSeconds { get; private set; }
    }
}
