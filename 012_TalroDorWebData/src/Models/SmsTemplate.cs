/*
 * Stores a named SMS message template owned by a user and optionally tied to a company.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class SmsTemplate
    {
        /// <summary>
        /// Name and Template start as empty strings rather than null, and both carry
        /// RequiredLocalized.
        /// </summary>
        public SmsTemplate()
        {
            Id = Guid.NewGuid();
            Name = string.Empty;
            Template = string.Empty;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// The company link is nullable, while OwnerId is always required.
        /// </summary>
        [ForeignKey("Company")]
        public Guid? CompanyId
        {
            get;
            set;
        }
        public virtual Company Company
        {
            get;
            set;
        }

        [ForeignKey("Owner")]
        public int OwnerId
        {
            get;
            set;
        }
        public virtual User Owner
        {
            get;
            set;
        }

        [RequiredLocalized]
        public string Name
        {
            get;
            set;
        }

        [RequiredLocalized]
        public string Template
        {
            get;
            set;
        }
    }
}
