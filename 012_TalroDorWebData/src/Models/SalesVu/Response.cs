/*
 * Reply holding a status string and its data as raw text.
 */
namespace TalroDor.Web.Data.Models.SalesVu
{
    public class Response
    {
        public string status { get; set; }

        public string data { get; set; }
    }
}
