/*
 * Exposes the loaded match setup, the last completed match page and whether video is playing.
 */
namespace TalroDor.Desktop.ViewModels
{
    public interface IPlayPage
    {
        MatchSetupViewModel LoadedMatch { get; }
        MatchStandardPageViewModel LastCompletedMatch { get; }
        bool IsPlayingVideo { get; }
    }
}
