/*
 * Records a device, identified by its required MAC address, that logs in under a facility. It
 * stores the device's last login time and an optional IgnoredBeforeDateTime. The constructor gives
 * each record a new Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;

namespace TalroDor.Web.Data.Models
{
    public class FacilityLicenseAccessLog
    {
        public FacilityLicenseAccessLog()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }

        [RequiredLocalized]
        public string MacAddress { get; set; }
        public DateTime LastLoginDateTime { get; set; }
        public DateTime? IgnoredBeforeDateTime { get; set; }
    }
}
