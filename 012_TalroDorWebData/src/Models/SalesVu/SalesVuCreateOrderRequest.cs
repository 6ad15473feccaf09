/*
 * Order-creation payload. Every order is for the guest customer and contains exactly one
 * reservation product.
 */
namespace TalroDor.Web.Data.Models.SalesVu
{
    public class CreateOrderDetailsRequest
    {
        public CreateOrderDetailsRequest(int productId, int quantityAmount)
        {
            product_id = productId;
            quantity = quantityAmount;
        }

        public int product_id { get; private set; }

        public int quantity { get; private set; }
    }

    public class CreateOrderRequest : BaseRequest
    {
        public override string action => "create_order";

        public int online_customer_id => GuestCustomerId;

        /// <summary>
        /// A new details object is built on each read, always with product ReservationProductId and
        /// quantity 1.
        /// </summary>
        public CreateOrderDetailsRequest order_details => new CreateOrderDetailsRequest(ReservationProductId, 1);

        public const int GuestCustomerId = 1;

        public const int ReservationProductId = 21;
    }
}
