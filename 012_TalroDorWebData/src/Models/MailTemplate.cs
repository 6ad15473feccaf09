/*
 * Mail template entity with a name, template text and subject, owned by a user and optionally tied
 * to a company.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;

namespace TalroDor.Web.Data.Models
{
    public class MailTemplate
    {
        public MailTemplate()
        {
            Id = Guid.NewGuid();
            // The strings start empty rather than null, so a new template can be read or
            // concatenated without null checks.
            Name = string.Empty;
            Template = string.Empty;
            Subject = string.Empty;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Company")]
        public Guid? CompanyId { get; set; }
        public virtual Company Company { get; set; }

        [ForeignKey("Owner")]
        public int OwnerId { get; set; }
        public virtual User Owner { get; set; }

        [RequiredLocalized]
        public string Name { get; set; }

        [RequiredLocalized]
        public string Template { get; set; }

        public string Subject { get; set; }
    }
}
