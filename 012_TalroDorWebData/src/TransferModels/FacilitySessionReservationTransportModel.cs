/*
 * Describes one player's place in a session, built in one of three ways: from serialized values,
 * from a stored reservation together with the player's global ranking and the session mode, or
 * from a player in an unranked group. The reservation path reads through Player, Player.User and
 * either ReservationCode.OrderItem.Order or OrderItem.Order, so those must be populated. That path
 * also derives payment status and the two free-reservation flags from the order. IsRankedPlayer
 * separates the first two paths from the unranked one, and the explicit interface members present
 * the reservation id and user name as the player's Id and Name.
 */
using System;
using System.Linq;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Common;
using TalroDor.Web.Data.Models;
using Newtonsoft.Json;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilitySessionReservationTransportModel : IFacilitySessionPlayer
    {
        /// <summary>
        /// Newtonsoft.Json calls this constructor when deserializing, matching arguments to JSON
        /// fields by name. SessionMode and PhoneConnectionId are not parameters, so this
        /// constructor leaves them at their defaults, and IsRankedPlayer is set to true whatever
        /// was serialized.
        /// </summary>
        [JsonConstructor]
        public FacilitySessionReservationTransportModel(
            Guid facilitySessionId,
            Guid facilitySessionReservationId,
            Guid? facilitySessionTeamId,
            Guid? reservationCodeId,
            string userFirstName,
            int userId,
            int userLevel,
            double skillLevel,
            string cardId,
            string userName,
            string groupName,
            string hostAddress,
            short hostDeviceTypeId,
            bool hasSynced,
            bool hasPlayed,
            string hostDeviceName,
            TransactionType transactionType,
            TransactionPaymentSource transactionPaymentSource,
            OrderStatus orderStatus,
            DateTime reservedOnDateTime,
            DateTime? pictureDateTime,
            DifficultyFlag difficultyFlag,
            bool isFreeFromCoupon,
            bool isFreeManagerOverride,
            bool disableHandicap,
            bool enableSmgEasyReload,
            bool isMember)
        {
            PictureDateTime = pictureDateTime;
            FacilitySessionId = facilitySessionId;
            FacilitySessionReservationId = facilitySessionReservationId;
            FacilitySessionTeamId = facilitySessionTeamId;
            ReservationCodeId = reservationCodeId;
            UserFirstName = userFirstName;
            UserId = userId;
            UserLevel = userLevel;
            SkillLevel = skillLevel;
            CardId = cardId;
            UserName = userName;
            GroupName = groupName;
            HostAddress = hostAddress;
            HostDeviceTypeId = hostDeviceTypeId;
            HasSynced = hasSynced;
            HasPlayed = hasPlayed;
            HostDeviceName = hostDeviceName;
            OrderStatus = orderStatus;
            TransactionType = transactionType;
            TransactionPaymentSource = transactionPaymentSource;
            ReservedOnDateTime = reservedOnDateTime;
            DifficultyFlag = difficultyFlag;
            IsFreeFromCoupon = isFreeFromCoupon;
            IsFreeManagerOverride = isFreeManagerOverride;
            DisableHandicap = disableHandicap;
            EnableSmgEasyReload = enableSmgEasyReload;
            IsMember = isMember;
            IsRankedPlayer = true;
        }

        public FacilitySessionReservationTransportModel(
            FacilitySessionReservation reservation,
            DateTime? pictureDateTime,
            GlobalPlayerRanking globalPlayerRanking,
            SessionMode sessionMode)
        {
            PictureDateTime = pictureDateTime;
            FacilitySessionId = reservation.FacilitySessionId;
            FacilitySessionReservationId = reservation.Id;
            FacilitySessionTeamId = reservation.FacilitySessionTeamId;
            ReservationCodeId = reservation.ReservationCodeId;
            UserFirstName = reservation.Player.FirstName;
            UserId = reservation.Player.UserId;
            // UserLevel is the Level of the rank that the global ranking's Score maps to, while
            // SkillLevel is copied straight from the ranking, so globalPlayerRanking must not be
            // null.
            UserLevel = PlayerScore.GetPlayerRank(globalPlayerRanking.Score).Level;
            SkillLevel = globalPlayerRanking.SkillLevel;
            UserName = reservation.Player.User.UserName;
            CardId = reservation.Player.User.CardId;
            GroupName = reservation.GroupName;
            HostAddress = reservation.HostAddress;
            HostDeviceTypeId = reservation.HostDeviceTypeId;
            // HasSynced is derived from the device type rather than stored: any non-zero
            // HostDeviceTypeId counts as synced, and 0 does not.
            HasSynced = reservation.HostDeviceTypeId != 0;
            HasPlayed = reservation.HasPlayed;
            HostDeviceName = reservation.HostDeviceName;
            DisableHandicap = reservation.DisableHandicap;
            EnableSmgEasyReload = reservation.EnableSmgEasyReload;
            // Membership is tested as of the reservation's session date, not the current date.
            IsMember = reservation.Player.IsCurrentMember(reservation.SessionDate, false);
            IsRankedPlayer = true;

            // A reservation reached through a reservation code takes its order from the code's
            // order item and is always reported as a Paid giveaway, whatever payments that order
            // holds. Otherwise the reservation's own order supplies the primary payment source and
            // transaction type.
            if (reservation.ReservationCode != null)
            {
                var order = reservation.ReservationCode.OrderItem.Order;
                OrderStatus = order.Status;
                // Free from coupon means some discount brought the subtotal to zero, for example
                // DiscountAmount 20 with SubTotal 0. The manager-override flag also requires that
                // no order item carries a DiscountId or any coupon, with a null coupon collection
                // counting as none, so it is true only when IsFreeFromCoupon is also true.
                IsFreeFromCoupon = order.DiscountAmount > 0 && order.SubTotal == 0;
                IsFreeManagerOverride = order.DiscountAmount > 0 && order.SubTotal == 0 &&
                                        !order.OrderItems.Any(x => x.DiscountId.HasValue || (x.OrderItemCoupons != null && x.OrderItemCoupons.Any()));
                TransactionPaymentSource = TransactionPaymentSource.Giveaway;
                TransactionType = TransactionType.Paid;
            }
            else
            {
                var order = reservation.OrderItem.Order;
                OrderStatus = order.Status;
                IsFreeFromCoupon = order.DiscountAmount > 0 && order.SubTotal == 0;
                IsFreeManagerOverride = order.DiscountAmount > 0 && order.SubTotal == 0 &&
                                        !order.OrderItems.Any(x => x.DiscountId.HasValue || (x.OrderItemCoupons != null && x.OrderItemCoupons.Any()));
                TransactionPaymentSource = reservation.OrderItem.Order.GetPrimaryPaymentSource();
                TransactionType = reservation.OrderItem.Order.GetPrimaryTransactionType();
            }

            ReservedOnDateTime = reservation.ReservedOnDateTime;
            // Only this constructor sets SessionMode; the other two leave it at its default value.
            SessionMode = sessionMode;
            DifficultyFlag = reservation.DifficultyFlag;
        }

        /// <summary>
        /// Maps an unranked group player: the player's Name fills both UserFirstName and UserName,
        /// and a single-player group reports an empty GroupName. UserId, levels, team, reservation
        /// code, order fields and ReservedOnDateTime stay at their defaults, handicap is disabled
        /// and IsRankedPlayer is false.
        /// </summary>
        public FacilitySessionReservationTransportModel(UnrankedSessionGroupPlayer player)
        {
            FacilitySessionId = player.UnrankedSessionGroup.UnrankedSessionId;
            FacilitySessionReservationId = player.Id;
            UserFirstName = player.Name;
            UserName = player.Name;
            GroupName = player.UnrankedSessionGroup.IsSinglePlayer ? string.Empty : player.UnrankedSessionGroup.Name;
            HostAddress = player.HostAddress;
            HostDeviceTypeId = player.HostDeviceTypeId;
            HostDeviceName = player.HostDeviceName;
            HasPlayed = false;
            HasSynced = false;
            DisableHandicap = true;
            EnableSmgEasyReload = false;
            IsMember = false;
            IsRankedPlayer = false;
        }

        public Guid FacilitySessionReservationId { get; private set; }

        public Guid FacilitySessionId { get; private set; }

        /// <summary>
        /// FacilitySessionTeamId, CardId and the host fields are publicly settable, so they can
        /// change after construction; HasSynced is not recomputed when HostDeviceTypeId changes.
        /// </summary>
        public Guid? FacilitySessionTeamId { get; set; }

        public Guid? ReservationCodeId { get; private set; }

        public string UserFirstName { get; private set; }

        public int UserId { get; private set; }

        public int UserLevel { get; private set; }

        public double SkillLevel { get; private set; }

        public string CardId { get; set; }

        public string UserName { get; private set; }

        public string GroupName { get; private set; }

        public string HostAddress { get; set; }

        public short HostDeviceTypeId { get; set; }

        public bool HasSynced { get; private set; }

        public bool HasPlayed { get; private set; }

        public string HostDeviceName { get; set; }

        /// <summary>
        /// The hub connection of the phone that holds this reservation; the web API does not send it.
        /// </summary>
        public string PhoneConnectionId { get; set; }

        public TransactionType TransactionType { get; private set; }

        public TransactionPaymentSource TransactionPaymentSource { get; private set; }

        public OrderStatus OrderStatus { get; private set; }

        public DateTime ReservedOnDateTime { get; private set; }

        public DateTime? PictureDateTime { get; private set; }

        public SessionMode SessionMode { get; private set; }

        public DifficultyFlag DifficultyFlag { get; private set; }

        public bool IsFreeManagerOverride { get; private set; }

        public bool IsFreeFromCoupon { get; private set; }

        public bool DisableHandicap { get; private set; }

        public bool EnableSmgEasyReload { get; private set; }

        public bool IsMember { get; private set; }

        public bool IsRankedPlayer { get; private set; }

        Guid IFacilitySessionPlayer.Id => FacilitySessionReservationId;

        /// <summary>
        /// The interface Name is the user name, not UserFirstName; for unranked players the two
        /// hold the same value.
        /// </summary>
        string IFacilitySessionPlayer.Name => UserName;
    }
}
