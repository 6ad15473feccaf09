/*
 * Product request that carries a category id, set once through the constructor.
 */
namespace TalroDor.Web.Data.Models.SalesVu
{
    public class OnlineProductRequest : BaseRequest
    {
        public OnlineProductRequest(int categoryId)
        {
            categoryid = categoryId;
        }

        public override string action => "product";

        public int categoryid { get; private set; }
    }
}
