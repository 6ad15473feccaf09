/*
 * MVC exception filter that, for an unhandled action exception, emails the exception through
 * SmtpHelper.InstanceSmtp to a fixed recipient. The request and referrer URLs go in the extra
 * text, and the subject is the one given to the constructor.
 */
using PelbeNo.Web.Common.Helpers;
using System.Web.Mvc;

namespace TalroDor.Web.Common.Attributes
{
    public class EmailExceptionFilterAttribute : HandleErrorAttribute
    {
        private readonly string _emailSubject;

        public EmailExceptionFilterAttribute(string emailSubject)
        {
            _emailSubject = emailSubject;
        }

        public override void OnException(ExceptionContext filterContext)
        {
            var exception = filterContext.Exception;

            SmtpHelper.InstanceSmtp.SendExceptionWithMoreInformation($"Request url: {filterContext?.RequestContext?.HttpContext?.Request?.Url}, Referrer url: {filterContext?.RequestContext?.HttpContext?.Request?.UrlReferrer}", exception, "error@errors.example", _emailSubject);
        }
    }
}
