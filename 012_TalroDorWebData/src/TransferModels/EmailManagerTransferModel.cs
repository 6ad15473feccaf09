/*
 * Bundles a company's mail templates and mail messages into one read-only object filled by the
 * constructor, along with a caption for the message list. The collections are kept as the passed
 * references, and nothing here checks them for null.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class EmailManagerTransferModel
    {
        public EmailManagerTransferModel(IEnumerable<MailTemplate> mailTemplates, IEnumerable<MailMessage> mailMessages, string mailMessagesCaption, Guid companyId)
        {
            CompanyId = companyId;
            MailMessagesCaption = mailMessagesCaption;
            MailMessages = mailMessages;
            MailTemplates = mailTemplates;
        }

        public Guid CompanyId { get; private set; }
        public IEnumerable<MailMessage> MailMessages { get; private set; }
        public string MailMessagesCaption { get; private set; }
        public IEnumerable<MailTemplate> MailTemplates { get; private set; }
    }
}
