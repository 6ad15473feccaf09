/*
 * Product record holding id, name, description, unit id, selling price, image and modifier count.
 */
namespace TalroDor.Web.Data.Models.SalesVu
{
    public class Product
    {
        public int product_id { get; set; }

        public string product_name { get; set; }

        public string description { get; set; }

        public int unit_id { get; set; }

        public double selling_price { get; set; }

        public string image { get; set; }

        public int total_modifiers { get; set; }
    }
}
