/*
 * Sends error reports and user bug reports by email through SmtpHelper.InstanceSmtp. Each message
 * has a short subject and a plain-text body listing the sender's IPv4 address, the location, the
 * local time, the caller's culture and the report details. Both senders switch the thread to en-US
 * while formatting, restore the caller's culture in finally, and write any exception to debug
 * output instead of letting it escape. Both also give up when GetIpAddress finds no IPv4 address.
 * SendBugReport reports the outcome through its return value; SendError does not.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PelbeNo.Web.Common.Helpers;

namespace TalroDor.Common.Services
{
    public class EmailService : IEmailService
    {
        /// <summary>
        /// In these custom formats "/" and ":" are the culture's date and time separators, so they
        /// print as slash and colon only because the thread culture is en-US while these formats
        /// are used.
        /// </summary>
        private const string TimeFormatSubject = "MM/dd HH:mm";
        private const string TimeFormatBody = "MM/dd/yy HH:mm:ss";

        public void SendError(string applicationName, string location, Exception exception)
        {
            // Captured before the switch, so the body can report the caller's culture and finally
            // can restore it.
            CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
            CultureInfo originalUiCulture = Thread.CurrentThread.CurrentUICulture;
            var culture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            try
            {
                string ipAddress = GetIpAddress();
                DateTime now = DateTime.Now;

                if (string.IsNullOrEmpty(ipAddress))
                    return;

                // Builds "application - location (MM/dd HH:mm) - EXCEPTION: message" with the
                // message cut to 45 characters, and flattens a multi-line message onto one line.
                var subject = (applicationName + " - " + location + " (" + now.ToString(TimeFormatSubject) +
                               ") - EXCEPTION: " + GetMessageWithEllipsis(exception.Message, 45)).
                    Replace('\r', ' ').Replace('\n', ' '); // Email server will throw error: 554 Transaction failed Reason: #5.6.0 Message/Body must have 7bit encoding
                var body = new StringBuilder();
                body.Append("FROM: ").Append(ipAddress).Append("\r\n\r\n");
                body.Append("Location: ").Append(location).Append("\r\n\r\n");
                body.Append("Time: ").Append(now.ToString(TimeFormatBody)).Append("\r\n\r\n");
                body.Append("Culture: ").Append(originalCulture).Append("\r\n\r\n");
                body.Append("Message: ").Append(exception.Message).Append("\r\n\r\n");
                body.Append("Exception Type: ").Append(exception.GetType()).Append("\r\n\r\n");
                // Appends the inner exception's ToString, which includes its type, message and
                // stack; a null inner exception appends nothing.
                body.Append("Inner Exception: ").Append(exception.InnerException).Append("\r\n\r\n");
                body.Append("Stack Trace: ").Append(exception.StackTrace).Append("\r\n\r\n");

                SmtpHelper.InstanceSmtp.SendGeneralMessage("errors@vendor.example", subject, body.ToString(), false);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("EmailService.SendError(): " + ex.Message);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = originalCulture;
                Thread.CurrentThread.CurrentUICulture = originalUiCulture;
            }
        }

        /// <summary>
        /// Switches only CurrentCulture here, not CurrentUICulture. Returns true once
        /// SendGeneralMessage returns without throwing, and false when no IPv4 address is found or
        /// anything throws.
        /// </summary>
        public bool SendBugReport(string location, string contactEmail, string contactPhone, string description)
        {
            CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
            var culture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = culture;

            try
            {
                string ipAddress = GetIpAddress();
                DateTime now = DateTime.Now;

                if (string.IsNullOrEmpty(ipAddress))
                    return false;

                var subject = "BUG REPORT FROM " + location + " (" + now.ToString(TimeFormatSubject) + ")";
                var body = new StringBuilder();
                body.Append("FROM : ").Append(ipAddress).Append("\r\n\r\n");
                body.Append("Location: ").Append(location).Append("\r\n\r\n");
                body.Append("Time: ").Append(now.ToString(TimeFormatBody)).Append("\r\n\r\n");
                body.Append("Culture: ").Append(originalCulture).Append("\r\n\r\n");
                body.Append("Email: ").Append(contactEmail).Append("\r\n\r\n");
                body.Append("Phone : ").Append(contactPhone).Append("\r\n\r\n");
                body.Append("Bug Description : ").Append(description).Append("\r\n\r\n");

                SmtpHelper.InstanceSmtp.SendGeneralMessage("support@vendor.example", subject, body.ToString(), false);
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("EmailService.SendError(): " + ex.Message);
                return false;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = originalCulture;
            }
        }

        /// <summary>
        /// Resolves the local host name through DNS and takes the first IPv4 address; a host with
        /// only IPv6 addresses yields an empty string. DNS exceptions propagate to the callers'
        /// catch blocks.
        /// </summary>
        private static string GetIpAddress()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            IPAddress firstOrDefault = host.AddressList.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);

            if(firstOrDefault != null)
                return firstOrDefault.ToString();

            return String.Empty;
        }

        /// <summary>
        /// Keeps maxCharacters - 3 characters, trims trailing whitespace and adds "...". With a
        /// limit of 45, a 60-character message keeps its first 42 characters, fewer if they end in
        /// spaces, plus the ellipsis. Null and short messages pass through unchanged.
        /// </summary>
        private static string GetMessageWithEllipsis(string message, int maxCharacters)
        {
            if (message == null || message.Length <= maxCharacters)
                return message;

            return message.Substring(0, maxCharacters - 3).TrimEnd() + "...";
        }
    }
}
