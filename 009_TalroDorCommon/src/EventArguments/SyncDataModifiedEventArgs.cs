/*
 * Pairs a reservation with its previous host address. Both setters are public, so handlers can
 * replace either value.
 */
using System;
using TalroDor.Common.Interfaces;

namespace TalroDor.Common.EventArguments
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
