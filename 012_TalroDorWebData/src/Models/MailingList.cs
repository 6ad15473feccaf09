/*
 * A named list of MailingEmail addresses and MailMessage entries, optionally tied to a company and
 * a facility. Both collections start as empty HashSets. IComparable orders lists by Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class MailingList : IComparable
    {
        public MailingList()
        {
            Id = Guid.NewGuid();
            MailingEmails = new HashSet<MailingEmail>();
            MailMessages = new HashSet<MailMessage>();
        }

        public virtual Company Company { get; set; }

        [ForeignKey("Company")]
        public Guid? CompanyId { get; set; }

        /// <summary>
        /// No ForeignKey attribute or navigation property is declared for this value.
        /// </summary>
        public Guid? FacilityId { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [NotMapped]
        public bool IsNew { get; set; }
        public ICollection<MailingEmail> MailingEmails { get; set; }
        public ICollection<MailMessage> MailMessages { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Not stored; a count the caller fills in for display.
        /// </summary>
        [NotMapped]
        public int DisplayMailingEmailsCount { get; set; }

        /// <summary>
        /// Orders by Guid Id, not by Name, so sorting gives a fixed order but not an alphabetical
        /// one. A null argument sorts before this list (returns 1), and a non-MailingList argument
        /// throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            var mailinglist = obj as MailingList;
            if (mailinglist == null)
            {
                throw new ArgumentException("Object is not a MailingList");
            }
            return Id.CompareTo(mailinglist.Id);
        }
    }
}
