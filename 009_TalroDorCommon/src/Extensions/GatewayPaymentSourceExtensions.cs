/*
 * Reports whether a payment gateway source supports saved credit cards; only Heartland and
 * PayBright return true.
 */
using TalroDor.Common.Enums;

namespace TalroDor.Common.Extensions
{
    public static class GatewayPaymentSourceExtensions
    {
        public static bool SupportsSavedCreditCards(this GatewayPaymentSource gatewayPaymentSource)
        {            
            return (gatewayPaymentSource == GatewayPaymentSource.Heartland || gatewayPaymentSource == GatewayPaymentSource.PayBright);
        }
    }
}
