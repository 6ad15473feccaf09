/*
 * Adapts the shared SmtpHelper instance to ISmtpProvider. Each method forwards its arguments
 * unchanged and adds a trailing flag. The flag is true for the Html methods and false for the
 * plain ones, and that flag is the only difference between them. This class does no validation or
 * error handling of its own.
 */
using System.Net.Mail;
using TalroDor.Web.Data.Interfaces;
using PelbeNo.Web.Common.Helpers;

namespace TalroDor.Web.Data
{
    public class SmtpProvider : ISmtpProvider
    {

        public void SendGeneralHtmlMessage(string toAddress, string subject, string body)
        {
            SmtpHelper.InstanceApi.SendGeneralMessage(toAddress, subject, body, true);
        }

        public void SendGeneralHtmlMessage(string toAddress, string bccAddress, string subject, string body)
        {
            SmtpHelper.InstanceApi.SendGeneralMessage(toAddress, bccAddress, subject, body, true);
        }

        public void SendGeneralMessage(string toAddress, string subject, string body)
        {
            SmtpHelper.InstanceApi.SendGeneralMessage(toAddress, subject, body, false);
        }

        public void SendGeneralMessage(string toAddress, string bccAddress, string subject, string body)
        {
            SmtpHelper.InstanceApi.SendGeneralMessage(toAddress, bccAddress, subject, body, false);
        }

    }
}
