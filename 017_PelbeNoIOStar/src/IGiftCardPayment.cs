/*
 * Gift-card payment contract that adds only a redeem code to the base payment.
 */
namespace PelbeNo.IO.Star
{
    public interface IGiftCardPayment : IBasePayment
    {
        string RedeemCode { get; set; }
    }
}
