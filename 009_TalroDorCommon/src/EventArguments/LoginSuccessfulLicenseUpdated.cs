/*
 * Event data carrying one flag, set at construction, that tells handlers whether the facility
 * changed.
 */
using System;
using TalroDor.Common.Interfaces;

namespace TalroDor.Common.EventArguments
{
    public class LoginSuccessfulLicenseUpdated : EventArgs
    {
        public LoginSuccessfulLicenseUpdated(bool facilityChanged)
        {
            FacilityChanged = facilityChanged;
        }

        public bool FacilityChanged { get; private set; }
    }
}
