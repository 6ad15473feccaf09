using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Links a show to a facility field it may run on (table dbo.ShowFacilityFields).
    /// </summary>
    public class ShowFacilityField : IShowFacilityField
    {
        [Key, Column(Order = 1), ForeignKey(nameof(Show))]
        public Guid ShowId { get; set; }
        public virtual Show Show { get; set; }

        [Key, Column(Order = 2), ForeignKey(nameof(FacilityField))]
        public Guid FacilityFieldId { get; set; }
        public virtual FacilityField FacilityField { get; set; }

        public string DisplayValue { get; set; }

        IFacilityField IShowFacilityField.FacilityField => FacilityField;
    }
}
