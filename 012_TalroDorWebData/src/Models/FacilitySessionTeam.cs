/*
 * Stores a named, colored team within one facility session, keyed by its own Guid and tied to the
 * session by FacilitySessionId; a reservation may point at one of these teams. It holds data only
 * and has no behavior.
 */
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class FacilitySessionTeam
    {
        #region Properties

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [RequiredLocalized]
        [ForeignKey("FacilitySession")]
        public Guid FacilitySessionId { get; set; }
        public virtual FacilitySession FacilitySession { get; set; }

        [RequiredLocalized]
        public string Name { get; set; }

        [RequiredLocalized]
        public Int16 ColorTypeId { get; set; }

        [RequiredLocalized]
        public DateTime SessionDate { get; set; }

        #endregion Properties

        #region Methods
        
        #endregion Methods
    }
}
