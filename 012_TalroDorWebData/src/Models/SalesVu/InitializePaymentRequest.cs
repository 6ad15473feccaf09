/*
 * Payment-start request. Only the charge amount varies per call; the description, return URL and
 * platform are fixed by the constructor.
 */
namespace TalroDor.Web.Data.Models.SalesVu
{
    public class InitializePaymentRequest : BaseRequest
    {
        public InitializePaymentRequest(double chargeAmount)
        {
            amount = chargeAmount;
            desc = "Test reservation charge";
            return_url = "http://localhost:44444/";
            platform = "website";
        }

        public override string action => "init_payment";

        public double amount { get; set; }

        public string desc { get; set; }

        public string return_url { get; set; }

        public string platform { get; set; }
    }
}
