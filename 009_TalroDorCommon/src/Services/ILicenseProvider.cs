/*
 * Declares operations for reading, updating and clearing stored license data (advertisements,
 * credentials, customer, feature groupings, facility computer settings and facility information),
 * plus checks of remaining license time and offline validity.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;

namespace TalroDor.Common.Services
{
    public interface ILicenseProvider
    {
		void ClearLicense();

        IEnumerable<Advertisement> GetAdvertisments();

		Credentials GetCredentials();

		Customer GetCustomer();

		IEnumerable<LicenseFeatureGrouping> GetFeatureGroupings();

		TimeSpan GetTimeRemaining();
		FacilityComputerSettings GetComputerSettings();
		FacilityInformation GetFacilityInformation();

		bool CanSkipUpdate();

		bool IsFeatureEnabled(string featureComponentId);

		void UpdateAdvertisments(IList<Advertisement> advertisements);
		void UpdateCombatLicense(IFacilityLicenseAuthenticationResult facilityLicenseAuthenticationResult);
		void UpdateCredentials(string username, string password);
		void UpdateLicenseLastLogin();
		/// <summary>
		/// The time argument is optional and defaults to null when omitted.
		/// </summary>
		void UpdateLicenseLastUpdate(DateTime? time = null);
		void UpdateFacilityComputer(IFacilityComputer facilityComputer);
		void UpdateFacilityInformation(IFacilityInformation facilityInformation);
		/// <summary>
		/// Overload of the method above that takes the same FacilityComputerSettings type that
		/// GetComputerSettings returns, instead of an IFacilityComputer.
		/// </summary>
		void UpdateFacilityComputer(FacilityComputerSettings facilityComputerSettings);

		bool IsValidOffline();
		TimeSpan GetValidOfflineTimeRemaining();
	}
}
