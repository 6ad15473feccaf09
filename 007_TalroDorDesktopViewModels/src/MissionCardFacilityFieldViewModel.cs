/*
 * Holds the enabled state of one facility field for a mission card, pairing the card and field ids
 * with the field's display name. The name and the enabled flag go through GetValue and SetValue so
 * that bound views are notified, while the two ids are plain auto-properties.
 */
#region NameSpaces
using System;
using PelbeNo.Windows.ViewModels;
#endregion

namespace TalroDor.Desktop.ViewModels
{
    public class MissionCardFacilityFieldViewModel : BaseViewModel<MissionCardFacilityFieldViewModel>
    {
        public MissionCardFacilityFieldViewModel()
        { }
        public MissionCardFacilityFieldViewModel(Guid missionCardId, Guid facilityFieldId, string facilityFieldName, bool isEnabled)
        {
            MissionCardId = missionCardId;
            FacilityFieldId = facilityFieldId;
            FacilityFieldName = facilityFieldName;
            Enabled = isEnabled;
        }
        public Guid MissionCardId { get; set; }
        public Guid FacilityFieldId { get; set; }
        public string FacilityFieldName
        {
            get => GetValue(c => c.FacilityFieldName); set => SetValue(c => c.FacilityFieldName, value);
        }
        public bool Enabled
        {
            get => GetValue(c => c.Enabled); set => SetValue(c => c.Enabled, value);
        }
    }
}
