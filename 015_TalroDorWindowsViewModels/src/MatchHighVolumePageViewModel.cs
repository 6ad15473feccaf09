using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The high-volume match the high-volume setup page opens; written only as far as the shell
    /// reads it: navigation stays hidden until IsComplete.
    /// </summary>
    public class MatchHighVolumePageViewModel : CombatPageViewModel<MatchHighVolumePageViewModel>
    {
        public MatchHighVolumePageViewModel(MatchSetupPageViewModel setupPage)
            : base(DisplayResources.Apocalypse, DisplayResources.Matches, setupPage.FeatureComponentId)
        {
        }

        public bool IsComplete
        {
            get { return GetValue(c => c.IsComplete); }
            set { SetValue(c => c.IsComplete, value); }
        }
    }
}
