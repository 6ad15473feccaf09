// Stand-in for AWSSDK.SimpleEmail's AmazonSimpleEmailServiceClient (the Amazon SES API client), which no
// registry serves here. It delivers a SendEmailRequest over SMTP to the host set in the program's
// <system.net><mailSettings><smtp> section; where none is set it throws, as the real client does without
// credentials, so callers fall back to their own transport.
using System;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using Amazon.SimpleEmail.Model;

namespace Amazon.SimpleEmail
{
    public class AmazonSimpleEmailServiceClient : IDisposable
    {
        private readonly SmtpClient _smtpClient;

        public AmazonSimpleEmailServiceClient()
        {
            _smtpClient = new SmtpClient();
            if (string.IsNullOrEmpty(_smtpClient.Host))
            {
                _smtpClient.Dispose();
                throw new InvalidOperationException("No mail host is configured for the email service client.");
            }
        }

        public Task<SendEmailResponse> SendEmailAsync(SendEmailRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run(() =>
            {
                using (var mail = new MailMessage())
                {
                    mail.From = new MailAddress(request.Source);
                    request.Destination.ToAddresses.ForEach(mail.To.Add);
                    mail.Subject = request.Message.Subject.Data;
                    var html = request.Message.Body.Html;
                    mail.IsBodyHtml = html != null;
                    mail.Body = (html ?? request.Message.Body.Text).Data;
                    lock (_smtpClient)
                    {
                        _smtpClient.Send(mail);
                    }
                }

                return new SendEmailResponse { MessageId = Guid.NewGuid().ToString() };
            }, cancellationToken);
        }

        public void Dispose()
        {
            _smtpClient.Dispose();
        }
    }
}
