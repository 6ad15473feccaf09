/*
 * Applies a gift card debit in memory and builds the order and transaction that record it, or
 * carries an error message. The request constructor checks its inputs, lowers the card's balance
 * and builds one order item and one gift card debit transaction under a completed order. Nothing
 * is saved here; the changed card and GetOrder's result are left to the caller. The Error factory
 * and the parameterless constructor leave the order and transaction null.
 */
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;
using TalroDor.Web.Data.Models;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class ProcessGiftCardDebitResponse : DatabaseOperationResult
    {
        private readonly Order _order;
        private readonly Transaction _transaction;

        public ProcessGiftCardDebitResponse()
        {
        }

        /// <summary>
        /// Every failed check throws ArgumentException before any state changes. Zero is allowed
        /// here, although Validate on the request rejects it.
        /// </summary>
        public ProcessGiftCardDebitResponse(ProcessGiftCardDebitRequest processGiftCardDebitRequest, GiftCard giftCard)
        {
            if (processGiftCardDebitRequest == null) throw new ArgumentException("processGiftCardDebitRequest");
            if (processGiftCardDebitRequest.DebitAmount < 0)
                throw new ArgumentException(DisplayResources.DebitAmountMustBePositive);

            if (giftCard == null) throw new ArgumentException(DisplayResources.GiftCardNotFound);

            // A card holding 50 can take a debit of 50, leaving 0; a debit of 60 throws.
            if (giftCard.CurrentValue < processGiftCardDebitRequest.DebitAmount)
                throw new ArgumentException(DisplayResources.DebitAmountExceedsGiftCardCurrentBalance);

            // Changes the passed gift card object directly, so the caller's copy shows the new
            // balance.
            giftCard.CurrentValue -= processGiftCardDebitRequest.DebitAmount;
            CurrentGiftCardValue = giftCard.CurrentValue;

            // Tax is turned off, so the order item and transaction amounts come from this untaxed
            // single item.
            var chargeDetails = new ChargeDetailsTransportModel
            {
                IncludeTax = false,
                ItemCost = processGiftCardDebitRequest.DebitAmount,
                ItemQuantity = 1,
                Description = processGiftCardDebitRequest.Reason
            };

            var orderItem = new OrderItem
            {
                InventoryItemId = giftCard.OrderItem.InventoryItemId,
                ConsumedDateTime = DateTime.UtcNow,
                ItemPrice = chargeDetails.SubTotalAndDiscount,
                AllocatedTax = chargeDetails.TaxTotal,
                Name = processGiftCardDebitRequest.Reason,
                Note = processGiftCardDebitRequest.Reason,
                Quantity = 1,
                SubTotal = chargeDetails.SubTotalAndDiscount
            };

            _transaction = new Transaction
            {
                Amount = chargeDetails.SubTotalAndDiscount,
                DateTime = DateTime.UtcNow,
                LastFourDigits = giftCard.RedeemCode.Substring(Math.Max(giftCard.RedeemCode.Length - 4, 0)),
                PaymentSource = TransactionPaymentSource.PointOfSale,
                TransactionIdentifier = giftCard.Id.ToString(),
                Type = TransactionType.GiftCardDebit,
                CurrencyType = CurrencyType.Undefined,
                GatewayPaymentSource = GatewayPaymentSource.TalroDorInternal
            };

            _order = new Order
            {
                DateTime = DateTime.UtcNow,
                FacilityId = processGiftCardDebitRequest.FacilityId,
                OwnerId = processGiftCardDebitRequest.CurrentUserId,
                Status = OrderStatus.Complete
            };

            _order.OrderItems.Add(orderItem);
            _order.Transactions.Add(_transaction);

            Success = true;
            Message = DisplayResources.Success;
        }

        public decimal CurrentGiftCardValue { get; }

        /// <summary>
        /// Returns a small anonymous summary with the order id and number, the amount formatted in
        /// the transaction's currency, and the order's local time. It is null when no debit was
        /// built.
        /// </summary>
        public object Transaction
        {
            get
            {
                if (_order == null || _transaction == null)
                    return null;

                return new
                {
                    _order.Id,
                    Amount = _transaction.Amount.FormatCurrency(_transaction.CurrencyType),
                    _order.OrderNumber,
                    DateTime = _order.DateTimeLocal
                };
            }
        }

        public static ProcessGiftCardDebitResponse Error(string message)
            => new ProcessGiftCardDebitResponse {Message = message, Success = false};

        public Order GetOrder() => _order;
    }
}
