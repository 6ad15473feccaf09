/*
 * Declares the mail contract: saving, sending, cancelling and deleting queued mail messages,
 * writing send logs, reading mail and SMS templates and company send limits, and handling
 * unsubscribes from mailing lists and newsletters.
 */
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.Services
{
    public interface IMailService
    {
        #region * email queue *
        void CancelSendingMailMessage(Guid id);
        void DeleteMailMessage(Guid id);
        /// <summary>
        /// count defaults to int.MaxValue, so a call without it sets no practical limit.
        /// </summary>
        EmailManagerTransferModel GetEmailManagerTransferModel(Guid? companyId, bool isAdmin, int count = int.MaxValue);
        IEnumerable<GlobalPlayerRankingWithLastPlayedFacility> GetGlobalPlayerRankingForMailMessage(MailMessage mailMessage);
        MailingEmail GetMailingEmailFromLookupId(Guid id);
        MailMessage GetMailMessage(Guid id);
        MailMessageAllotmentTransportModel GetMailMessageAllotmentTransportModel(Guid companyId);
        MailMessageLimit GetMailMessageLimit(Guid companyId);
        MailMessageLog GetMailMessageLog(Guid id);
        /// <summary>
        /// Takes no arguments; what counts as due is decided by the implementation.
        /// </summary>
        IEnumerable<MailMessage> GetMailMessagesToSendNow();
        /// <summary>
        /// Returns the count as a string.
        /// </summary>
        string GetPlayerQueryCount(Guid id);
        MailTemplate GetTemplate(Guid id);
        /// <summary>
        /// Logs can be written one at a time or as a batch.
        /// </summary>
        void InsertMailMessageLog(MailMessageLog mailMessageLog);
        void InsertMailMessageLogs(IEnumerable<MailMessageLog> mailMessageLogs);
        void LoadMailMessageTransportModel(MailMessageTransportModel mailMessageTransportModel);
        IEnumerable<MailTemplate> MailTemplates(Guid? companyId, bool isAdmin);
        IEnumerable<SmsTemplate> SmsTemplates(Guid? companyId, bool isAdmin);
        GlobalPlayerRanking OneRandomPlayer(Guid companyId);
        /// <summary>
        /// Three save variants: full, details only, and saving a sent message.
        /// </summary>
        void SaveMessage(MailMessage mailMessage);
        void SaveMessageDetailsOnly(MailMessage mailMessage);
        void SaveSentMessage(MailMessage mailMessage);
        void SendMailMessage(MailMessage mailMessage);
        /// <summary>
        /// Unsubscribe takes a Guid; UnsubscribeFromNewsletter takes an int user id.
        /// </summary>
        bool Unsubscribe(Guid id);
        void UpdateMailMessageLogAsSent(Guid id);

        #endregion
        IList<MailingEmail> GetEmailSubscriptions(string emailAddress);
        bool UnsubscribeFromMailingList(Guid mailingEmailId);
        IList<Player> GetNewsletterSubscriptions(string emailAddress);
        bool UnsubscribeFromNewsletter(int userId);
    }
}
