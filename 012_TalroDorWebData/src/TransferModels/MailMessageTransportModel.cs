/*
 * Collects the ids fixed at construction for a company, template and mail message, with the
 * message, template, mailing lists and player queries assigned afterwards through their setters.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class MailMessageTransportModel
    {
        /// <summary>
        /// Only companyId is required, and it may itself be null; the template and message ids
        /// default to null.
        /// </summary>
        public MailMessageTransportModel(Guid? companyId, Guid? templateId = null, Guid? mailMessageId = null)
        {
            TemplateId = templateId;
            MailMessageId = mailMessageId;
            CompanyId = companyId;
        }

        public Guid? CompanyId { get; private set; }

        public IEnumerable<MailingList> MailingLists { get; set; }

        public MailMessage MailMessage { get; set; }

        public Guid? MailMessageId { get; private set; }

        public MailTemplate MailTemplate { get; set; }

        public IEnumerable<PlayerQuery> PlayerQueries { get; set; }

        public Guid? TemplateId { get; private set; }
    }
}
