/*
 * Gathers everything a reservation confirmation needs: charge details, facility, player, order and
 * items, reservation code, and the caller's role flags. Derived properties turn these into paid
 * status, payment kind and display values. CopyFrom fills the model from a stored
 * FacilitySessionReservation and builds a nested ReservationTransportModel. CreateReservationCode
 * reads that nested Reservation, so Reservation must be set first.
 */
using TalroDor.Web.Common.Enums;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Web.Common;

namespace TalroDor.Web.Data.TransferModels;

public class ReservationConfirmationTransportModel
{
    /// <summary>
    /// Owner id stamped on reservation codes created for guest users in place of
    /// Reservation.UserId.
    /// </summary>
    public const int GuestUserId = 1000000;

    /// <summary>
    /// Order and OrderItems start non-null so that CopyFrom can add items straight away. The
    /// creation time is UTC until CopyFrom overwrites it with the reservation's own time.
    /// </summary>
    public ReservationConfirmationTransportModel()
    {
        CreatedDateTime = DateTime.UtcNow;
        Order = new Order();
        OrderItems = new List<OrderItem>();
    }

    public ChargeDetailsTransportModel ChargeDetails { get; set; }

    /// <summary>
    /// Reads ChargeDetails directly, so ChargeDetails must be set before this is read.
    /// </summary>
    public decimal ChargeDetailsItemCost => ChargeDetails.ItemCost;

    public DateTime CreatedDateTime { get; set; }

    public FacilitySessionDayTransportModel Day { get; set; }

    public Facility Facility { get; set; }

    public Guid FacilityId => Facility.Id;

    public string FacilitySessionName { get; set; }

    public bool HasAppliedReservationCode { get; set; }

    /// <summary>
    /// False whenever ChargeDetails is null. Otherwise true for a zero total or a membership
    /// purchase that includes a free session. OrderStatus reports Paid or Pending from this value.
    /// </summary>
    public bool HasPaid => ChargeDetails != null && (ChargeDetails.Total == decimal.Zero || ChargeDetails.PurchasedMembershipWithFreeSession);

    public bool IsCompanyUser { get; set; }

    public bool IsEmail { get; set; }

    public bool IsEmployeeOrHigher => IsFacilityUser || IsFacilityManager || IsCompanyUser;

    public bool IsFacilityManager { get; set; }

    public bool IsFacilityUser { get; set; }

    public bool IsGuestUser { get; set; }
    public bool IsKioskUser { get; set; }

    public bool IsNew { get; set; }

    public bool IsOwner { get; set; }


    public string CreditCardAddress { get; set; }

    public string CreditCardZipCode { get; set; }

    public bool IsPaidWithCreditCard => Reservation.PaymentMethod == PaymentMethod.Credit || Reservation.PaymentMethod == PaymentMethod.Debit;

    /// <summary>
    /// True for a manager override, for any guest, or when a reservation code exists and either the
    /// reservation is a management one or the code belongs to the current player. Reservation must
    /// be non-null.
    /// </summary>
    public bool IsPaidWithManagerOverrideOrCode => Reservation.PaymentMethod == PaymentMethod.ManagerOverride || IsGuestUser || (ReservationCode != null && (Reservation.IsManagement || (Player != null && ReservationCode.OwnerId == Player.UserId)));

    public string MaskedCardNumber { get; set; }

    public string CardHoldersName { get; set; }

    public string MaskedMembershipCardNumber { get; set; }

    public string MembershipCardHoldersName { get; set; }

    public Order Order { get; set; }

    public Order SeperateMembershipOrder { get; set; }

    public List<OrderItem> OrderItems { get; set; }

    public OrderItem MembershipOrderItem { get; set; }

    public OrderStatus OrderStatus => HasPaid ? OrderStatus.Paid : OrderStatus.Pending;

    public Player Player { get; set; }

    public decimal RemainingUnallocatedTax { get; set; }

    /// <summary>
    /// For non-guests, this needs Player and Player.User to be loaded.
    /// </summary>
    public string PlayerName =>
        IsGuestUser ? DisplayResources.GuestUser : Player.User.UserName;

    public ReservationTransportModel Reservation { get; set; }

    public ReservationCode ReservationCode { get; set; }

    public int ReservationQuantity => Reservation.Quantity;

    public DateTime ReservationSessionDate => Reservation.SessionDate;

    public bool ShowBillingInformation => IsPaidWithCreditCard || IsPaidWithManagerOverrideOrCode;

    public decimal TaxTotal => ChargeDetails?.TaxTotal ?? decimal.Zero;

    public bool IsPaymentEnabled => Facility.EnableOnlinePayment || Facility.EnableKioskPayment;

    /// <summary>
    /// Appends the reservation's order item rather than replacing the list. Facility is only
    /// updated when both the session and its field are loaded; otherwise any earlier Facility
    /// stays. Reservation is always replaced with a fresh copy.
    /// </summary>
    public void CopyFrom(FacilitySessionReservation reservation)
    {
        OrderItems.Add(reservation.OrderItem);
        ReservationCode = reservation.ReservationCode;
        Player = reservation.Player;

        CreatedDateTime = reservation.ReservedOnDateTime;

        FacilitySessionName = reservation.FacilitySession?.Name;
        if (reservation.FacilitySession != null && reservation.FacilitySession.FacilityField != null)
        {
            Facility = reservation.FacilitySession.FacilityField.Facility;
        }

        Reservation = new ReservationTransportModel();
        Reservation.CopyFrom(reservation);
    }

    /// <summary>
    /// Builds the code from Reservation and also stores it in ReservationCode. The phone falls back
    /// to the player's phone when the customer phone is blank. The email falls back to the player's
    /// email, then to an empty string.
    /// </summary>
    public ReservationCode CreateReservationCode(OrderItem reservationCodeOrderItem)
    {
        ReservationCode = new ReservationCode
        {
            FacilitySessionId = Reservation.FacilitySessionId,
            OwnerId = IsGuestUser ? GuestUserId : Reservation.UserId,
            ReservationQuantity = reservationCodeOrderItem.Quantity,
            SessionDate = Reservation.SessionDate,
            Notes = Reservation.Notes,
            OrderItem = reservationCodeOrderItem,
            PhoneNumber = string.IsNullOrWhiteSpace(Reservation.CustomerPhoneNumber) ? Player?.Phone : Reservation.CustomerPhoneNumber,
            EmailAddress = !string.IsNullOrEmpty(Reservation.CustomerEmailAddress) ? Reservation.CustomerEmailAddress : !string.IsNullOrEmpty(Player?.User.Email) ? Player.User.Email : string.Empty
        };

        return ReservationCode;
    }
}
