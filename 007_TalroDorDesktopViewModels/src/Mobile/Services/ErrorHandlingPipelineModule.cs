using Microsoft.AspNet.SignalR.Hubs;
using PelbeNo.Web.Common.Helpers;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    /// <summary>
    /// This module can be hooked into the hub in order to get any unexpected exceptions.
    /// </summary>
    public class ErrorHandlingPipelineModule : HubPipelineModule
    {
        #region Protected Methods

        /// <summary>
        /// Called when an exception is thrown in an Incoming call. Includes inproper hub names, and method names.
        /// </summary>
        /// <param name="exceptionContext">Contains the context of the exception to handle.</param>
        /// <param name="invokerContext">Contains the invoker context.</param>
        protected override void OnIncomingError(ExceptionContext exceptionContext, IHubIncomingInvokerContext invokerContext)
        {
            // The inner exception is not used; only the outer error is emailed.
            if (exceptionContext.Error.InnerException != null)
            {
            }

            // Send SMTP
            SmtpHelper.InstanceSmtp.SendException(exceptionContext.Error, "error@mail.example", "ICE SignalR Hub Exception");

            // Rethrowing keeps SignalR's own error handling and the reply to the client. Using
            // throw on the object resets its stack trace to this method, so the emailed trace is
            // the only full one.
            throw exceptionContext.Error;
        }

        #endregion Protected Methods
    }
}
