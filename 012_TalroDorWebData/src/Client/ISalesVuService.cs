/*
 * Declares three operations, looking up online products for a category, creating an order and
 * starting a payment for an amount, each returning void.
 */
using TalroDor.Web.Common;


namespace TalroDor.Web.Data.Client
{
    public interface ISalesVuService
    {
        void GetOnlineProductsByCategory(int categoryId);

        void CreateOrder();

        void InitalizePayment(double amount);
    }
}
