using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class MatchSetupPageViewModel : AuthenticatedPageViewModel<MatchSetupPageViewModel>
    {
        public MatchSetupPageViewModel(string pageName, bool isRanked, GameModeCategory gameModeCategory, string featureComponentId)
            : base(pageName, isRanked ? DisplayResources.RankedGames : DisplayResources.UnrankedGames, featureComponentId)
        {
        }

        protected virtual IPageViewModel CreateMatchPageViewModel()
        {
            return new MatchStandardPageViewModel(this);
        }
    }
}
