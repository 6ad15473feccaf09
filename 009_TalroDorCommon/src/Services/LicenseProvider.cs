/*
 * Keeps one in-memory license object and a cached validity flag, loading the license from and
 * saving it back to a data source. Init loads it and swaps in a blank license when loading fails
 * or the machine check fails. Each Update or Clear method changes the object and goes through
 * SaveCombatLicense, which writes it and then recomputes the flag. Readers such as
 * GetTimeRemaining and IsFeatureEnabled use that cached flag; the offline checks ask the license
 * directly.
 */
using System;
using TalroDor.Common.Enums;
using System.Collections.Generic;
using TalroDor.Common.Interfaces;
using System.Collections.ObjectModel;

namespace TalroDor.Common.Services
{
    public class LicenseProvider : ILicenseProvider
    {
        private readonly TalroDorLicenseDataSource _combatLicenseDataSource;
        private CombatLicense _combatLicense;
        /// <summary>
        /// Cached result of IsValid; it is only recomputed by CheckIsCombatLicenseValid, which runs
        /// in the constructor, in Init and after every save.
        /// </summary>
        private bool _isLicenseValid;

        /// <summary>
        /// Validity is first checked against a blank license by the chained constructor, then Init
        /// loads the stored one. The two-argument constructor does not call Init, so callers using
        /// it must call Init themselves to load stored data.
        /// </summary>
        public LicenseProvider() : this(new EncryptedXmlCombatLicenseDataSource(), new CombatLicense())
        {
            Init();
        }

        public LicenseProvider(TalroDorLicenseDataSource combatLicenseDataSource, CombatLicense combatLicense)
        {
            _combatLicenseDataSource = combatLicenseDataSource;
            _combatLicense = combatLicense;
            CheckIsCombatLicenseValid();
        }

        public bool Init()
        {
            // LoadedCombatLicense assigns the loaded value even when it is null, so a blank
            // license replaces it here before IsMachineIdValid is called.
            if (!LoadedCombatLicense())
            {
                _combatLicense = new CombatLicense();
            }
            
            if (!_combatLicense.IsMachineIdValid())
            {
                _combatLicense = new CombatLicense();
            }
            
            CheckIsCombatLicenseValid();

            return _isLicenseValid;
        }

        public bool LoadedCombatLicense()
        {
            _combatLicense = _combatLicenseDataSource.Load();

            return _combatLicense != null;
        }

        public TimeSpan GetTimeRemaining()
        {
            if (!_isLicenseValid)
            {
                return TimeSpan.Zero;
            }

            return RemainingActiveTime();
        }

        public bool CanSkipUpdate()
        {
            // All four conditions must hold: the license is bound to this machine, it is not dated
            // in the future, its last active time is set below DateTime.MaxValue, and the flag
            // stored by UpdateLicenseLastUpdate allows skipping. On top of that, no active time
            // may be left.
            var isValidLicense = _combatLicense.IsMachineIdValid() && !_combatLicense.IsInFuture() && _combatLicense.LastActiveDateTimeForLicense < DateTime.MaxValue;

            return _combatLicense.CanSkipUpdate && isValidLicense && RemainingActiveTime() == TimeSpan.Zero;
        }

        private TimeSpan RemainingActiveTime()
        {
            return _combatLicense.RemainingActiveTime();
        }

        public bool IsFeatureEnabled(string featureComponentId)
        {
            if (string.IsNullOrEmpty(featureComponentId))
            {
                // Both null and "" throw here, before the cached flag is consulted.
                throw new NullReferenceException("featureComponentId");
            }

            return _isLicenseValid && CombatLicenseContainsFeature(featureComponentId);
        }

        public FacilityComputerSettings GetComputerSettings()
        {
            return _combatLicense.FacilityComputerSettings;
        }

        public FacilityInformation GetFacilityInformation()
        {
            return _combatLicense.FacilityInformation;
        }

