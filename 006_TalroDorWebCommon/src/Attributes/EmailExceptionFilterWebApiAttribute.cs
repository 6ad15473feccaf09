/*
 * Web API counterpart of the MVC email filter. On an action exception it mails the exception and
 * the request URI through SmtpHelper.InstanceApi, using the constructor's subject.
 */
using System.Web.Http.Filters;
using PelbeNo.Web.Common.Helpers;

namespace TalroDor.Web.Common.Attributes
{
    public class EmailExceptionFilterWebApiAttribute : ExceptionFilterAttribute
    {
        private readonly string _emailSubject;

        public EmailExceptionFilterWebApiAttribute(string emailSubject)
        {
            _emailSubject = emailSubject;
        }

        public override void OnException(HttpActionExecutedContext context)
        {
            string exceptionStackTrace = context.Exception.StackTrace;

            // Failures raised inside SimpleMembershipProvider.ValidateUser are not mailed.
            // StackTrace is null for an exception that was never thrown, hence the null test.
            if (exceptionStackTrace != null && exceptionStackTrace.Contains("WebMatrix.WebData.SimpleMembershipProvider.ValidateUser"))
                return;

            SmtpHelper.InstanceApi.SendExceptionWithMoreInformation($"Request url: {context?.Request?.RequestUri}", context.Exception, "error@errors.example", _emailSubject);
        }
    }
}
