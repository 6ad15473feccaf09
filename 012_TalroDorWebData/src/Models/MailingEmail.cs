/*
 * One email address on mailing lists, optionally tied to a company and marked Unsubscribed when
 * applicable. It has a many-to-many link to MailingList. The constructor starts MailingLists as an
 * empty HashSet, so memberships can be added before saving and the same list reference is held
 * only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class MailingEmail
    {
        public MailingEmail()
        {
            Id = Guid.NewGuid();
            MailingLists = new HashSet<MailingList>();
        }

        [ForeignKey("Company")]
        public Guid? CompanyId { get; set; }
        public virtual Company Company { get; set; }

        public string EmailAddress { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }
        public ICollection<MailingList> MailingLists { get; set; }

        public bool Unsubscribed { get; set; }
    }
}
