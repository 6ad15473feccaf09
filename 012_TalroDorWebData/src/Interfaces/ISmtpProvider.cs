namespace TalroDor.Web.Data.Interfaces
{
    /// <summary>
    /// Interface for all SMTP providers.
    /// </summary>
    public interface ISmtpProvider
    {
        /// <summary>
        /// Send general HTML message, usually not related to a session.
        /// </summary>
        /// <param name="toAddress">Recipient address</param>
        /// <param name="subject">Subject of email</param>
        /// <param name="body">Contents of the email message.</param>
        void SendGeneralHtmlMessage(string toAddress, string subject, string body);

        /// <summary>
        /// Send general HTML message, usually not related to a session.
        /// </summary>
        /// <param name="toAddress">Recipient address</param>
        /// <param name="bccAddress">BCC Address</param>
        /// <param name="subject">Subject of email</param>
        /// <param name="body">Contents of the email message.</param>
        void SendGeneralHtmlMessage(string toAddress, string bccAddress, string subject, string body);

        /// <summary>
        /// Send general message, usually not related to a session.
        /// </summary>
        /// <param name="toAddress">Recipient address</param>
        /// <param name="subject">Subject of email</param>
        /// <param name="body">Contents of the email message.</param>
        void SendGeneralMessage(string toAddress, string subject, string body);
         
        /// <summary>
        /// Send general message, usually not related to a session.
        /// </summary>
        /// <param name="toAddress">Recipient address</param>
        /// <param name="bccAddress">BCC Address</param>
        /// <param name="subject">Subject of email</param>
        /// <param name="body">Contents of the email message.</param>
        void SendGeneralMessage(string toAddress, string bccAddress, string subject, string body);
    }
}
