/*
 * Event data with a fixed sender and a publicly settable EquipmentAssignmentTeamViewModel array
 * that stays null until some code assigns it.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class RequestAlternateViewDataEventArgs : EventArgs
    {
        public RequestAlternateViewDataEventArgs(object sender)
        {
            Sender = sender;
        }

        public EquipmentAssignmentTeamViewModel[] EquipmentAssignmentTeamViewModels { get; set; }

        public object Sender { get; private set; }
    }
}
