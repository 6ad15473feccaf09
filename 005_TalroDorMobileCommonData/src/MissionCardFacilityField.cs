/*
 * Copies the link between a mission card and a facility field, wrapping the field as a
 * FacilityField.
 */
using TalroDor.Common.Interfaces;
using System;

namespace TalroDor.Mobile.Common.Data
{
    public class MissionCardFacilityField : IMissionCardFacilityField
    {
        public MissionCardFacilityField() { }
        /// <summary>
        /// A null field gives an object with empty ids and no FacilityField. Neither constructor
        /// sets MissionCard.
        /// </summary>
        public MissionCardFacilityField(IMissionCardFacilityField field)
        {
            if (field == null)
                return;

            MissionCardId = field.MissionCardId;
            FacilityFieldId = field.FacilityFieldId;
            FacilityField = new FacilityField(field.FacilityField);
        }
        public Guid MissionCardId { get; set; }
        public IMissionCard MissionCard { get; set; }
        public Guid FacilityFieldId { get; set; }
        public FacilityField FacilityField { get; set; }

        /// <summary>
        /// Returns the same FacilityField instance through the interface type.
        /// </summary>
        IFacilityField IMissionCardFacilityField.FacilityField => FacilityField;
    }
}
