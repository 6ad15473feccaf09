/*
 * Settings entity: each new instance gets its own Guid key, and the experience multiplier decimal
 * is a required field.
 */
using TalroDor.Web.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Models
{
    public class GlobalSetting
    {
        public GlobalSetting()
        {
            Id = Guid.NewGuid();
        }

        [Key, ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [RequiredLocalized]
        public decimal ExperienceMultipler { get; set; }
    }
}
