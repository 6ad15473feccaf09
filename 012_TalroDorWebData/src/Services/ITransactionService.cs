/*
 * Declares payment and order operations. It covers creating and completing point-of-sale and
 * online orders and reading orders and transactions by facility and date range. It also covers
 * processing licenses, reservations, memberships, gift cards and gift tickets, plus refunds, cash
 * shift totals, manager override discounts and saved credit card tokens. Process methods return
 * either TransactionResult or a response model for that purchase type. The two point-of-sale order
 * methods take a Func<int, Task<bool>> callback from the caller for new member email.
 */
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalroDor.Web.Data.Services
{

    public interface ITransactionService
    {
        /// <summary>
        /// sendNewMemberEmail takes an int and returns Task&lt;bool&gt;. Because the caller
        /// supplies the callback, how the email is sent is not part of this contract.
        /// </summary>
        PosOrderResultTransportModel CreateProcessedOrder(OrderTransportModel order, Facility facility, int authenticatedUserId,
            Func<int, Task<bool>> sendNewMemberEmail);

        /// <summary>
        /// Returns transport models for one facility between startDate and endDate, with the same
        /// parameter shape as GetCashTransactions.
        /// </summary>
        List<TransactionTransportModel> GetAccuredTransactions(
            Guid facilityId, 
            DateTime startDate, 
            DateTime endDate);

        List<TransactionTransportModel> GetCashTransactions(
            Guid facilityId, 
            DateTime startDate, 
            DateTime endDate);

        /// <summary>
        /// loadChildren defaults to false, and the same flag appears on the reservation code
        /// lookup.
        /// </summary>
        Order GetOrder(Guid orderId, bool loadChildren = false);
        Order GetOrderFromReservationCode(Guid reservationCodeId, bool loadChildren = false);

        List<OrderTransportModel> GetOrdersWithTransactions(
            Guid facilityId, 
            DateTime startDate, 
            DateTime endDate);

        /// <summary>
        /// The search-request overload returns Order entities, while the facility and date overload
        /// returns transport models.
        /// </summary>
        IEnumerable<Order> GetOrdersWithTransactions(OrdersSearchRequest ordersSearchRequest);

        /// <summary>
        /// Looks up a single order either by facility plus order number or, in the next overload,
        /// by order Guid alone.
        /// </summary>
        OrderTransportModel GetOrderWithTransactions(Guid facilityId, int orderNumber);

        OrderTransportModel GetOrderWithTransactions(Guid orderId);

        /// <summary>
        /// loadComplete defaults to false.
        /// </summary>
        Transaction GetTransaction(Guid transactionId, bool loadComplete = false);

        TransactionResult ProcessLicense(
            CreditCardManualTransportModel creditCardManual, 
            ChargeDetailsTransportModel chargeDetails, 
            Facility facility, 
            int ownerId);

        /// <summary>
        /// The caller supplies the card, the membership, the facility and the inventory item.
        /// IMembershipService has lookups returning each of these types: GetMembershipCreditCard,
        /// GetMembershipsReadyForRenewal, GetNextMembershipRenewalFacility and
        /// GetFacilityMembershipInventoryItem.
        /// </summary>
        MembershipRenewalTransportModel ProcessMembershipAutoRenewal(PlayerCreditCard creditCard, PlayerMembershipHistory membership, 
            Facility renewalFacility, InventoryItem membershipOrderItem);

        TransactionResult ProcessReservation(
            ReservationConfirmationTransportModel model);

        GiftCardPurchaseResponseTransportModel ProcessGiftCardPurchase(
            Guid facilityId, 
            GiftCardPurchaseRequestTransportModel purchaseRequest,
            int ownerId);

        GiftTicketPurchaseResponseTransportModel ProcessGiftTicketPurchase(Guid facilityId, 
            GiftTicketPurchaseRequestTransportModel purchaseRequest, int ownerId);

        ProcessGiftCardDebitResponse ProcessGiftCardDebit(
            ProcessGiftCardDebitRequest processGiftCardDebitRequest);

        /// <summary>
        /// isFromPointOfsale defaults to false, and RefundOrderAndMembership has the same flag
        /// spelled isFromPointOfSale.
        /// </summary>
        TransactionResult RefundOrder(
            RefundRequest refundRequest, int userId, bool isFromPointOfsale = false);

        void SaveTransaction(Transaction transaction);
        Discount GetManagerOverrideDiscount(Guid companyId);
        /// <summary>
        /// The shift total is a plain decimal, while the safe drop amount below is decimal?, so
        /// that one can come back null.
        /// </summary>
        decimal GetCashShiftTotalForFacilityComputer(Guid shiftId, Guid facilityComputerId);
        decimal? GetCashAvailableForSafeDrop(Guid shiftId, Guid facilityComputerId);

        TransactionResult AuthorizeMembership(ReservationTransportModel model, Facility facility);
        bool UpdateMembershipCreditCard(int playerId, PosTransactionTransportModel transaction);

        TransactionResult UpdatePlayerCreditCardExpirationOnToken(PlayerCreditCard playerCreditCard);

        /// <summary>
        /// Returns a TransactionResult. SavePlayerCreditCard takes a TransactionResult with the
        /// player, facility and two payment flags and returns the PlayerCreditCard.
        /// </summary>
        TransactionResult CreateCreditCardTokenAndSaveCard(PlayerCreditCard playerCreditCard);

        PlayerCreditCard SavePlayerCreditCard(TransactionResult transactionResult, Player player, Guid facilityId, bool enableQuickPayment,
            bool enableRecurringPayment);

        /// <summary>
        /// Has the same parameter list as CreateProcessedOrder, including the new member email
        /// callback.
        /// </summary>
        PosOrderResultTransportModel CompletePosPartialOrder(OrderTransportModel orderTransportModel, Facility facility, int authenticatedUserId,
             Func<int, Task<bool>> sendNewMemberEmail );

        /// <summary>
        /// membershipRenew has no default and must be passed.
        /// </summary>
        TransactionResult CompleteOnlinePartialOrder(ReservationTransportModel model, Facility facility, 
            bool membershipRenew);

        TransactionResult PurchaseMembership(PurchaseMembershipTransferModel model, PlayerMembershipHistory lastHistory);

        bool UpdateMembershipCreditCardAndRenewMembership(int playerId, CreditCardManualTransportModel creditCardManual,
            Guid facilityId, bool enableAvs, bool enableQuickPay);

        PlayerMembershipHistory GetMembershipHistoryFromOrder(Order order);

        IList<OrderItem> MembershipDiscountsAppliedDuringHistory(PlayerMembershipHistory history);

        IList<FacilitySessionReservation> GetFutureMembershipReservations(int playerId);

        /// <summary>
        /// Returns two TransactionResults from one call. The tuple items are unnamed, so callers
        /// read them as Item1 and Item2.
        /// </summary>
        Tuple<TransactionResult, TransactionResult> RefundOrderAndMembership(RefundRequest refundRequest, int userId,
            PlayerMembershipHistory latestMembership, bool isFromPointOfSale = false);
        /// <summary>
        /// Takes the code as a string plus the facility and session day it is checked against.
        /// </summary>
        GiftTicketValidationTransportModel ValidateGiftTicket(string code, Guid facilityId, FacilitySessionDayTransportModel facilitySessionDay);
        /// <summary>
        /// Takes only a company id, like GetManagerOverrideDiscount.
        /// </summary>
        Discount CreateManagerOverrideDiscount(Guid companyId);
    }
}
