/*
 * Exercises BasePaymentViewModel and AppliedCouponViewModel without any services. Every
 * constructor argument except the transaction type is null, so these rules are computed from the
 * view models' own values. The checks cover the card terminal's amount in cents, which kind of
 * processed payment a split counts as, the ordering of splits, and how a tax exemption hides a
 * coupon's tax.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using Xunit;

namespace TalroDor.Desktop.ViewModels.Tests
{
    /// <summary>
    /// Point-of-sale rules of a split payment and an applied coupon: the amount the card terminal
    /// is asked for, which kind of payment a processed split counts as, the order of the splits,
    /// and the tax of a tax-exempt coupon.
    /// </summary>
    public class PaymentTests
    {
        private static BasePaymentViewModel Payment(TransactionType type) => new BasePaymentViewModel(null, null, type);

        [Fact]
        public void TheTerminalIsAskedForTheTotalInCentsRoundedHalfAwayFromZero()
        {
            var payment = Payment(TransactionType.CreditCustomPayment);
            payment.Total = 12.345m;

            // 12.345 is 1234.5 cents. Rounding half away from zero gives 1235, where rounding half
            // to even would give 1234.
            Assert.Equal(1235, payment.PaxReaderTotal);
        }

        [Fact]
        public void ASplitCountsAsCashCreditOrGiftCardOnlyOnceProcessed()
        {
            var onHoldCash = Payment(TransactionType.OnHoldCashCustomPayment);
            var tip = Payment(TransactionType.TipCreditCustomPayment);
            var giftCard = Payment(TransactionType.GiftCardCustomPayment);
            Assert.False(onHoldCash.HasProcessedCash || tip.HasProcessedCredit || giftCard.HasProcessedGiftCard);

            // The chained assignment sets HasProcessed on all three at once. Before it, none of
            // them counts as any kind of payment.
            onHoldCash.HasProcessed = tip.HasProcessed = giftCard.HasProcessed = true;

            // Once processed, an on-hold cash split counts only as cash, and a tip counts only as
            // credit.
            Assert.True(onHoldCash.HasProcessedCash);
            Assert.False(onHoldCash.HasProcessedCredit || onHoldCash.HasProcessedGiftCard);
            Assert.True(tip.HasProcessedCredit);
            Assert.False(tip.HasProcessedCash || tip.HasProcessedGiftCard);
            Assert.True(giftCard.HasProcessedGiftCard);
            Assert.False(giftCard.HasProcessedCash || giftCard.HasProcessedCredit);
        }

        [Fact]
        public void SplitsSortByTheirPaymentNumber()
        {
            var splits = new List<BasePaymentViewModel>();
            foreach (var number in new[] { 3, 1, 2 })
            {
                var split = Payment(TransactionType.CashCustomPayment);
                split.PaymentNumber = number;
                splits.Add(split);
            }

            // With no comparer, List.Sort uses the type's default comparison, so this checks
            // BasePaymentViewModel's own ordering by PaymentNumber.
            splits.Sort();

            Assert.Equal(new[] { 1, 2, 3 }, splits.Select(x => x.PaymentNumber));
        }

        [Fact]
        public void ATaxExemptCouponHasNoTaxAndGetsItsTaxBackWhenTheExemptionIsCleared()
        {
            // The object initializer sets Tax before IsTaxExempt, so 1.25 is stored first and then
            // hidden by the exemption.
            var coupon = new AppliedCouponViewModel(null) { Tax = 1.25m, IsTaxExempt = true };
            Assert.Equal(0m, coupon.Tax);

            coupon.IsTaxExempt = false;

            Assert.Equal(1.25m, coupon.Tax);
        }
    }
}
