using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
    public class TargetMatchSetupPageViewModel : CombatPageViewModel<TargetMatchSetupPageViewModel>
    {
        public TargetMatchSetupPageViewModel(TargetScorePageViewModel targetScorePageViewModel)
            : base(DisplayResources.TargetMatches, DisplayResources.UnrankedGames, "BasicFeature")
        {
        }
    }
}
