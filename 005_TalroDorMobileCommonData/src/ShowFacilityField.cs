/*
 * Links a show to one facility field by their ids and holds a concrete FacilityField built from
 * the source's field.
 */
using System;
using TalroDor.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class ShowFacilityField : IShowFacilityField
    {
        public ShowFacilityField()
        {
        }

        public ShowFacilityField(IShowFacilityField showField)
        {
            this.ShowId = showField.ShowId;
            this.FacilityFieldId = showField.FacilityFieldId;
            this.FacilityField = new FacilityField(showField.FacilityField);
        }

        public Guid ShowId { get; set; }
        public Guid FacilityFieldId { get; set; }
        public FacilityField FacilityField { get; set; }

        #region IShowFacilityField Implementation

        /// <summary>
        /// Returns the same FacilityField object on each read, unlike the list-building interface
        /// views in Show.
        /// </summary>
        IFacilityField IShowFacilityField.FacilityField => FacilityField;

        #endregion
    }
}
