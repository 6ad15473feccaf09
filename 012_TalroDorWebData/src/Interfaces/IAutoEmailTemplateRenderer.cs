/*
 * Declares a renderer fed ranking, coupon, facility and mail log data through Update, returning
 * rendered template text from Render.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.Interfaces
{
    public interface IAutoEmailTemplateRenderer
    {
        void Update(GlobalPlayerRanking globalPlayerRanking, Coupon coupon, Facility facility, MailMessageLog mailMessageLog);

        string Render(string template);
    }
}
