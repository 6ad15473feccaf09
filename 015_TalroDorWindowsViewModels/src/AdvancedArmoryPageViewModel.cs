using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The armory page of the shell's Setup category; written only as far as the shell creates it.
    /// </summary>
    public class AdvancedArmoryPageViewModel : CombatPageViewModel<AdvancedArmoryPageViewModel>
    {
        public AdvancedArmoryPageViewModel()
            : base(DisplayResources.TheArmory, DisplayResources.Setup, "BasicFeature")
        {
        }
    }
}
