/*
 * Event data pairing a reservation whose sync data changed with the host address it had before;
 * both properties stay settable after construction.
 */
using System;

using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.EventArguments
{
    public class SyncDataModifiedEventArgs : EventArgs
    {
        public SyncDataModifiedEventArgs(IReservation reservation, string previousHostAddress)
        {
            Reservation = reservation;
            PreviousHostAddress = previousHostAddress;
        }

        public IReservation Reservation { get; set; }

        public string PreviousHostAddress { get; set; }
    }
}
