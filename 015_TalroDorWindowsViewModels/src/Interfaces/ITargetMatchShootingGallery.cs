/*
 * A target match result that adds the count of successful rounds.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ITargetMatchShootingGallery : ITargetMatch
    {
        int SuccessfulRounds { get; }
    }
}
