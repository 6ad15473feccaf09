/*
 * Transfers a gift card's id, values and redeem code, plus a redeem flag and message that callers
 * set. The constructor that takes a GiftCard leaves CanRedeem false and Message null.
 */
using System;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class GiftCardTransportModel
    {
        #region Constructors

        public GiftCardTransportModel()
        {

        }

        public GiftCardTransportModel(GiftCard giftCard)
        {
            GiftCardId = giftCard.Id;
            StartingValue = giftCard.StartingValue;
            CurrentValue = giftCard.CurrentValue;
            RedeemCode = giftCard.RedeemCode;
        }

        #endregion

        #region Public Properties

        public Guid GiftCardId { get; set; }

        public decimal StartingValue { get; set; }

        public decimal CurrentValue { get; set; }

        public string RedeemCode { get; set; }

        public bool CanRedeem { get; set; }

        public string Message { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the lookup results but keeps GiftCardId and RedeemCode, so the same code can be
        /// shown again without stale values.
        /// </summary>
        public void ClearResults()
        {
            CanRedeem = false;
            Message = string.Empty;
            CurrentValue = 0M;
            StartingValue = 0M;
        }

        #endregion
    }
}
