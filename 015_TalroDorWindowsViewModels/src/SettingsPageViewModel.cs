/*
 * Backs the settings page: it loads the stored system information into bindable properties when
 * built, and writes them back and publishes a change event when the page unloads. Damage and
 * timing setters also copy each normalized value into the static DamageUtility right away, so game
 * logic sees an edit before it is saved. Commands let the user test or close the entry and exit
 * RFID reader ports, clear all stored target matches on a worker thread, and search the network
 * for ethernet CCMs. A found CCM passes through a selection step (ShowDeviceSelection, then
 * StopDeviceSelection) whose stored callback, SetEthernetCcm, opens it, registers it and navigates
 * to the firmware update page.
 */
using System;
using TalroDor.Data.Services;
using TalroDor.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.RFID;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Services;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common;
using TalroDor.Web.Data.Client;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Common.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
    public class SettingsPageViewModel : CombatPageViewModel<SettingsPageViewModel>
    {
        #region Fields

        /// <summary>
        /// The game mode read by LoadSystemInformation, used as the baseline for
        /// GameModeConfigurationChanged. Only LoadSystemInformation assigns it, so saving does not
        /// move the baseline and the flag stays true until a new instance loads again.
        /// </summary>
        private GameModeConfiguration _startingGameModeConfiguration;
        /// <summary>
        /// Set by ShowDeviceSelection and invoked by StopDeviceSelection(true) with the chosen
        /// device; in this class it is always SetEthernetCcm.
        /// </summary>
        private Action<ITcpDeviceFindResult> _deviceSelectionCallback;

        #endregion

        #region Constructors

        /// <summary>
        /// Resolves all five dependencies from the Container and hands them to the main
        /// constructor.
        /// </summary>
        public SettingsPageViewModel()
            : this(Container.GetObject<IEntryRfidCommunicator>(), Container.GetObject<IExitRfidCommunicator>(), Container.GetObject<ITargetService>(), Container.GetObject<IWebApiService>(), Container.GetObject<ITcpDeviceFinder>())
        {
        }

        /// <summary>
        /// DeviceSelectionCollection is created before the settings are loaded and before any
        /// command exists, because ShowDeviceSelection and StopDeviceSelection clear and fill this
        /// same instance rather than replacing it.
        /// </summary>
        public SettingsPageViewModel(IEntryRfidCommunicator entryRfidCommunicator, IExitRfidCommunicator exitRfidCommunicator, ITargetService targetService, IWebApiService webApiService, ITcpDeviceFinder tcpDeviceFinder)
            : base(DisplayResources.GlobalSettings, DisplayResources.Setup, "BasicFeature")
        {
            EntryRfidCommunicator = entryRfidCommunicator;
            ExitRfidCommunicator = exitRfidCommunicator;
            TargetService = targetService;
            WebApiService = webApiService;
            TcpDeviceFinder = tcpDeviceFinder;

            DeviceSelectionCollection = new ObservableCollection<ITcpDeviceFindResult>();

            AvailableInfraredBankValues = InfraredBankTypeUtility.AvailableValues;
            AvailableLanguages = ApplicationLanguageExtensions.AvailableValues;

            // SettingStatus is read two ways here: for the readers Idle means untested or closed,
            // while for ClearTargetStatus and FindEthernetCcmsStatus Idle means an operation is
            // running, and their commands stay disabled until it returns to Loaded.
            EntryReaderStatus = SettingStatus.Idle;
            ExitReaderStatus = SettingStatus.Idle;
            ClearTargetStatus = SettingStatus.Loaded;
            FindEthernetCcmsStatus = SettingStatus.Loaded;

            // Load in the settings on initialization
            LoadSystemInformation();

            // Set this back to false so each time we enter the page we haven't selected a new language
            LanguageChanged = false;

            // Each reader command can run only while its hostname is not null or empty.
            // LoadSystemInformation has already run at this point, so the stored hostnames decide
            // the first enablement.
            TestEntryReaderCommand = new RelayCommand(p =>
            {
                TestEntryReader();
            }, p => { return !String.IsNullOrEmpty(EntryReaderName); });

            TestExitReaderCommand = new RelayCommand(p =>
            {
                TestExitReader();
            }, p => { return !String.IsNullOrEmpty(ExitReaderName); });

            ForceEntryConnectionCloseCommand = new RelayCommand(p =>
            {
                ForceEntryConnectionClose();
            }, p => { return !String.IsNullOrEmpty(EntryReaderName); });

            ForceExitConnectionCloseCommand = new RelayCommand(p =>
            {
                ForceExitConnectionClose();
            }, p => { return !String.IsNullOrEmpty(ExitReaderName); });

            // Disabled while ClearTargetStatus is Idle, that is while a clear is still running on
            // the worker thread.
            ClearTargetScoresCommand = new RelayCommand(p =>
            {
                ClearTargetScores();
            }, p => { return ClearTargetStatus != SettingStatus.Idle; });

            FindEthernetCcmsCommand = new RelayCommand(p =>
            {
                FindEthernetCcms();
            }, p => { return FindEthernetCcmsStatus != SettingStatus.Idle; });

            // The parameter is a bool: false cancels and is allowed whenever a selection is open,
            // true confirms and also needs SelectedDevice. When a device is selected the ||
            // short-circuits, so the parameter is not unboxed in that case.
            StopDeviceSelectionCommand = new RelayCommand(p =>
            {
                StopDeviceSelection((bool)p);
            }, p => { return IsSelectingDevice && (SelectedDevice != null || (bool) p == false); });

            // Has no CanExecute, so resetting to defaults is always available.
            ResetDamageToDefaultsCommand = new RelayCommand(p =>
            {
                ResetDamageToDefaults();
            });

            // The sync mode list offers only Rfid and Manual, matching the two cases
            // SelectedSyncMode can return.
            AvailableSyncModes = new List<EnumDisplay<SyncMode>>()
            {
                new EnumDisplay<SyncMode>(SyncMode.Rfid),
                new EnumDisplay<SyncMode>(SyncMode.Manual)
            };

            // Gun output modes are listed by hand, so only these three values can be chosen on
            // this page.
            AvailableGunOutputModes = new[]
            {
                new EnumDisplay<GunOutputMode>(GunOutputMode.HitStopStart),
                new EnumDisplay<GunOutputMode>(GunOutputMode.HitStopStartEnd),
                new EnumDisplay<GunOutputMode>(GunOutputMode.MultiHitStopStartEnd)
            };

            AvailableGameModeConfigurations = EnumDisplay<GameModeConfiguration>.ToList();
            AvailableDisplayResourceTypes = EnumDisplay<DisplayResourceType>.ToList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Both readers are held through IRfidCommunicator, so the entry and exit specific
        /// interfaces passed to the constructor must convert to it.
        /// </summary>
        protected IRfidCommunicator EntryRfidCommunicator { get; set; }
        protected IRfidCommunicator ExitRfidCommunicator { get; set; }
        protected ITargetService TargetService { get; set; }
        protected IWebApiService WebApiService { get; set; }
        protected ITcpDeviceFinder TcpDeviceFinder { get; set; }

        public List<EnumDisplay<InfraredBankType>> AvailableInfraredBankValues
        {
            get { return GetValue(c => c.AvailableInfraredBankValues); }
            set { SetValue(c => c.AvailableInfraredBankValues, value); }
        }

        public InfraredBankType SelectedInfraredBankValue
        {
            get { return GetValue(c => c.SelectedInfraredBankValue); }
            set { SetValue(c => c.SelectedInfraredBankValue, value); }
        }

        public List<EnumDisplay<ApplicationLanguage>> AvailableLanguages
        {
            get { return GetValue(c => c.AvailableLanguages); }
            set { SetValue(c => c.AvailableLanguages, value); }
        }

        /// <summary>
        /// The setter also sets LanguageChanged to true on every assignment, including the one made
        /// by LoadSystemInformation, which is why the constructor resets the flag after loading.
        /// </summary>
        public ApplicationLanguage SelectedApplicationLanguage
        {
            get { return GetValue(c => c.SelectedApplicationLanguage); }
            set { SetValue(c => c.SelectedApplicationLanguage, value); LanguageChanged = true; }
        }

        // Determines whether or not the user decided to use a different language
        public bool LanguageChanged
        {
            get { return GetValue(c => c.LanguageChanged); }
            set { SetValue(c => c.LanguageChanged, value); }
        }

        public string EntryReaderName
        {
            get { return GetValue(c => c.EntryReaderName); }
            set { SetValue(c => c.EntryReaderName, value); }
        }

        public string ExitReaderName
        {
            get { return GetValue(c => c.ExitReaderName); }
            set { SetValue(c => c.ExitReaderName, value); }
        }

        public SettingStatus EntryReaderStatus
        {
            get { return GetValue(c => c.EntryReaderStatus); }
            set { SetValue(c => c.EntryReaderStatus, value); }
        }

        public SettingStatus ExitReaderStatus
        {
            get { return GetValue(c => c.ExitReaderStatus); }
            set { SetValue(c => c.ExitReaderStatus, value); }
        }

        public ICommand TestEntryReaderCommand
        {
            get { return GetValue(c => c.TestEntryReaderCommand); }
            set { SetValue(c => c.TestEntryReaderCommand, value); }
        }

        public ICommand TestExitReaderCommand
        {
            get { return GetValue(c => c.TestExitReaderCommand); }
            set { SetValue(c => c.TestExitReaderCommand, value); }
        }

        public ICommand ForceEntryConnectionCloseCommand
        {
            get { return GetValue(c => c.ForceEntryConnectionCloseCommand); }
            set { SetValue(c => c.ForceEntryConnectionCloseCommand, value); }
        }

        public ICommand ForceExitConnectionCloseCommand
        {
            get { return GetValue(c => c.ForceExitConnectionCloseCommand); }
            set { SetValue(c => c.ForceExitConnectionCloseCommand, value); }
        }

        public ICommand FindEthernetCcmsCommand
        {
            get { return GetValue(c => c.FindEthernetCcmsCommand); }
            set { SetValue(c => c.FindEthernetCcmsCommand, value); }
        }

        public SettingStatus FindEthernetCcmsStatus
        {
            get { return GetValue(c => c.FindEthernetCcmsStatus); }
            set { SetValue(c => c.FindEthernetCcmsStatus, value); }
        }

        /// <summary>
        /// Shown while the ethernet CCMs are searched for.
        /// </summary>
        public string LoadingMessage
        {
            get { return GetValue(c => c.LoadingMessage); }
            set { SetValue(c => c.LoadingMessage, value); }
        }

        public string ConnectedEthernetCCM
        {
            get { return GetValue(c => c.ConnectedEthernetCCM); }
            set { SetValue(c => c.ConnectedEthernetCCM, value); }
        }

        public bool SaveMatchFiles
        {
            get { return GetValue(c => c.SaveMatchFiles); }
            set { SetValue(c => c.SaveMatchFiles, value); }
        }

        /// <summary>
        /// Static and not stored through GetValue/SetValue, so the value is shared by every
        /// instance of this view model and is not part of the per-instance bindable values.
        /// </summary>
        public static bool AutoSync { get; set; }

        /// <summary>
        /// The extra selector given to SetValue names SelectedSyncMode, the property computed from
        /// this flag, which has no stored value of its own.
        /// </summary>
        public bool ManualDeviceSync
        {
            get { return GetValue(c => c.ManualDeviceSync); }
            set { SetValue(c => c.ManualDeviceSync, value, c => c.SelectedSyncMode); }
        }

        public List<EnumDisplay<SyncMode>> AvailableSyncModes
        {
            get { return GetValue(c => c.AvailableSyncModes); }
            set { SetValue(c => c.AvailableSyncModes, value); }
        }

        /// <summary>
        /// Has no storage: it maps the flag both ways. Setting Manual stores true and reads back
        /// Manual; setting Rfid stores false and reads back Rfid.
        /// </summary>
        public SyncMode SelectedSyncMode
        {
            get
            {
                return ManualDeviceSync ? SyncMode.Manual : SyncMode.Rfid;
            }

            set
            {
                ManualDeviceSync = value == SyncMode.Manual;
            }
        }

        public ICommand ClearTargetScoresCommand
        {
            get { return GetValue(c => c.ClearTargetScoresCommand); }
            set { SetValue(c => c.ClearTargetScoresCommand, value); }
        }

        public SettingStatus ClearTargetStatus
        {
            get { return GetValue(c => c.ClearTargetStatus); }
            set { SetValue(c => c.ClearTargetStatus, value); }
        }

        /// <summary>
        /// Negative input is stored as its absolute value, for example -5 becomes 5, and is copied
        /// to DamageUtility at once. Math.Abs throws OverflowException for int.MinValue, so that
        /// input is not stored.
        /// </summary>
        public int RespawnBoxDelaySeconds
        {
            get { return GetValue(c => c.RespawnBoxDelaySeconds); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.RespawnBoxDelaySeconds , val);
                DamageUtility.RespawnBoxDelaySeconds = val;
            }
        }

        /// <summary>
        /// Same rule as RespawnBoxDelaySeconds: -250 is stored and pushed to DamageUtility as 250.
        /// </summary>
        public int AfterDamageInvulnerabilityMilliseconds
        {
            get { return GetValue(c => c.AfterDamageInvulnerabilityMilliseconds); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.AfterDamageInvulnerabilityMilliseconds, val);
                DamageUtility.AfterDamageInvulnerabilityMilliseconds = val;
            }
        }

        /// <summary>
        /// Kept non-negative through Math.Abs and copied straight into DamageUtility, like the
        /// other timing values.
        /// </summary>
        public int AutoShootPeriodMedic
        {
            get { return GetValue(c => c.AutoShootPeriodMedic); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.AutoShootPeriodMedic, val);
                DamageUtility.AutoShootPeriodMedic = val;
            }
        }

        public int AutoShootPeriodZombie
        {
            get { return GetValue(c => c.AutoShootPeriodZombie); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.AutoShootPeriodZombie, val);
                DamageUtility.AutoShootPeriodZombie = val;
            }
        }
        
        /// <summary>
        /// Short damage values are kept non-negative: -12 becomes 12. Math.Abs(short) throws
        /// OverflowException for -32768, which has no positive short counterpart.
        /// </summary>
        public short M4StandardDamage
        {
            get { return GetValue(c => c.M4StandardDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.M4StandardDamage, val);
                DamageUtility.M4StandardDamage = val;
            }
        }

        public short M4HeavyDamage
        {
            get { return GetValue(c => c.M4HeavyDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.M4HeavyDamage, val);
                DamageUtility.M4HeavyDamage = val;
            }
        }

        public short M4LightDamage
        {
            get { return GetValue(c => c.M4LightDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.M4LightDamage, val);
                DamageUtility.M4LightDamage = val;
            }
        }

        public short M4MediumDamage
        {
            get { return GetValue(c => c.M4MediumDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.M4MediumDamage, val);
                DamageUtility.M4MediumDamage = val;
            }
        }

        public short M4SniperDamage
        {
            get { return GetValue(c => c.M4SniperDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.M4SniperDamage, val);
                DamageUtility.M4SniperDamage = val;
            }
        }

        public short CalnoNexDamage
        {
            get { return GetValue(c => c.CalnoNexDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.CalnoNexDamage, val);
                DamageUtility.CalnoNexDamage = val;
            }
        }

        /// <summary>
        /// Unlike most damage values this one is forced negative through GetNegativeValue: 15 and
        /// -15 both become -15, and 0 stays 0. The negative value is what gets saved and copied to
        /// DamageUtility.
        /// </summary>
        public short CalnoNexMedicDamage
        {
            get { return GetValue(c => c.CalnoNexMedicDamage); }
            set
            {
                var val = GetNegativeValue(value);
                SetValue(c => c.CalnoNexMedicDamage, val);
                DamageUtility.CalnoNexMedicDamage = val;
            }
        }

        public short PistolDamage
        {
            get { return GetValue(c => c.PistolDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.PistolDamage, val);
                DamageUtility.PistolDamage = val;
            }
        }

        public short HeadbandZombieDamage
        {
            get { return GetValue(c => c.HeadbandZombieDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.HeadbandZombieDamage, val);
                DamageUtility.HeadbandZombieDamage = val;
            }
        }

        /// <summary>
        /// Forced negative the same way as CalnoNexMedicDamage: 20 becomes -20.
        /// </summary>
        public short HeadbandMedicDamage
        {
            get { return GetValue(c => c.HeadbandMedicDamage); }
            set
            {
                var val = GetNegativeValue(value);
                SetValue(c => c.HeadbandMedicDamage, val);
                DamageUtility.HeadbandMedicDamage = val;
            }
        }

        public short HeroBlastCommandoDamage
        {
            get { return GetValue(c => c.HeroBlastCommandoDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.HeroBlastCommandoDamage, val);
                DamageUtility.HeroBlastCommandoDamage = val;
            }
        }

        public short HeroBlastTitanDamage
        {
            get { return GetValue(c => c.HeroBlastTitanDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.HeroBlastTitanDamage, val);
                DamageUtility.HeroBlastTitanDamage = val;
            }
        }

        /// <summary>
        /// Unlike CalnoNexMedicDamage and HeadbandMedicDamage, this medic value goes through
        /// Math.Abs and is kept non-negative.
        /// </summary>
        public short HeroBlastMedicDamage
        {
            get { return GetValue(c => c.HeroBlastMedicDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.HeroBlastMedicDamage, val);
                DamageUtility.HeroBlastMedicDamage = val;
            }
        }

        public short HeroBlastStandardDamage
        {
            get { return GetValue(c => c.HeroBlastStandardDamage); }
            set
            {
                var val = Math.Abs(value);
                SetValue(c => c.HeroBlastStandardDamage, val);
                DamageUtility.HeroBlastStandardDamage = val;
            }
        }

        public ICommand ResetDamageToDefaultsCommand
        {
            get { return GetValue(c => c.ResetDamageToDefaultsCommand); }
            set { SetValue(c => c.ResetDamageToDefaultsCommand, value); }
        }

        public bool DisplayFakeHeartRate
        {
            get { return GetValue(c => c.DisplayFakeHeartRate); }
            set { SetValue(c => c.DisplayFakeHeartRate, value); }
        }

        /// <summary>
        /// The setter does not limit the range; only LoadSystemInformation replaces values outside
        /// 10 to 30 with 25.
        /// </summary>
        public double EntryReaderAntennaPower
        {
            get { return GetValue(c => c.EntryReaderAntennaPower); }
            set { SetValue(c => c.EntryReaderAntennaPower, value); }
        }

        public double ExitReaderAntennaPower
        {
            get { return GetValue(c => c.ExitReaderAntennaPower); }
            set { SetValue(c => c.ExitReaderAntennaPower, value); }
        }

        public EnumDisplay<GunOutputMode>[] AvailableGunOutputModes
        {
            get { return GetValue(c => c.AvailableGunOutputModes); }
            set { SetValue(c => c.AvailableGunOutputModes, value);}
        }

        public GunOutputMode SelectedGunOutputMode
        {
            get { return GetValue(c => c.SelectedGunOutputMode); }
            set { SetValue(c => c.SelectedGunOutputMode, value); }
        }

        public bool AllowPlayerPicturesDownload
        {
            get { return GetValue(c => c.AllowPlayerPicturesDownload); }
            set { SetValue(c => c.AllowPlayerPicturesDownload, value); }
        }

        /// <summary>
        /// The extra selector names GameModeConfigurationChanged, which is computed from this value
        /// and the loaded baseline.
        /// </summary>
        public GameModeConfiguration GameModeConfiguration
        {
            get { return GetValue(c => c.GameModeConfiguration); }
            set { SetValue(c => c.GameModeConfiguration, value, c => c.GameModeConfigurationChanged); }
        }

        /// <summary>
        /// Compares the current value with the one captured at load: true as soon as the user picks
        /// a different mode, and false again if they pick the original one.
        /// </summary>
        public bool GameModeConfigurationChanged => GameModeConfiguration != _startingGameModeConfiguration;

        public List<EnumDisplay<GameModeConfiguration>> AvailableGameModeConfigurations
        {
            get { return GetValue(c => c.AvailableGameModeConfigurations); }
            set { SetValue(c => c.AvailableGameModeConfigurations, value); }
        }

        public List<EnumDisplay<DisplayResourceType>> AvailableDisplayResourceTypes
        {
            get { return GetValue(c => c.AvailableDisplayResourceTypes); }
            set { SetValue(c => c.AvailableDisplayResourceTypes, value); }
        }

        public DisplayResourceType SelectedDisplayResourceType
        {
            get { return GetValue(c => c.SelectedDisplayResourceType); }
            set { SetValue(c => c.SelectedDisplayResourceType, value); }
        }

        /// <summary>
        /// Filled and emptied only through ClearAndAddRangeOnUi and ClearOnUi, so bindings keep the
        /// same collection instance.
        /// </summary>
        public ObservableCollection<ITcpDeviceFindResult> DeviceSelectionCollection
        {
            get { return GetValue(c => c.DeviceSelectionCollection); }
            set { SetValue(c => c.DeviceSelectionCollection, value); }
        }

        /// <summary>
        /// Guards ShowDeviceSelection against a second open selection and gates
        /// StopDeviceSelectionCommand.
        /// </summary>
        public bool IsSelectingDevice
        {
            get { return GetValue(c => c.IsSelectingDevice); }
            set { SetValue(c => c.IsSelectingDevice, value); }
        }

        public ITcpDeviceFindResult SelectedDevice
        {
            get { return GetValue(c => c.SelectedDevice); }
            set { SetValue(c => c.SelectedDevice, value); }
        }

        public ICommand StopDeviceSelectionCommand
        {
            get { return GetValue(c => c.StopDeviceSelectionCommand); }
            set { SetValue(c => c.StopDeviceSelectionCommand, value); }
        }

        #endregion

        #region Methods

        // Save the user's settings if they navigate away from this page
        public override void PageUnloaded()
        {
            // The base handling runs first, then the settings are saved, so every exit from the
            // page persists the current values.
            base.PageUnloaded();

            SaveSystemInformation();
        }

        /// <summary>
        /// Starts from the currently stored SystemInformation and overwrites only the fields this
        /// page manages, so any other stored fields keep their values.
        /// </summary>
        private void SaveSystemInformation()
        {
            var systemInformation = SystemInformationService.GetSystemInformation();

            systemInformation.InfraredBankType = SelectedInfraredBankValue;
            systemInformation.EntryRfidHostname = EntryReaderName;
            systemInformation.ExitRfidHostname = ExitReaderName;
            
            systemInformation.SaveMatchFiles = SaveMatchFiles;

            systemInformation.AutoSync = AutoSync;

            // Need to make sure that when we change the language the changes are saved
            systemInformation.ApplicationLanguage = SelectedApplicationLanguage;

            // Save the user's selection for the auto sync mode
            systemInformation.ManualDeviceSync = ManualDeviceSync;

            // Save the heart rate visibility
            systemInformation.DisplayFakeHeartRate = DisplayFakeHeartRate;

            // Save the Entry and Exit Reader variables
            systemInformation.EnterAntennaPower = EntryReaderAntennaPower;
            // These are saved as they stand; the 10 to 30 check runs only when loading.
            systemInformation.ExitAntennaPower = ExitReaderAntennaPower;

            systemInformation.SelectedGunOutputMode = SelectedGunOutputMode;
            systemInformation.AllowPlayerPicturesDownload = AllowPlayerPicturesDownload;
            systemInformation.GameModeConfiguration = GameModeConfiguration;
            systemInformation.DisplayResourceType = SelectedDisplayResourceType;

            // Save the damage attributes
            systemInformation.RespawnBoxDelaySeconds = RespawnBoxDelaySeconds;
            systemInformation.AfterDamageInvulnerabilityMilliseconds = AfterDamageInvulnerabilityMilliseconds;
            systemInformation.AutoShootPeriodMedic = AutoShootPeriodMedic;
            systemInformation.AutoShootPeriodZombie = AutoShootPeriodZombie;

            systemInformation.PistolDamage = PistolDamage;
            systemInformation.M4StandardDamage = M4StandardDamage;
            systemInformation.M4LightDamage = M4LightDamage;
            systemInformation.M4MediumDamage = M4MediumDamage;
            systemInformation.M4HeavyDamage = M4HeavyDamage;
            systemInformation.M4SniperDamage = M4SniperDamage;

            systemInformation.CalnoNexDamage = CalnoNexDamage;
            systemInformation.CalnoNexMedicDamage = CalnoNexMedicDamage;

            systemInformation.HeroBlastCommandoDamage = HeroBlastCommandoDamage;
            systemInformation.HeroBlastMedicDamage = HeroBlastMedicDamage;
            systemInformation.HeroBlastStandardDamage = HeroBlastStandardDamage;
            systemInformation.HeroBlastTitanDamage = HeroBlastTitanDamage;

            systemInformation.HeadbandZombieDamage = HeadbandZombieDamage;
            systemInformation.HeadbandMedicDamage = HeadbandMedicDamage;

            // Saved before the event is published, so subscribers receive the same object that was
            // just persisted.
            SystemInformationService.SaveSystemInformation(systemInformation);

            OnSystemInformationChanged(systemInformation);
        }

        /// <summary>
        /// Runs from the constructor and goes through the property setters, so loading also writes
        /// the damage and timing values into DamageUtility and sets LanguageChanged, which the
        /// constructor then resets.
        /// </summary>
        private void LoadSystemInformation()
        {
            var systemInformation = SystemInformationService.GetSystemInformation();

            SelectedInfraredBankValue = systemInformation.InfraredBankType;
            EntryReaderName = systemInformation.EntryRfidHostname;
            ExitReaderName = systemInformation.ExitRfidHostname;

            SaveMatchFiles = systemInformation.SaveMatchFiles;

            AutoSync = systemInformation.AutoSync;
            SelectedApplicationLanguage = systemInformation.ApplicationLanguage;

            ManualDeviceSync = systemInformation.ManualDeviceSync;

            DisplayFakeHeartRate = systemInformation.DisplayFakeHeartRate;

            AllowPlayerPicturesDownload = systemInformation.AllowPlayerPicturesDownload;
            // The property is set before the baseline field, so while the setter runs the baseline
            // still holds its previous value.
            GameModeConfiguration = systemInformation.GameModeConfiguration;
            _startingGameModeConfiguration = systemInformation.GameModeConfiguration;

            SelectedGunOutputMode = systemInformation.SelectedGunOutputMode;

            SelectedDisplayResourceType = systemInformation.DisplayResourceType;

            EntryReaderAntennaPower = systemInformation.EnterAntennaPower;

            // Values outside 10 to 30 fall back to 25: a stored 5, 0 or 31 loads as 25, and 10 or
            // 30 load unchanged.
            if (EntryReaderAntennaPower < 10 || EntryReaderAntennaPower > 30)
                EntryReaderAntennaPower = 25;

            ExitReaderAntennaPower = systemInformation.ExitAntennaPower;

            if (ExitReaderAntennaPower < 10 || ExitReaderAntennaPower > 30)
                ExitReaderAntennaPower = 25;

            // Loading through the setters normalizes signs: a stored -3 loads as 3, and a stored
            // medic value of 10 for CalnoNexMedicDamage or HeadbandMedicDamage loads as -10.
            RespawnBoxDelaySeconds = systemInformation.RespawnBoxDelaySeconds;
            AfterDamageInvulnerabilityMilliseconds = systemInformation.AfterDamageInvulnerabilityMilliseconds;

            AutoShootPeriodMedic = systemInformation.AutoShootPeriodMedic;
            AutoShootPeriodZombie = systemInformation.AutoShootPeriodZombie;

            PistolDamage = systemInformation.PistolDamage;
            M4LightDamage = systemInformation.M4LightDamage;
            M4MediumDamage = systemInformation.M4MediumDamage;
            M4HeavyDamage = systemInformation.M4HeavyDamage;
            M4SniperDamage = systemInformation.M4SniperDamage;
            M4StandardDamage = systemInformation.M4StandardDamage;

            CalnoNexDamage = systemInformation.CalnoNexDamage;
            CalnoNexMedicDamage = systemInformation.CalnoNexMedicDamage;
            HeroBlastCommandoDamage = systemInformation.HeroBlastCommandoDamage;
            HeroBlastTitanDamage = systemInformation.HeroBlastTitanDamage;
            HeroBlastMedicDamage = systemInformation.HeroBlastMedicDamage;
            HeroBlastStandardDamage = systemInformation.HeroBlastStandardDamage;
            HeadbandZombieDamage = systemInformation.HeadbandZombieDamage;
            HeadbandMedicDamage = systemInformation.HeadbandMedicDamage;
        }

        /// <summary>
        /// Publishes the saved object with this view model as the sender on the EventHub.
        /// </summary>
        private void OnSystemInformationChanged(SystemInformation systemInformation)
        {
            var systemInformationChangedEventArgs = new SystemInformationChangedEventArgs(this, systemInformation);

            EventHub.Publish(systemInformationChangedEventArgs);
        }

        /// <summary>
        /// OpenPort decides the status: true gives Loaded, false gives Error. The error dialog,
        /// showing the message and stack trace, appears only when the communicator exposes an
        /// Error. A successful test leaves the port open until ForceEntryConnectionClose closes it.
        /// </summary>
        private void TestEntryReader()
        {
            if (EntryRfidCommunicator.OpenPort())
                EntryReaderStatus = SettingStatus.Loaded;
            else
                EntryReaderStatus = SettingStatus.Error;

            if (EntryReaderStatus == SettingStatus.Error && EntryRfidCommunicator.Error != null)
                Container.GetObject<IMessageBoxService>().Show(string.Format("{0}\n{1}", EntryRfidCommunicator.Error.Message, EntryRfidCommunicator.Error.StackTrace), "RFID Error", CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error);
        }

        /// <summary>
        /// Same flow as TestEntryReader, applied to the exit reader and ExitReaderStatus.
        /// </summary>
        private void TestExitReader()
        {
            if (ExitRfidCommunicator.OpenPort())
                ExitReaderStatus = SettingStatus.Loaded;
            else
                ExitReaderStatus = SettingStatus.Error;

            if (ExitReaderStatus == SettingStatus.Error && ExitRfidCommunicator.Error != null)
                Container.GetObject<IMessageBoxService>().Show(string.Format("{0}\n{1}", ExitRfidCommunicator.Error.Message, ExitRfidCommunicator.Error.StackTrace), "RFID Error", CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error);
        }

        /// <summary>
        /// The status goes back to Idle before closing is attempted, so it reads Idle even if
        /// ClosePort throws; the exception is shown in a dialog instead of being rethrown.
        /// </summary>
        private void ForceEntryConnectionClose()
        {
            EntryReaderStatus = SettingStatus.Idle;

            try
            {
                EntryRfidCommunicator.ClosePort();
            }
            catch (Exception e)
            {
                Container.GetObject<IMessageBoxService>().Show(string.Format("{0}\n{1}", e.Message, e.StackTrace), "RFID Error", CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same as ForceEntryConnectionClose, for the exit reader.
        /// </summary>
        private void ForceExitConnectionClose()
        {
            ExitReaderStatus = SettingStatus.Idle;

            try
            {
                ExitRfidCommunicator.ClosePort();
            }
            catch (Exception e)
            {
                Container.GetObject<IMessageBoxService>().Show(string.Format("{0}\n{1}", e.Message, e.StackTrace), "RFID Error", CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The Idle check stops a second run while one is already in progress, as a direct call
        /// could bypass the command's CanExecute.
        /// </summary>
        private void ClearTargetScores()
        {
            if (ClearTargetStatus == SettingStatus.Idle)
                return;

            ClearTargetStatus = SettingStatus.Idle;

            // Deletion runs on a thread pool thread. Status goes back to Loaded only after the
            // delete and the TargetScoresClearedEventArgs publish, then FireCanExecuteChanged
            // re-evaluates ClearTargetScoresCommand so it becomes enabled again.
            ThreadPool.QueueUserWorkItem(state =>
            {
                TargetService.DeleteAllMatches();

                EventHub.Publish(new TargetScoresClearedEventArgs(this));

                ClearTargetStatus = SettingStatus.Loaded;

                RelayCommand.FireCanExecuteChanged();
            });
        }

        /// <summary>
        /// async void, so every exception must be handled here; the catch shows a detailed error,
        /// and the finally returns FindEthernetCcmsStatus to Loaded on every path, including the
        /// early returns.
        /// </summary>
        private async void FindEthernetCcms()
        {
            try
            {
                // Idle disables FindEthernetCcmsCommand during the await, and LoadingMessage
                // supplies the text shown meanwhile.
                FindEthernetCcmsStatus = SettingStatus.Idle;
                LoadingMessage = DisplayResources.AttemptingToConnect;

                var devices = await TcpDeviceFinder.FindDevices(DeviceType.EthernetCcm);
                // A null or empty result shows a not-found message and ends the search; the
                // finally block still re-enables the command.
                if (devices == null || !devices.Any())
                {
                    Container.GetObject<IMessageBoxService>().ShowMessage(DisplayResources.NoEthernetCcmWasFound, DisplayResources.Error, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error);
                    return;
                }

                // Answering Yes opens the list and returns; the user then confirms through
                // StopDeviceSelectionCommand, which calls SetEthernetCcm with SelectedDevice.
                if (Container.GetObject<IMessageBoxService>().ShowMessage(DisplayResources.ThereIsMoreThanOneEthernetCcm, DisplayResources.MultipleEthernetCcmsFound, CustomMessageBoxButtons.YesNo, CustomMessageBoxImage.Asterisk) == CustomMessageBoxResult.Yes)
                {
                    ShowDeviceSelection(devices, SetEthernetCcm);
                    return;
                }

                // Reuses the result if it is already an array, so the sequence is not enumerated
                // more than once.
                var tcpDeviceFindResults = devices as ITcpDeviceFindResult[] ?? devices.ToArray();
                ShowDeviceSelection(tcpDeviceFindResults, SetEthernetCcm);

                // On No, the first device is chosen and confirmed at once:
                // StopDeviceSelection(true) calls SetEthernetCcm with it and empties the list.
                SelectedDevice = tcpDeviceFindResults.FirstOrDefault();
                StopDeviceSelection(true);
            }
            catch (Exception e)
            {
                Container.GetObject<IMessageBoxService>().ShowError(DisplayResources.ThereWasAnErrorFindingYourCcm, "Error", e.ToStringDetailed(), "TalroDor.Windows.ViewModels.SettingsPageViewModel.FindEthernetCcms");
            }
            finally
            {
                FindEthernetCcmsStatus = SettingStatus.Loaded;
            }
        }

        /// <summary>
        /// The communicator is opened first because the bridge-mode queries that follow talk
        /// through it.
        /// </summary>
        private void SetEthernetCcm(ITcpDeviceFindResult tcpDeviceFindResult)
        {
            tcpDeviceFindResult.TcpCommunicator.Open();

            // The CCM's zigbee address comes from its bridge-mode replies (none when a reply is
            // missing), its application version from the find; CommandCenterHail is the type the
            // update page gives a TCP CCM's settings to.
            var zigbee = new PelbeNo.IO.Ports.Services.ZigbeeBridgeModeService(tcpDeviceFindResult.TcpCommunicator).RetrieveAllZigbeeInformation();
            // info is null only when the zigbee query returned nothing; in that case the method
            // returns before anything is registered, displayed or published.
            var info = zigbee == null ? null : new PelbeNo.IO.Ports.UsbDevice.Utility.CustomDeviceInformation
            {
                DeviceType = DeviceType.CommandCenterHail, SoftwareVersion = tcpDeviceFindResult.ApplicationVersion, Address = zigbee.Address, Channel = zigbee.Channel
            };
            if (info == null)
                return;

            // Shown as the host name followed by the MAC address in parentheses.
            ConnectedEthernetCCM = "{0} ({1})".FormatWith(tcpDeviceFindResult.TcpCommunicator.HostName, tcpDeviceFindResult.MacAddress);
            // Send the CCM Communicator over to the zigbee commands
            SerialCommandCenterModuleManager.Instance.AddCcm(tcpDeviceFindResult.TcpCommunicator);

            // Manually push the status of the psuedo ping
            DevicePinger.UpdateCcmStatus(true, info.Address);

            // Also push out an event to notify the system tray indicator
            EventHub.Publish(new CCMConnectionChangedEventArgs(true, info.Address, tcpDeviceFindResult.TcpCommunicator));

            // Navigate to the update device firmware page to check for firmware updates on the brand new connection
            var vm = new UpdateDevicePageViewModel(info, tcpDeviceFindResult.TcpCommunicator);
            // Navigation is published last, after the CCM is registered, its ping status is set
            // and the connection event is sent.
            EventHub.Publish(new PageNavigationEventArgs(this, vm));
        }

        /// <summary>
        /// Returns without changes if a selection is already open, so the first caller's list and
        /// callback stay in place. FireCanExecuteChanged re-evaluates StopDeviceSelectionCommand
        /// once IsSelectingDevice is true.
        /// </summary>
        private void ShowDeviceSelection(IEnumerable<ITcpDeviceFindResult> devices, Action<ITcpDeviceFindResult> callback)
        {
            if (IsSelectingDevice)
                return;

            IsSelectingDevice = true;
            _deviceSelectionCallback = callback;

            DeviceSelectionCollection.ClearAndAddRangeOnUi(devices);

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Cancelling with false only hides the selection, leaving the list and SelectedDevice as
        /// they were. Confirming with true passes SelectedDevice to the stored callback before
        /// clearing both, so the callback sees the choice.
        /// </summary>
        private void StopDeviceSelection(bool confirmed)
        {
            IsSelectingDevice = false;

            if (!confirmed)
                return;

            _deviceSelectionCallback(SelectedDevice);
            SelectedDevice = null;

            DeviceSelectionCollection.ClearOnUi();
        }

        /// <summary>
        /// DamageUtility.ResetSettings restores its defaults, then each property is set from them.
        /// That runs the setters, which apply their sign rules and write the values back into
        /// DamageUtility, so a positive default for a medic value that goes through
        /// GetNegativeValue ends up negative in both places.
        /// </summary>
        private void ResetDamageToDefaults()
        {
            DamageUtility.ResetSettings();

            PistolDamage = DamageUtility.PistolDamage;

            M4LightDamage = DamageUtility.M4LightDamage;
            M4MediumDamage = DamageUtility.M4MediumDamage;
            M4HeavyDamage = DamageUtility.M4HeavyDamage;
            M4SniperDamage = DamageUtility.M4SniperDamage;
            M4StandardDamage = DamageUtility.M4StandardDamage;

            CalnoNexDamage = DamageUtility.CalnoNexDamage;
            CalnoNexMedicDamage = DamageUtility.CalnoNexMedicDamage;

            HeroBlastCommandoDamage = DamageUtility.HeroBlastCommandoDamage;
            HeroBlastTitanDamage = DamageUtility.HeroBlastTitanDamage;
            HeroBlastMedicDamage = DamageUtility.HeroBlastMedicDamage;
            HeroBlastStandardDamage = DamageUtility.HeroBlastStandardDamage;

            HeadbandZombieDamage = DamageUtility.HeadbandZombieDamage;
            HeadbandMedicDamage = DamageUtility.HeadbandMedicDamage;

            RespawnBoxDelaySeconds = DamageUtility.RespawnBoxDelaySeconds;
            AfterDamageInvulnerabilityMilliseconds = DamageUtility.AfterDamageInvulnerabilityMilliseconds;
            AutoShootPeriodMedic = DamageUtility.AutoShootPeriodMedic;
            AutoShootPeriodZombie = DamageUtility.AutoShootPeriodZombie;
        }

        /// <summary>
        /// Returns minus the absolute value: 7 gives -7, -7 stays -7 and 0 stays 0. Math.Abs throws
        /// OverflowException for -32768.
        /// </summary>
        private short GetNegativeValue(short value)
        {
            return (short)(-(Math.Abs(value)));
        }
        #endregion
    }
}
