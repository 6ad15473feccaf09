using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The equipment assignment page beside session management in the Ranked Games category;
    /// written only as far as the shell creates it.
    /// </summary>
    public class EquipmentAssignmentPageViewModel : CombatPageViewModel<EquipmentAssignmentPageViewModel>
    {
        public EquipmentAssignmentPageViewModel()
            : base(DisplayResources.EquipmentAssignment, DisplayResources.RankedGames, "EquipmentAssignmentPageViewModel")
        {
        }
    }
}
