/*
 * Input for taking value off a gift card, checked by Validate before use.
 */
using System;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class ProcessGiftCardDebitRequest
    {
        public int CurrentUserId { get; set; }
        public decimal DebitAmount { get; set; }
        public Guid FacilityId { get; set; }
        public string GiftCardCode { get; set; }
        public string Reason { get; set; }

        /// <summary>
        /// Throws on the first failed check, in this order. For example, an empty code together
        /// with a zero amount reports only the code. The amount must be above zero and the user id
        /// at least 1.
        /// </summary>
        public void Validate()
        {
            if (string.IsNullOrEmpty(GiftCardCode)) throw new ArgumentException(@"GiftCardCode");
            if (DebitAmount <= 0) throw new ArgumentException(DisplayResources.DebitAmountMustBePositive);
            if (FacilityId == Guid.Empty) throw new ArgumentException(@"FacilityId");
            if (CurrentUserId < 1) throw new ArgumentException(@"CurrentUserId");
        }
    }
}
