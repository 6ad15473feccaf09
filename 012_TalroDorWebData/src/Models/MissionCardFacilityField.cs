/*
 * Join row that links a mission card to a facility field, giving the many-to-many relation between
 * MissionCard and FacilityField.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{

    public class MissionCardFacilityField
    {
        /// <summary>
        /// The key is composite, with MissionCardId first and FacilityFieldId second, so each
        /// card–field pair can be stored only once.
        /// </summary>
        [Key, Column(Order = 1), ForeignKey("MissionCard")]
        public Guid MissionCardId { get; set; }
        public virtual MissionCard MissionCard { get; set; }

        [Key, Column(Order = 2), ForeignKey("FacilityField")]
        public Guid FacilityFieldId { get; set; }
        public virtual FacilityField FacilityField { get; set; }
    }
}
