/*
 * Pairs a chosen automatic discount with whether it came from membership.
 */
namespace TalroDor.Desktop.ViewModels
{
    using Data;

    public struct AutoDiscountViewModel
    {
        public bool IsMembershipDiscount { get; set; }
        public Discount AutoDiscount { get; set; }
    }
}
