/*
 * Reports a gift card's redeem code and the amount applied to an order, and exposes only a short
 * tail of the code through Last4.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class GiftCardAppliedTransportModel
    {
        public GiftCardAppliedTransportModel()
        {
        }

        public GiftCardAppliedTransportModel(GiftCard giftCard, decimal amountApplied)
        {
            RedeemCode = giftCard.RedeemCode;
            AmountApplied = amountApplied;
        }

        public string RedeemCode { get; set; }

        public string Last4
        {
            get
            {
                if (RedeemCode == null)
                {
                    return null;
                }

                // Codes of five or fewer characters come back whole. Longer codes give a slice
                // that stops one character before the end: five characters long for 15-character
                // codes and four for any other length. For example, "ABCDEFGHIJ" gives "FGHI".
                return RedeemCode.Length <= 5 ? RedeemCode : RedeemCode.Length == 15 ? RedeemCode.Substring(RedeemCode.Length - 5 - 1, 5) : RedeemCode.Substring(RedeemCode.Length - 4 - 1, 4);
            }
        }

        public decimal AmountApplied { get; set; }
    }
}