        private bool CombatLicenseContainsFeature(string featureComponentId)
        {
            return _combatLicense.Contains(featureComponentId);
        }

        public Credentials GetCredentials()
        {
            return _combatLicense.Credentials;
        }
        
        public void UpdateLicenseLastLogin()
        {
            _combatLicense.LastLoginDateTime = DateTime.Now;

            SaveCombatLicense();
        }

        public void UpdateLicenseLastUpdate(DateTime? time = null)
        {
            _combatLicense.LastUpdateDateTime = time ?? DateTime.Now;
            // A call without a time stamps now and allows skipping; passing an explicit time
            // stamps that time and turns skipping off.
            _combatLicense.CanSkipUpdate = !time.HasValue;

            SaveCombatLicense();
        }

        public IEnumerable<LicenseFeatureGrouping> GetFeatureGroupings()
        {
            return _combatLicense.FeatureGroupingsCollection;
        }

        public void ClearLicense()
        {
            // Persisting a blank license means the next Init loads this empty license rather than
            // the previous one.
            _combatLicense = new CombatLicense();
            SaveCombatLicense();
        }
        public IEnumerable<Advertisement> GetAdvertisments()
        {
            return _combatLicense.AdvertismentsCollection;
        }

        public void UpdateAdvertisments(IList<Advertisement> advertisements)
        {
            // Collection<T> wraps the given list without copying it, so later changes to the
            // caller's list show through until the next save.
            _combatLicense.AdvertismentsCollection = new Collection<Advertisement>(advertisements);
            SaveCombatLicense();
        }

        public Customer GetCustomer()
        {
            return _combatLicense.Customer;
        }

        public void UpdateCombatLicense(IFacilityLicenseAuthenticationResult facilityLicenseAuthenticationResult)
        {
            _combatLicense.FeatureGroupingsCollection = new Collection<LicenseFeatureGrouping>(facilityLicenseAuthenticationResult.GetFeatureGroupings());  
            _combatLicense.FeatureComponentCollection = new Collection<string>(facilityLicenseAuthenticationResult.GetFeatureComponents());                
            _combatLicense.Customer = new Customer(facilityLicenseAuthenticationResult);

            SaveCombatLicense();
        }

        public void UpdateFacilityComputer(IFacilityComputer facilityComputer)
        {
            _combatLicense.FacilityComputerSettings = new FacilityComputerSettings(facilityComputer);

            SaveCombatLicense();
        }

        public void UpdateFacilityInformation(IFacilityInformation facilityInformation)
        {
            _combatLicense.FacilityInformation = new FacilityInformation(facilityInformation);

            SaveCombatLicense();
        }

        public void UpdateFacilityComputer(FacilityComputerSettings facilityComputerSettings)
        {
            _combatLicense.FacilityComputerSettings = facilityComputerSettings;

            SaveCombatLicense();
        }

        public void UpdateCredentials(string username, string password)
        {
            // Edits the object returned by GetCredentials, then updates the machine id. Init
            // checks that id on the next load and discards the license if IsMachineIdValid fails.
            var credentials = GetCredentials();
            
            credentials.Password = password;
            credentials.Username = username;

            _combatLicense.LastLoginDateTime = DateTime.Now;

            _combatLicense.UpdateMachineId();

            SaveCombatLicense();
        }

        private void SaveCombatLicense()
        {
            _combatLicenseDataSource.Update(_combatLicense);
            CheckIsCombatLicenseValid();
        }

        public void CheckIsCombatLicenseValid()
        {
            // Reads the in-memory object, so the flag reflects the change just made even though
            // the save came first.
            _isLicenseValid = _combatLicense.IsValid();
        }

        public bool IsValidOffline()
        {
            // Unlike GetTimeRemaining, these offline checks ignore the cached flag.
            return _combatLicense.IsValidOffline();
        }

        public TimeSpan GetValidOfflineTimeRemaining()
        {
            return _combatLicense.RemainingOfflineTime();
        }
    }
}
