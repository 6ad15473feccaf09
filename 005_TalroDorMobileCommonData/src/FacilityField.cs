/*
 * Holds a facility's field, meaning its id, owning facility and name, copied from any
 * IFacilityField.
 */
using System;
using TalroDor.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class FacilityField : IFacilityField
    {
        public FacilityField() { }

        public FacilityField(IFacilityField field)
        {
            Id = field.Id;
            FacilityId = field.FacilityId;
            Name = field.Name;
        }

        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public string Name { get; set; }
    }
}
