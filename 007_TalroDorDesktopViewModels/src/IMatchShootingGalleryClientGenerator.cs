/*
 * Supplies a fresh target context for a shooting-gallery client and can reset its generation.
 */
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public interface IMatchShootingGalleryClientGenerator
    {
        MatchShootingGalleryClientTargetContext GenerateMatchShootingGalleryClientTargetContext();
        void Reset();
    }
}
