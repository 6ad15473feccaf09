/*
 * Wraps the link between a show and one facility field as a bindable item with a name and an
 * on/off flag, and turns it back into a link record that holds just the two ids.
 */
using System;
using System.Linq;
using TalroDor.Common;
using TalroDor.Data;
using TalroDor.Data.Services;
using PelbeNo.Common;
using PelbeNo.IO.Ports;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowFacilityFieldViewModel : BaseViewModel<ShowFacilityFieldViewModel>
    {
        /// <summary>
        /// Builds the item from an existing link, so FacilityField must be loaded to read the name;
        /// the caller decides the value of Enabled.
        /// </summary>
        public ShowFacilityFieldViewModel(ShowFacilityField showFacility, bool enabled)
        {
            this.Name = showFacility.FacilityField.Name;
            this.FacilityFieldId = showFacility.FacilityFieldId;
            this.ShowId = showFacility.ShowId;
            this.Enabled = enabled;
        }

        /// <summary>
        /// Enabled is derived: it is true when the show already has a link whose FacilityFieldId
        /// equals this field's Id, so fields with no link start unchecked.
        /// </summary>
        public ShowFacilityFieldViewModel(FacilityField facilityField, Show show)
        {
            this.Name = facilityField.Name;
            this.FacilityFieldId = facilityField.Id;
            this.ShowId = show.Id;
            this.Enabled = show.ShowFacilityFields.Any(x => x.FacilityFieldId == facilityField.Id);
        }

        public Guid FacilityFieldId
        {
            get { return GetValue<Guid>(c => c.FacilityFieldId); }
            set { SetValue<Guid>(c => c.FacilityFieldId, value); }
        }

        public Guid ShowId
        {
            get { return GetValue<Guid>(c => c.ShowId); }
            set { SetValue<Guid>(c => c.ShowId, value); }
        }

        public string Name
        {
            get { return GetValue<string>(c => c.Name); }
            set { SetValue<string>(c => c.Name, value); }
        }

        public bool Enabled
        {
            get { return GetValue<bool>(c => c.Enabled); }
            set { SetValue<bool>(c => c.Enabled, value); }
        }

        /// <summary>
        /// Returns a new record carrying only the two ids. Name and Enabled are not copied, and
        /// each call makes a fresh instance.
        /// </summary>
        public ShowFacilityField ToShowFacilityField()
        {
            return new ShowFacilityField
            {
                FacilityFieldId = this.FacilityFieldId,
                ShowId = this.ShowId
            };
        }
    }
}
