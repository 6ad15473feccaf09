/*
 * Holds one applied coupon for display, with a caller-supplied delete command and a tax figure
 * that reads as zero for tax-exempt coupons.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class AppliedCouponViewModel : BaseViewModel<AppliedCouponViewModel>
    {
        decimal _tax;

        public AppliedCouponViewModel(ICommand deleteAppliedCouponCommand)
        {
            DeleteAppliedCouponCommand = deleteAppliedCouponCommand;
        }

        /// <summary>
        /// Shows the value with two decimals as a negative in parentheses; for example, 5 gives
        /// "(-5.00)". The decimal separator follows the current culture.
        /// </summary>
        public string RedemptionValueDisplay => string.Format("(-{0:F2})", RedemptionValue);

        public string Code
        {
            get => GetValue<string>(c => c.Code);
            set => SetValue<string>(c => c.Code, value);
        }


        public ICommand DeleteAppliedCouponCommand
        {
            get => GetValue<ICommand>(c => c.DeleteAppliedCouponCommand);
            set => SetValue<ICommand>(c => c.DeleteAppliedCouponCommand, value);
        }

        public decimal RedemptionValue
        {
            get => GetValue<decimal>(c => c.RedemptionValue);
            // Also notifies RedemptionValueDisplay, which is computed from this value.
            set => SetValue<decimal>(c => c.RedemptionValue, value, c => c.RedemptionValueDisplay);
        }

        public DiscountCodeType Type { get; set; }
        public Guid GiftTicketId { get; set; }
        public decimal GiftTicketValue { get; set; }

        public bool IsTaxExempt { get; set; }

        public decimal Tax
        {
            // The stored tax is kept while exempt, so clearing IsTaxExempt brings it back. Neither
            // IsTaxExempt nor Tax raises change notifications.
            get => IsTaxExempt ? 0 : _tax;
            set => _tax = value;
        }
    }
}
