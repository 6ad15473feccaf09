/*
 * Passes an array of team view models with the raising object. The array reference is stored as
 * given, so later changes the sender makes to its elements are visible to handlers.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class EquipmentAssignmentTeamsEventArgs : EventArgs
    {
        public EquipmentAssignmentTeamsEventArgs(object sender, EquipmentAssignmentTeamViewModel[] equipmentAssignmentTeamViewModels)
        {
            Sender = sender;
            EquipmentAssignmentTeamViewModels = equipmentAssignmentTeamViewModels;
        }

        public EquipmentAssignmentTeamViewModel[] EquipmentAssignmentTeamViewModels { get; private set; }
        public object Sender { get; private set; }
    }

}
