/*
 * Holds a facility's license state (enabled feature ids, feature groupings, advertisements,
 * customer and computer settings) and decides whether it is usable on this machine now.
 * EncryptedXmlCombatLicenseDataSource saves and loads it as encrypted XML, so every public
 * read/write property ends up in the file. There are two routes to validity. The first is an
 * offline deadline in ValidOfflineDateTime, which overrides every other check. The second is a
 * machine match combined with an active window that runs from LastUpdateDateTime. The
 * remaining-time methods report these same deadlines, clamped at zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using TalroDor.Common.Enums;
using PelbeNo.Common.Helpers;

namespace TalroDor.Common.Services
{
    public class CombatLicense
    {
        /// <summary>
        /// Minimum active window in days after LastUpdateDateTime; Customer.MaxDaysForUpdate can
        /// only lengthen it.
        /// </summary>
        public const int LicenseDaysActive = 15;

        /// <summary>
        /// Gives every collection and nested object a non-null starting value and sets both
        /// timestamps to DateTime.MinValue. A new license is therefore already expired until
        /// LastUpdateDateTime is set, because MinValue plus 15 days is long past.
        /// </summary>
        public CombatLicense()
        {
            LastLoginDateTime = DateTime.MinValue;
            LastUpdateDateTime = DateTime.MinValue;
            CanSkipUpdate = false;
            FeatureComponentCollection = new Collection<string>();
            FeatureGroupingsCollection = new Collection<LicenseFeatureGrouping>();
            AdvertismentsCollection = new Collection<Advertisement>();
            MacAddresses = new Collection<string>();

            Credentials = new Credentials();
            Customer = new Customer();
            FacilityComputerSettings = new FacilityComputerSettings();
            FacilityInformation = new FacilityInformation();
        }

        public Collection<LicenseFeatureGrouping> FeatureGroupingsCollection { get; set; }

        public Collection<string> FeatureComponentCollection { get; set; }
        public Collection<Advertisement> AdvertismentsCollection { get; set; }

        public DateTime LastLoginDateTime { get; set; }

        public DateTime LastUpdateDateTime { get; set; }

        public bool CanSkipUpdate { get; set; }

        public DateTime LastActiveDateTimeForLicense
        {
            get
            {
                try
                {
                    // With MaxDaysForUpdate 30 the window ends 30 days after the last update; with
                    // 14, 0 or a null Customer it ends after 15. AddDays throws when the result
                    // would pass DateTime.MaxValue, and MinValue is returned instead, which
                    // IsExpired treats as expired.
                    return LastUpdateDateTime.AddDays(Math.Max(Customer?.MaxDaysForUpdate ?? 0, LicenseDaysActive));
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
        }

        public string MachineId { get; set; }
        public Collection<string> MacAddresses { get; set; }

        public Credentials Credentials { get; set; }

        public Customer Customer { get; set; }
        public FacilityComputerSettings FacilityComputerSettings { get; set; }

        public FacilityInformation FacilityInformation { get; set; }

        /// <summary>
        /// If this is null, the license is not offline valid.
        /// </summary>
        public DateTime? ValidOfflineDateTime { get; set; }

        public bool Contains(string featureComponentId)
        {
            return FeatureComponentCollection.Contains(featureComponentId);
        }

        /// <summary>
        /// Lists the current adapters' physical addresses as unseparated uppercase hex strings,
        /// ordered by interface type and then by name. An adapter with no address contributes an
        /// empty string.
        /// </summary>
        private static IEnumerable<string> GetAvailableMacAddresses()
        {
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            // No network adapters detected, probably shouldn't be running.
            if (!adapters.Any())
                return new List<string>();

            Func<NetworkInterface, NetworkInterfaceType> sortByNetworkInterfaceType = x => x.NetworkInterfaceType;
            Func<NetworkInterface, string> sortByName = x => x.Name;
            Func<NetworkInterface, string> macAddressString = x => x.GetPhysicalAddress().ToString();

            IEnumerable<string> macAddresses = adapters
                .OrderBy(sortByNetworkInterfaceType)
                .ThenBy(sortByName)
                .Select(macAddressString)
                .ToList();

            return macAddresses;
        }

        public static string GetMachineId()
        {
            return SystemInformationHelper.GetMachineGuid();
        }

        private bool IsExpired()
        {
            // Counts the exact end moment as expired too, because the comparison is <=.
            var isExpired = LastActiveDateTimeForLicense <= DateTime.Now;
            return isExpired;
        }

        /// <summary>
        /// Indicates if the license was created in the future.
        /// </summary>
        public bool IsInFuture()
        {
            var isExpired = LastUpdateDateTime > DateTime.Now;
            return isExpired;
        }

        /// <summary>
        /// A stored MachineId must equal the current machine GUID exactly. Only when MachineId is
        /// null does the check fall back to comparing MAC addresses.
        /// </summary>
        public bool IsMachineIdValid()
        {
            if(MachineId == null) //use to be assigned to legacy licenses
            {
                return IsMacAddressValid();
            }
            return MachineId == SystemInformationHelper.GetMachineGuid();
        }

        private bool IsMacAddressValid()
        {
            List<string> currentMacAddresses = GetAvailableMacAddresses().ToList();
            // True when any one stored address is present on this machine now; a null list fails.
            return MacAddresses != null && MacAddresses.Any(x => currentMacAddresses.Contains(x));
        }

        public bool IsValidOffline()
        {
            // Valid only strictly before the deadline; a null ValidOfflineDateTime is never
            // offline valid.
            var isValidOffline = ValidOfflineDateTime.HasValue
                ? DateTime.Now < ValidOfflineDateTime.Value
                : false;
            return isValidOffline;
        }

        public bool IsValid()
        {
            // Offline validity alone is enough and skips every machine and date check. Otherwise
            // the machine must match, LastUpdateDateTime must not be ahead of the clock, and the
            // window must still be open.
            var isValid = this.IsValidOffline() ||
                (this.IsMachineIdValid() && !IsInFuture() && !IsExpired()
                && LastActiveDateTimeForLicense < DateTime.MaxValue);
            return isValid;
        }

        public TimeSpan RemainingActiveTime()
        {
            var remainingActiveTime = LastActiveDateTimeForLicense - DateTime.Now;
            // Clamps negative spans, so an expired license reports zero rather than overdue time.
            return remainingActiveTime >= TimeSpan.Zero ? remainingActiveTime : TimeSpan.Zero;
        }

        public void UpdateMachineId()
        {
            // Binds the license to this machine's GUID; once MachineId is set, IsMachineIdValid no
            // longer consults MacAddresses.
            MachineId = SystemInformationHelper.GetMachineGuid();
            MacAddresses = null;  //this is no longer used and with the GUID we can purge this.
        }

        public TimeSpan RemainingOfflineTime()
        {
            // Clamps the same way as RemainingActiveTime; a license with no offline deadline gives
            // zero.
            TimeSpan remainingOfflineTime = ValidOfflineDateTime.HasValue
                ? ValidOfflineDateTime.Value - DateTime.Now
                : TimeSpan.Zero;

            return remainingOfflineTime >= TimeSpan.Zero ? remainingOfflineTime : TimeSpan.Zero;
        }
    }
}
