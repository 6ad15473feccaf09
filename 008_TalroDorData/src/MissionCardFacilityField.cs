using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Links a mission card to a facility field it may be played on (table
    /// dbo.MissionCardFacilityFields).
    /// </summary>
    public class MissionCardFacilityField : IMissionCardFacilityField
    {
        [Key, Column(Order = 1), ForeignKey(nameof(MissionCard))]
        public Guid MissionCardId { get; set; }
        public virtual MissionCard MissionCard { get; set; }

        [Key, Column(Order = 2), ForeignKey(nameof(FacilityField))]
        public Guid FacilityFieldId { get; set; }
        public virtual FacilityField FacilityField { get; set; }

        public string DisplayValue { get; set; }

        IFacilityField IMissionCardFacilityField.FacilityField => FacilityField;
    }
}
