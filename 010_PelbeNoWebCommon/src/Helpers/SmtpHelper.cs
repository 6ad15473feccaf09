/*
 * Sends application mail (reservation and license notices, exception reports and free-form
 * messages) by building a MailMessage from a fixed sender and handing it to whichever transport
 * the instance has. Every public send method ends in SendGeneralMessage, which parses recipient
 * strings with GetMailAddress, assembles the message and calls TransmitMessage. TransmitMessage
 * uses the Amazon SES API client when one exists and SMTP otherwise. Exceptions inside
 * SendGeneralMessage are caught there and logged to an errors file instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace PelbeNo.Web.Common.Helpers
{
    public sealed class SmtpHelper
    {
        /// <summary>
        /// The two instances share the static sender and block list but differ in transport. Only
        /// InstanceApi gets an SES client, which is created on the thread pool by the static
        /// constructor, so InstanceSmtp always sends over SMTP.
        /// </summary>
        public static readonly SmtpHelper InstanceSmtp;
        public static readonly SmtpHelper InstanceApi;
        private static readonly MailAddress FromAddress;

        public const string DevelopersAddress = "developers@company.example";
        public const string SupportAddress = "support@company.example";
        public const string SalesAddress = "sales@company.example";
        public const string ErrorAddress = "error@company.example";
        public const string ManagementAddress = "management@company.example";

        /// <summary>
        /// Null until OpenAmazonApi succeeds, and TransmitMessage falls back to SMTP while it is
        /// null. InstanceApi therefore also uses SMTP for mail sent before the queued work item
        /// finishes, or when creating the client throws.
        /// </summary>
        private AmazonSimpleEmailServiceClient _amazonClient;
        /// <summary>
        /// GetMailAddress compares the lowercased whole recipient string against these entries, so
        /// each entry must be stored in lower case to match.
        /// </summary>
        public static readonly List<string> EmailAddressesToNeverSendTo;

        static SmtpHelper()
        {
            FromAddress = new MailAddress("no-reply@company.example", "talroDor");
            EmailAddressesToNeverSendTo = new List<string>
            {
                "blocked.user@mail.example"
            };

            InstanceSmtp = new SmtpHelper();
            InstanceApi = new SmtpHelper();
            // Running on the thread pool lets the static constructor return without waiting for
            // the client to be created.
            ThreadPool.QueueUserWorkItem(x => InstanceApi.OpenAmazonApi());
        }

        public void SendReservationConfirmation(string toAddress, string html, string facilityName, int orderNumber)
        {
            var subject = DisplayResources.ReservationConfirmationEmailSubject.FormatWith(facilityName, orderNumber);
            SendGeneralMessage(toAddress, subject, html, true);
        }

        public void SendPlayerReservationNotification(string toAddress, string html, string facilityName)
        {
            var subject = DisplayResources.PlayerReservationNotificationTitle.FormatWith(facilityName);
            SendGeneralMessage(toAddress, subject, html, true);
        }

        public void SendLicenseConfirmation(string toAddress, string html)
        {
            var subject = DisplayResources.TalroDorLicenseConfirmation;
            SendGeneralMessage(toAddress, subject, html, true);
        }

        public void SendRemovedReservationNotification(string toAddress, string playerUserName,
            DateTime localFacilityReservationDateTime)
        {
            var subject = DisplayResources.RemovedReservationNotificationSubject;
            // The date is formatted with the invariant culture, so it does not depend on the
            // server culture; the exception subjects use the current culture instead.
            var body = string.Format(
                DisplayResources.RemovedReservationNotificationBody,
                playerUserName,
                localFacilityReservationDateTime.ToString(CultureInfo.InvariantCulture));

            SendGeneralMessage(toAddress, subject, body, false);
        }

        public void SendException(Exception ex, string toAddress, string subject = "UNKNOWN APPLICATION EXCEPTION")
        {
            // The local time is appended first and PrefixSubject is applied afterwards, giving
            // "RELEASE: UNKNOWN APPLICATION EXCEPTION (time)" for the default subject.
            subject = PrefixSubject(subject + " (" + DateTime.Now.ToString(CultureInfo.CurrentCulture) + ")");
            // Inner exceptions are listed deepest first (see GetInnerExceptionString). When there
            // is none, that slot is empty because string.Format renders null as an empty string.
            var body = string.Format(
                "Exception Type = {0}\n\nException = {1}\n\nInner Exceptions = {2}\n\n\n\nStack Trace = {3}",
                ex.GetType(),
                ex.Message,
                GetInnerExceptionString(ex),
                ex.StackTrace);
            
            SendGeneralMessage(toAddress, subject, body, false);
        }

        public void SendExceptionWithMoreInformation(string information, Exception ex, string toAddress, string subject = "UNKNOWN APPLICATION EXCEPTION")
        {
            // Same subject and body layout as SendException, with the caller's information placed
            // first.
            subject = PrefixSubject(subject + " (" + DateTime.Now.ToString(CultureInfo.CurrentCulture) + ")");
            var body = string.Format(
                "Information = {0}\n\nException Type = {1}\n\nException = {2}\n\nInner Exceptions = {3}\n\n\n\nStack Trace = {4} ",
                information,
                ex.GetType(),
                ex.Message,
                GetInnerExceptionString(ex),
                ex.StackTrace);
            
            SendGeneralMessage(toAddress, subject, body, false);
        }

        public void SendGeneralMessage(string toAddress, string subject, string body, bool isBodyHtml = false, params Attachment[] attachments)
        {
            // GetMailAddress returns null for a null BCC, so no BCC recipients are added.
            SendGeneralMessage(toAddress, null, subject, body, isBodyHtml, attachments);
        }

        public void SendGeneralMessage(string toAddress, string bccAddress, string subject, string body, bool isBodyHtml, params Attachment[] attachments)
        {
            try
            {
                // A null, blocked or unparsable recipient string yields null. The mail is then
                // dropped without being logged.
                var to = GetMailAddress(toAddress);
                if (to == null || to.Count == 0)
                {
                    return;
                }

                var bcc = GetMailAddress(bccAddress);
                // The first parsed address becomes the constructor's To recipient and the rest are
                // added after it. Disposing the message also disposes the attachments added to it.
                using (var mail = new MailMessage(FromAddress, to[0]))
                {
                    if (to.Count > 1)
                    {
                        mail.To.AddRange(to.Skip(1));
                    }

                    // A blocked or unparsable BCC string is ignored, and the mail still goes to
                    // the To recipients.
                    if (bcc != null)
                    {
                        mail.Bcc.AddRange(bcc);
                    }

                    mail.Subject = subject;
                    mail.Body = body;
                    mail.IsBodyHtml = isBodyHtml;
                    if (attachments != null && attachments.Length != 0)
                    {
                        attachments.ForEach(mail.Attachments.Add);
                    }

                    TransmitMessage(mail);
                }
            }
            catch (Exception)
            {
                // Exceptions from parsing, building or transmitting land here. The mail is
                // appended to Data/Errors.txt, one folder above the application's base directory,
                // and any failure to write that file is swallowed as well.
                try
                {
                    var errorsFilePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "Errors.txt"));
                    var sb = new StringBuilder();
                    sb.AppendLine("Date: " + DateTime.UtcNow.ToShortDateString() + " " + DateTime.UtcNow.ToLongTimeString() + " UTC");
                    sb.AppendLine("To: " + toAddress);
                    sb.AppendLine("Subject: " + subject);
                    sb.AppendLine("Body: " + body);
                    sb.AppendLine().AppendLine().AppendLine().AppendLine().AppendLine();
                    File.AppendAllText(errorsFilePath, sb.ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        private void OpenAmazonApi()
        {
            try
            {
                // The parameterless constructor uses the SDK's default credential and region
                // lookup. If it throws, the field stays null and sending falls back to SMTP.
                _amazonClient = new AmazonSimpleEmailServiceClient();
            }
            catch (Exception)
            {
                _amazonClient = null;
            }
        }

        /// <summary>
        /// Returns true for anything GetMailAddress accepts, comma-separated lists included.
        /// Blocked addresses count as invalid.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            return (GetMailAddress(email) != null);
        }

        /// <summary>
        /// Returns null for null input, for a string that equals a blocked entry after lowercasing,
        /// or when any part fails to parse. Otherwise it returns one MailAddress per
        /// comma-separated part, so two addresses joined by a comma give a two-item list.
        /// </summary>
        public static List<MailAddress> GetMailAddress(string email)
        {
            try
            {
                if (email == null)
                {
                    return null;
                }

                var lowerEmail = email.ToLower();
                var isEmailNeverToBeSentTo = EmailAddressesToNeverSendTo.Any(x => x == lowerEmail);
                if (isEmailNeverToBeSentTo)
                {
                    return null;
                }

                List<MailAddress> addresses;
                if (!email.Contains(","))
                {
                    addresses =  new List<MailAddress> {new MailAddress(email)};
                }
                else
                {
                    addresses = email
                        .Split(',')
                        .Select(x => new MailAddress(x))
                        .ToList();
                }

                return addresses;
            }
            catch
            {
                return null;
            }
        }

        private void TransmitMessage(MailMessage message)
        {
            if (_amazonClient != null)
            {
                TransmitMessageOverAmazonApi(message);
            }
            else
            {
                TransmitMessageOverAmazonSmtp(message);
            }
        }

        /// <summary>
        /// Connects on port 587 with EnableSsl, a 5000 ms timeout and explicit network credentials
        /// rather than the process identity. Send blocks until the server accepts the mail or the
        /// timeout expires, and any exception propagates to SendGeneralMessage's logging.
        /// </summary>
        private void TransmitMessageOverAmazonSmtp(MailMessage message)
        {
            using (var smtpClient = new SmtpClient("email-smtp.us-east-1.amazonaws.com", 587))
            {
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new NetworkCredential(
                    "YOUR_SMTP_USERNAME",
                    "YOUR_SMTP_PASSWORD");
                smtpClient.Timeout = 5000;
                smtpClient.EnableSsl = true;

                smtpClient.Send(message);
            }
        }

        /// <summary>
        /// Builds an SES SendEmail request from the From address, the To addresses, the subject and
        /// the body. The body goes into the Html part or the Text part according to IsBodyHtml,
        /// with UTF-8 as the charset.
        /// </summary>
        private void TransmitMessageOverAmazonApi(MailMessage message)
        {
            try
            {
                var body = new Body();
                var content = new Content { Charset = "UTF-8", Data = message.Body };
                if (message.IsBodyHtml)
                {
                    body.Html = content;
                }
                else
                {
                    body.Text = content;
                }

                var request = new SendEmailRequest
                {
                    Source = "talroDor <" + message.From.Address + ">",
                    Destination = new Destination
                    {
                        ToAddresses = message.To.Select(x => x.Address).ToList()
                    },
                    Message = new Message
                    {
                        Subject = new Content(message.Subject),
                        Body = body
                    }
                };

                // The returned task is not awaited. Exceptions thrown synchronously in this method
                // are swallowed below, so they never reach the Errors.txt logging in
                // SendGeneralMessage.
                _amazonClient.SendEmailAsync(request);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Walks the InnerException chain recursively and puts each deeper level in front of the
        /// text built so far. For A wrapping B wrapping C, the result is C's block followed by B's,
        /// where each block is "[message]", a newline, "-" and the stack trace. Returns current
        /// unchanged (null on the first call) when there is no inner exception.
        /// </summary>
        private static string GetInnerExceptionString(Exception exception, string current = null)
        {
            if (exception == null || exception.InnerException == null)
            {
                return current;
            }

            var result = "[" + exception.InnerException.Message +
                         "]\n-" + exception.InnerException.StackTrace +
                         "\n\n\n\n" + current;
            return GetInnerExceptionString(exception.InnerException, result);
        }

        /// <summary>
        /// Both exception senders pass their subjects through here, so their subjects start with
        /// "RELEASE: ".
        /// </summary>
        public static string PrefixSubject(string subject)
        {
            return "RELEASE: " + subject;
        }
    }
}
