/*
 * Links one License to a feature component named by the string FeatureComponentId, which
 * RequiredLocalized requires to be supplied; the constructor assigns a new Guid key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;

namespace TalroDor.Web.Data.Models
{
    public class LicenseComponent
    {
        public LicenseComponent()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("License")]
        public Guid LicenseId { get; set; }

        public virtual License License { get; set; }

        [RequiredLocalized]
        public string FeatureComponentId { get; set; }
    }
}
