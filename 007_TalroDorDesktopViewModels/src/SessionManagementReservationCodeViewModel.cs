/*
 * Presents one reservation code with its owner, email, notes and the reservations booked under it,
 * and tracks how many of its allowed slots are still free. CurrentQuantity is the number of
 * reservations and RemainingQuantity is MaxQuantity minus that number. Adding or removing
 * reservations in the collection built by the constructor raises change notices for both counts.
 */
namespace TalroDor.Desktop.ViewModels
{
    using System;
    using Web.Data.Models;
    using PelbeNo.Common.Extensions;
    using PelbeNo.Common.Languages;
    using PelbeNo.Windows.ViewModels;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class SessionManagementReservationCodeViewModel : BaseViewModel<SessionManagementReservationCodeViewModel>
    {
        public SessionManagementReservationCodeViewModel(ReservationCode reservationCode, IEnumerable<SessionManagementReservationViewModel> reservations)
        {
            Id = reservationCode.Id;
            Code = reservationCode.Code;
            EmailAddress = reservationCode.EmailAddress;
            // Empty or null notes fall back to the email address, so the notes field is never
            // blank when an email exists.
            Notes = string.IsNullOrEmpty(reservationCode.Notes) ? reservationCode.EmailAddress : reservationCode.Notes;
            OwnerUserName = reservationCode.Owner.UserName;
            MaxQuantity = reservationCode.ReservationQuantity;

            Reservations = new ObservableCollection<SessionManagementReservationViewModel>(reservations);

            // Both counts are computed from the collection, so they are re-announced on every add,
            // remove or reset.
            Reservations.CollectionChanged += (sender, args) =>
            {
                OnPropertyChanged(c => c.CurrentQuantity);
                OnPropertyChanged(c => c.RemainingQuantity);
            };
        }

        public Guid Id { get; set; }

        public string Code
        {
            get { return GetValue( c => c.Code ); }
            set { SetValue( c => c.Code, value ); }
        }

        public string EmailAddress
        {
            get { return GetValue( c => c.EmailAddress ); }
            set { SetValue( c => c.EmailAddress, value ); }
        }

        public string Notes
        {
            get { return GetValue( c => c.Notes ); }
            set { SetValue( c => c.Notes, value ); }
        }

        public string OwnerUserName
        {
            get { return GetValue( c => c.OwnerUserName ); }
            set { SetValue( c => c.OwnerUserName, value ); }
        }

        public ObservableCollection<SessionManagementReservationViewModel> Reservations
        {
            get { return GetValue( c => c.Reservations ); }
            // Replacing the collection also raises a change notice for RemainingQuantity, which
            // depends on its count.
            set { SetValue( c => c.Reservations, value, c => c.RemainingQuantity ); }
        }

        public int CurrentQuantity => Reservations.Count;

        public int MaxQuantity
        {
            get { return GetValue( c => c.MaxQuantity ); }
            // A new maximum raises a change notice for RemainingQuantity, which is derived from
            // it.
            set { SetValue( c => c.MaxQuantity, value, c => c.RemainingQuantity ); }
        }

        /// <summary>
        /// This can be negative when more reservations exist than the maximum allows; a maximum of
        /// 4 with 5 reservations gives -1.
        /// </summary>
        public double RemainingQuantity => MaxQuantity - CurrentQuantity;

        /// <summary>
        /// The singular resource is used only when the value is exactly 1. Zero, negative and
        /// larger counts all use the plural resource, with the number formatted in.
        /// </summary>
        public string RemainingQuantityDisplay => (RemainingQuantity == 1 ? DisplayResources.EmptySlot : DisplayResources.EmptySlots).FormatWith(RemainingQuantity);
    }
}
