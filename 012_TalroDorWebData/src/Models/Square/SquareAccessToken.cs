/*
 * Token reply with access token, type, expiry text, merchant id, and message/type fields.
 */
namespace TalroDor.Web.Data.Models.Square
{
    public class SquareAccessToken
    {
        public string access_token { get; set; }

        public string token_type { get; set; }

        public string expires_at { get; set; }

        public string merchant_id { get; set; }

        public string message { get; set; }

        public string type { get; set; }
    }
}
