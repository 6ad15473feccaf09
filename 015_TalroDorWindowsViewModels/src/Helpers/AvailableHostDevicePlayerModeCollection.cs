/*
 * Holds one lazily created set of display entries for the host device player modes, decides which
 * modes each device type can offer, and reports whether a mode is assignable. On first access the
 * constructor builds eight entries in the order fixed by the index constants. It then sets
 * IsEnabled on each medic and zombie entry from the license provider's feature check.
 * UpdateFeatureComponents reruns that check, and CheckIsAssignable answers from the resulting
 * flags, except for Normal, which is always allowed.
 */
using System;
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public sealed class AvailableHostDevicePlayerModeCollection
    {
        /// <summary>
        /// These are positions in _availableHostDevicePlayerModes and must match the order of the
        /// constructor's array initializer, because every named property reads its entry by these
        /// indices.
        /// </summary>
        private const int NormalIndex = 0;
        private const int MedicModeRespawnTeamIndex = 1;
        private const int MedicModeRespawnAllIndex = 2;
        private const int MedicModeHealTeamIndex = 3;
        private const int MedicModeHealAllIndex = 4;
        private const int ZombieModeIndex = 5;
        private const int MedicGunHealTeamIndex = 6;
        private const int MedicGunHealAllIndex = 7;
        /// <summary>
        /// The field is volatile so that the double-checked creation in Instance can read it
        /// outside the lock.
        /// </summary>
        private static volatile AvailableHostDevicePlayerModeCollection _instance;

        private static readonly object SyncRoot = new Object();

        private readonly EnumDisplay<HostDevicePlayerMode>[] _availableHostDevicePlayerModes;
        private readonly ILicenseProvider _licenseProvider;

        private AvailableHostDevicePlayerModeCollection()
        {
            // The license provider is resolved from the container once, when the single instance
            // is built, and every later flag update reuses it.
            _licenseProvider = (Container.GetObject<ILicenseProvider>());
            _availableHostDevicePlayerModes = new[]
            {
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.Normal),
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicRespawnTeam),
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicRespawnAll),
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicHealTeam),
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicHealAll),
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.Zombie),
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicGunHealTeam),
                new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicGunHealAll)
            };
            // Flags are set inside the constructor, before Instance stores the object, so the
            // first caller already sees license-based values.
            UpdateMedicAndZombieFeatureComponents();
        }

        public static AvailableHostDevicePlayerModeCollection Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists. The inner check stops
                // two threads that both saw null from each building an instance.
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                            _instance = new AvailableHostDevicePlayerModeCollection();
                    }
                }

                return _instance;
            }
        }

        private EnumDisplay<HostDevicePlayerMode> Normal
        {
            get { return _availableHostDevicePlayerModes[NormalIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeRespawnTeam
        {
            get { return _availableHostDevicePlayerModes[MedicModeRespawnTeamIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeRespawnAll
        {
            get { return _availableHostDevicePlayerModes[MedicModeRespawnAllIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeHealTeam
        {
            get { return _availableHostDevicePlayerModes[MedicModeHealTeamIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeHealAll
        {
            get { return _availableHostDevicePlayerModes[MedicModeHealAllIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> ZombieMode
        {
            get { return _availableHostDevicePlayerModes[ZombieModeIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicGunHealTeam
        {
            get { return _availableHostDevicePlayerModes[MedicGunHealTeamIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicGunHealAll
        {
            get { return _availableHostDevicePlayerModes[MedicGunHealAllIndex]; }
        }

        /// <summary>
        /// Returns a new array per call: ARGun gets Normal plus the two gun heal modes. Vest,
        /// Vibration, Shield and Wristband get Normal, the four medic modes and Zombie. Gun and
        /// every other type get only Normal. Entries are included whatever their IsEnabled value.
        /// </summary>
        public static EnumDisplay<HostDevicePlayerMode>[] ForDeviceType(DeviceType deviceType)
        {
            if (deviceType == DeviceType.Gun)
                return new[] {Instance.Normal};
            if (deviceType == DeviceType.ARGun)
                return new[] {Instance.Normal, Instance.MedicGunHealTeam, Instance.MedicGunHealAll};
            if (deviceType == DeviceType.Vest || deviceType == DeviceType.Vibration ||
                deviceType == DeviceType.Shield || deviceType == DeviceType.Wristband)
                return new[] {Instance.Normal, Instance.MedicModeHealTeam, Instance.MedicModeHealAll, Instance.MedicModeRespawnTeam, Instance.MedicModeRespawnAll, Instance.ZombieMode};
            return new[]{ Instance.Normal};
        }

        /// <summary>
        /// This is the public way to re-read the license flags after construction, and it creates
        /// the instance if none exists yet.
        /// </summary>
        public static void UpdateFeatureComponents()
        {
            Instance.UpdateMedicAndZombieFeatureComponents();
        }

        private void UpdateMedicAndZombieFeatureComponents()
        {
            UpdateMedicModeEnabled();
            UpdateZombieModeEnabled();
        }

        private void UpdateZombieModeEnabled()
        {
            UpdateHostDevicePlayerMode(ZombieMode, "ZombieMode");
        }

        /// <summary>
        /// The four medic modes are checked against "MedicMode", while the two gun heal modes are
        /// checked against "BasicFeature".
        /// </summary>
        private void UpdateMedicModeEnabled()
        {
            UpdateHostDevicePlayerMode(MedicModeRespawnTeam, "MedicMode");
            UpdateHostDevicePlayerMode(MedicModeRespawnAll, "MedicMode");
            UpdateHostDevicePlayerMode(MedicModeHealTeam, "MedicMode");
            UpdateHostDevicePlayerMode(MedicModeHealAll, "MedicMode");
            UpdateHostDevicePlayerMode(MedicGunHealTeam, "BasicFeature");
            UpdateHostDevicePlayerMode(MedicGunHealAll, "BasicFeature");
        }

        private void UpdateHostDevicePlayerMode(EnumDisplay<HostDevicePlayerMode> enumDisplay, string featureComponentId)
        {
            // Only the flag changes; the entry stays in the array, so ForDeviceType keeps
            // returning it.
            enumDisplay.IsEnabled = _licenseProvider.IsFeatureEnabled(featureComponentId);
        }

        public static Boolean CheckIsAssignable(HostDevicePlayerMode hostDevicePlayerMode)
        {
            return Instance.IsAssignable(hostDevicePlayerMode);
        }

        /// <summary>
        /// Normal needs no feature, so it returns true. Each other listed mode returns the flag
        /// last written by UpdateHostDevicePlayerMode. For example, Zombie is assignable only if
        /// the "ZombieMode" feature was enabled at the last update.
        /// </summary>
        private bool IsAssignable(HostDevicePlayerMode hostDevicePlayerMode)
        {
            switch (hostDevicePlayerMode)
            {
                case HostDevicePlayerMode.Normal:
                    return true;
                case HostDevicePlayerMode.Zombie:
                    return ZombieMode.IsEnabled;
                case HostDevicePlayerMode.MedicHealAll:
                    return MedicModeHealAll.IsEnabled;
                case HostDevicePlayerMode.MedicHealTeam:
                    return MedicModeHealTeam.IsEnabled;
                case HostDevicePlayerMode.MedicRespawnAll:
                    return MedicModeRespawnAll.IsEnabled;
                case HostDevicePlayerMode.MedicRespawnTeam:
                    return MedicModeRespawnTeam.IsEnabled;
                case HostDevicePlayerMode.MedicGunHealTeam:
                    return MedicGunHealTeam.IsEnabled;
                case HostDevicePlayerMode.MedicGunHealAll:
                    return MedicGunHealAll.IsEnabled;
                default:
                    // Any enum value not listed above throws rather than being treated as
                    // assignable.
                    throw new ArgumentOutOfRangeException("hostDevicePlayerMode");
            }
        }
    }
}
