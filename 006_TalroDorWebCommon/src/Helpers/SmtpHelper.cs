/*
 * Sends outgoing email through one shared instance: reservation and license confirmations, notices
 * of removed reservations, exception reports and general messages. Each public method first checks
 * the recipient address and returns silently if it is rejected. It then builds a message from the
 * fixed sender, sets the subject and body, and hands the message to SendMessage. Any error during
 * sending is caught and dropped, so callers never learn whether the mail went out.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Mail;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Helpers {
    public sealed class SmtpHelper {
        public static readonly SmtpHelper Instance;

        private static readonly MailAddress FromAddress;

        /// <summary>
        /// FromAddress is assigned before Instance is created, so the sender is ready before any
        /// caller can reach the instance.
        /// </summary>
        static SmtpHelper() {
            FromAddress = new MailAddress("noreply@mailer.example", "talroDor");
            Instance = new SmtpHelper();
        }

        public void SendReservationConfirmation(string toAddress, string html, int orderNumber) {
            // check address is valid
            if(!IsValidEmail(toAddress))
                return;

            using(MailMessage message = GetMailMessage(toAddress)) {
                // FormatWith puts the order number into the localized subject template.
                message.Subject = DisplayResources.ReservationConfirmationEmailSubject.FormatWith(orderNumber);
                message.IsBodyHtml = true;
                message.Body = html;

                SendMessage(message);
            }
        }

        public void SendLicenseConfirmation(string toAddress, string html) {
            // check address is valid
            if(!IsValidEmail(toAddress))
                return;

            using(MailMessage message = GetMailMessage(toAddress)) {
                message.Subject = DisplayResources.TalroDorLicenseConfirmation;
                message.IsBodyHtml = true;
                message.Body = html;

                SendMessage(message);
            }
        }

        public void SendRemovedReservationNotification(string toAddress, string playerUserName, DateTime localFacilityReservationDateTime) {
            // check address is valid
            if(!IsValidEmail(toAddress))
                return;

            using(var message = GetMailMessage(toAddress)) {
                message.Subject = DisplayResources.RemovedReservationNotificationSubject;
                // IsBodyHtml stays false here, so this body is plain text. The parameterless
                // ToString formats the date with the current culture.
                message.Body = string.Format(DisplayResources.RemovedReservationNotificationBody, playerUserName, localFacilityReservationDateTime.ToString());

                SendMessage(message);
            }
        }

        public void SendException(Exception ex, string toAddress, string subject = "UNKNOWN APPLICATION EXCEPTION") {
            // check address is valid
            if(!IsValidEmail(toAddress))
                return;
            
            using(var message = GetMailMessage(toAddress)) {
                // The local send time is added to the subject, for example "UNKNOWN APPLICATION
                // EXCEPTION (<current date and time>)".
                message.Subject = "{0} ({1})".FormatWith(subject, DateTime.Now.ToString(CultureInfo.CurrentCulture));
                // If there is no inner exception, GetInnerExceptionString returns null, and
                // string.Format shows that as an empty string.
                message.Body = string.Format("Exception = {0}\n\nInner Exceptions = {1}\n\nStack= {2}", ex.Message, GetInnerExceptionString(ex), ex.StackTrace);
                
                SendMessage(message);
            }
        }

        public void SendExceptionWithMoreInformation(string information, Exception ex, string toAddress, string subject = "UNKNOWN APPLICATION EXCEPTION") {
            // check address is valid
            if(!IsValidEmail(toAddress))
                return;
            
            using(var message = GetMailMessage(toAddress)) {
                message.Subject = "{0} ({1})".FormatWith(subject, DateTime.Now.ToString(CultureInfo.CurrentCulture));
                message.Body = string.Format("Information = {0}\n\nException = {1}\n\nInner Exceptions = {2}\n\nStack= {3}", information, ex.Message, GetInnerExceptionString(ex), ex.StackTrace);
                
                SendMessage(message);
            }
        }

        public void SendGeneralMessage(string toAddress, string subject, string body, bool isBodyHtml) {
            // check address is valid
            if(!IsValidEmail(toAddress))
                return;

            using(var message = GetMailMessage(toAddress)) {
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = isBodyHtml;

                SendMessage(message);
            }
        }

        /// <summary>
        /// The MailAddress constructor throws on a malformed address. Every caller runs
        /// IsValidEmail first, so that case is ruled out before this point.
        /// </summary>
        private MailMessage GetMailMessage(string toAddress) {
            return new MailMessage(FromAddress, new MailAddress(toAddress));
        }

        /// <summary>
        /// An address counts as valid when MailAddress can parse it. Null, empty and malformed
        /// input throw, and the catch turns that into false.
        /// </summary>
        private bool IsValidEmail(string email) {
            try {
                new MailAddress(email);
                return true;
            }
            catch {
                return false;
            }
        }

        private void SendMessage(MailMessage message) {
            try {
                // Each message gets its own client, which is disposed after sending, so no
                // connection is kept between calls.
                using(SmtpClient client = new SmtpClient()) {
                    client.Host = "smtp.sendgrid.net";
                    client.Port = 587;
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    client.UseDefaultCredentials = false;
                    client.Credentials = new NetworkCredential("SMTP_USERNAME", "SMTP_PASSWORD");
                    // The timeout is in milliseconds, so sending may block for up to 20 seconds.
                    client.Timeout = 20000;
                    client.EnableSsl = true;

                    // Exceptions from Send, such as timeouts or authentication failures, end up in
                    // the empty catch below.
                    client.Send(message);
                }
            }
            catch(Exception) {
                // do nothing
            }
        }

        /// <summary>
        /// Walks the InnerException chain and adds "\n-" plus each message. With an exception whose
        /// inner is A, and A's inner is B, the result is "\n-A" and then "\n-A\n-B". The recursion
        /// stops at B because B has no inner exception.
        /// </summary>
        private string GetInnerExceptionString(Exception exception, string current = null) {
            if(exception == null || exception.InnerException == null)
                return current;

            // recurse
            return GetInnerExceptionString(exception.InnerException, string.Format("{0}\n-{1}", current, exception.InnerException.Message));
        }
    }
}
