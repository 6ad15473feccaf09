/*
 * Declares the contract for mailing lists, their email entries and mail templates, keyed mostly by
 * Guid ids with an optional company id for scoping.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.Services
{
    public interface IMailingListService
    {
        #region mail list
        void DeleteMailingEmail(Guid emailAddressId);
        /// <summary>
        /// The two-argument overload also names the mailing list, while the one-argument form takes
        /// only the email id.
        /// </summary>
        void DeleteMailingEmail(Guid emailAddressId, Guid mailingListId);
        void DeleteMailingList(Guid id);
        MailingEmail GetMailingEmail(Guid id);
        IEnumerable<MailingEmail> GetMailingEmails(Guid mailingListId, string searchQuery);
        MailingList GetMailingList(Guid id);
        IEnumerable<MailingList> GetMailingLists(Guid? companyId);
        void SaveMailingEmail(MailingList mailingList, MailingEmail mailingEmail);
        void SaveMailingList(MailingList mailingList, bool saveLocation);
        #endregion

        MailingEmail GetMailingEmail(string emailAddress, Guid? companyId);

        MailTemplate GetMailTemplate(Guid id);
        IEnumerable<MailTemplate> GetMailTemplates(int ownerId, Guid? companyId, bool isAdmin);

        void SaveMailTemplate(MailTemplate mailTemplate);
        void DeleteMailTemplate(Guid id, Company company);
    }
}
