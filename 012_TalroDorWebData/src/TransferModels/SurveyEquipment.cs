/*
 * Describes the host device behind a survey's reservation: its name and host address. When there
 * is no reservation, both fields hold the localized "unknown" display text.
 */
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class SurveyEquipment
    {
        public SurveyEquipment(FacilitySessionReservation facilitySessionReservation)
        {
            // A missing reservation still yields a usable object, so callers do not need a null
            // check.
            if (facilitySessionReservation == null)
            {
                Name = DisplayResources.Unknown;
                HostAddress = DisplayResources.Unknown;
                return;
            }

            Name = facilitySessionReservation.HostDeviceName;
            HostAddress = facilitySessionReservation.HostAddress;
        }

        public string HostAddress { get; set; }

        public string Name { get; set; }
    }
}
