using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class PlayerQuery : IComparable
    {
        public PlayerQuery()
        {
            // Each new query gets a random Guid at construction, so the key is set before the
            // object is ever saved.
            Id = Guid.NewGuid();
        }

        [Key, ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Company")]
        public Guid CompanyId { get; set; }
        public virtual Company Company  { get; set; }
  
        public System.Collections.Generic.ICollection<MailMessage> MailMessages { get; set; }

        public string Name { get; set; }

        public string Clause { get; set; }

        /// <summary>
        /// Not stored in the database; it only holds a count set at runtime.
        /// </summary>
        [NotMapped]
        public int EstimatedNumberOfEmails { get; set; }
        public string EmailAddress;

        /// <summary>
        /// A null argument sorts before this query (returns 1), and an object that is not a
        /// PlayerQuery throws ArgumentException. Otherwise queries are ordered by comparing their
        /// Id Guids, which bears no relation to Name or creation order.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            PlayerQuery otherMailingList = obj as PlayerQuery;

            if (otherMailingList == null)
                throw new ArgumentException("Object is not a MailingList");

            return Id.CompareTo(otherMailingList.Id);
        }
    }
}
