/*
 * Named session category owned by a company, with a flag for reservation notification.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class CompanySessionCategory
    {
        public CompanySessionCategory()
        {
            Id = Guid.NewGuid();
        }

        public virtual Company Company { get; set; }

        [ForeignKey("Company")]
        public Guid CompanyId { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        /// <summary>
        /// True only when Id equals Guid.Empty. The constructor assigns a new Guid, so freshly
        /// built categories report false.
        /// </summary>
        public Boolean IsReadOnly
        {
            get
            {
                return Id == Guid.Empty;
            }
        }

        public String Name { get; set; }

        public Boolean ReservationNotification { get; set; }
    }
}
