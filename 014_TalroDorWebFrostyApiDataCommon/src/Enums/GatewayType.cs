/*
 * Names the two gateway kinds an IFacilityPaymentGateway record carries.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum GatewayType
    {
        Ecommerce,
        Retail
    }
}
