/*
 * Event data telling handlers, after a successful login that updated the license, whether the
 * facility changed.
 */
using System;

namespace TalroDor.Windows.ViewModels.EventArguments
{
    public class LoginSuccessfulLicenseUpdated : EventArgs
    {
        public bool FacilityChanged { get; private set; }

        public LoginSuccessfulLicenseUpdated(bool facilityChanged)
        {
            FacilityChanged = facilityChanged;
        }
    }
}
