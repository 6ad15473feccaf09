/*
 * Base for request payloads. Each subclass names its action, and every request carries fixed
 * api_key and store_id values.
 */
namespace TalroDor.Web.Data.Models.SalesVu
{
    public abstract class BaseRequest
    {
        public abstract string action { get; }

        public string api_key => "YOUR_SALESVU_API_KEY";

        public string store_id => "YOUR_SALESVU_STORE_ID";
    }
}
