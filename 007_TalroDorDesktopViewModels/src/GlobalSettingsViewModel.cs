/*
 * Backs a global settings page by holding bindable copies of system-wide options.
 * LoadSystemInformation copies them in from a SystemInformation record and UpdateSystemInformation
 * writes them back out; a separate pair of methods handles a computer's name and hardware details.
 * The constructor fills the option lists used by pickers, creates the auto-sync command and queues
 * a thread-pool scan for installed printers. Many options are gated by the "ZombieMode" license
 * feature, read through HasAccess: when it is off, both load and update force those options to
 * off, zero, Disabled or the no-printer entry. Some setters have side effects beyond storing their
 * value, such as swapping style dictionaries, updating DamageUtility statics or flagging a
 * restart.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Helpers;
using TalroDor.Common.Services;
using TalroDor.Data;
using SystemInformation = TalroDor.Data.SystemInformation;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Interfaces;
using NAudio.CoreAudioApi;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
	public class GlobalSettingsViewModel : IceSubPageViewModel<GlobalSettingsViewModel>
	{
		#region Properties

		private ISystemInformationService SystemInformationService { get; set; }

		public ObservableCollection<IIceSubPageViewModel> SubPages
		{
			get => GetValue(c => c.SubPages);
			set => SetValue(c => c.SubPages, value);
		}

		public override string DisplayName => DisplayResources.GlobalSettings;

		public List<EnumDisplay<ApplicationLanguage>> AvailableLanguages
		{
			get => GetValue(c => c.AvailableLanguages);
			set => SetValue(c => c.AvailableLanguages, value);
		}

		public List<EnumDisplay<ClockSettingType>> AvailableClockSettings
		{
			get => GetValue(c => c.AvailableClockSettings);
			set => SetValue(c => c.AvailableClockSettings, value);
		}

		/// <summary>
		/// Re-queries the license provider on every read. It gates death streak, game mode, extra
		/// device count, respawn protection, gun announcer, both auto-printer names and spreadsheet
		/// export in LoadSystemInformation and UpdateSystemInformation.
		/// </summary>
		public bool HasAccess => LicenseProvider.IsFeatureEnabled("ZombieMode");

		public bool HasGunAnnouncer => LicenseProvider.IsFeatureEnabled("GunAnnouncer");

		public string ComputerName
		{
			get => GetValue(c => c.ComputerName);
			set => SetValue(c => c.ComputerName, value);
		}

		/// <summary>
		/// Any assignment sets LanguageChanged, including the one made by LoadSystemInformation and
		/// one that repeats the current value.
		/// </summary>
		public ApplicationLanguage ApplicationLanguage
		{
			get => GetValue(c => c.ApplicationLanguage);
			set
			{
				SetValue(c => c.ApplicationLanguage, value);
				LanguageChanged = true;
			}
		}

		public ClockSettingType ClockSettingType
		{
			get => GetValue(c => c.ClockSettingType);
			set => SetValue(c => c.ClockSettingType, value);
		}

		/// <summary>
		/// True only while LoadSystemInformation copies stored values in, so that loading a game
		/// mode is not treated as a user change.
		/// </summary>
		private bool _isLoadingDefaults = false;

		public bool LanguageChanged
		{
			get => GetValue(c => c.LanguageChanged);
			set => SetValue(c => c.LanguageChanged, value);
		}

		public bool AutoSync
		{
			get => GetValue(c => c.AutoSync);
			set => SetValue(c => c.AutoSync, value);
		}

		public bool DisplayFakeHeartRate
		{
			get => GetValue(c => c.DisplayFakeHeartRate);
			set => SetValue(c => c.DisplayFakeHeartRate, value);
		}

		public bool EnableDeathStreak
		{
			get => GetValue(c => c.EnableDeathStreak);
			set => SetValue(c => c.EnableDeathStreak, value);
		}

		public EnumDisplay<GunOutputMode>[] AvailableGunOutputModes
		{
			get => GetValue(c => AvailableGunOutputModes);
			set => SetValue(c => c.AvailableGunOutputModes, value);
		}

		public GunOutputMode GunOutputMode
		{
			get => GetValue(c => GunOutputMode);
			set => SetValue(c => c.GunOutputMode, value);
		}

		public List<EnumDisplay<GameModeConfiguration>> AvailableGameModeConfigurations
		{
			get => GetValue(c => AvailableGameModeConfigurations);
			set => SetValue(c => c.AvailableGameModeConfigurations, value);
		}

		public GameModeConfiguration GameModeConfiguration
		{
			get => GetValue(c => c.GameModeConfiguration);
			set
			{
				// A change made outside loading marks that a restart is needed; nothing in this
				// class clears IceRestartRequired again.
				SetValue(c => c.GameModeConfiguration, value);
				if (!_isLoadingDefaults)
					IceRestartRequired = true;
			}
		}

		/// <summary>
		/// Each key is an audio endpoint ID and each value is its display text; the default-device
		/// entry has a null key.
		/// </summary>
		public IList<KeyValuePair<string, string>> AvailableSoundOutputDevices
		{
			get => GetValue(c => c.AvailableSoundOutputDevices);
			set => SetValue(c => c.AvailableSoundOutputDevices, value);
		}

		public string SoundOutputDeviceId
		{
			get => GetValue(c => c.SoundOutputDeviceId);
			set => SetValue(c => c.SoundOutputDeviceId, value);
		}

		public IList<KeyValuePair<string, int>> AvailableExtraDeviceLoadSettings
		{
			get => GetValue(c => c.AvailableExtraDeviceLoadSettings);
			set => SetValue(c => c.AvailableExtraDeviceLoadSettings, value);
		}

		public List<EnumDisplay<LocalIdRange>> AvailableGunIdRangeSettings
		{
			get => GetValue(c => AvailableGunIdRangeSettings);
			set => SetValue(c => c.AvailableGunIdRangeSettings, value);
		}

		public List<EnumDisplay<LedModeType>> AvailableLedModes
		{
			get => GetValue(c => AvailableLedModes);
			set => SetValue(c => c.AvailableLedModes, value);
		}

		public bool IceRestartRequired
		{
			get => GetValue(c => IceRestartRequired);
			set => SetValue(c => c.IceRestartRequired, value);
		}

		public DisplayResourceType DisplayResourceType
		{
			get => GetValue(c => DisplayResourceType);
			set => SetValue(c => c.DisplayResourceType, value);
		}

		public List<EnumDisplay<DisplayResourceType>> AvailableDisplayResourceTypes
		{
			get => GetValue(c => AvailableDisplayResourceTypes);
			set => SetValue(c => c.AvailableDisplayResourceTypes, value);
		}

		public List<EnumDisplay<MainPageBackgroundType>> AvailableMainPageBackgroundImages
		{
			get => GetValue(c => AvailableMainPageBackgroundImages);
			set => SetValue(c => c.AvailableMainPageBackgroundImages, value);
		}

		public MainPageBackgroundType MainPageBackgroundType
		{
			get => GetValue(c => c.MainPageBackgroundType);
			set
			{
				SetValue(c => c.MainPageBackgroundType, value);
				// Derives high-visibility styling from the background choice. For example,
				// choosing HighVisibility merges the style dictionary, and choosing any other
				// background removes it.
				HighVisibilityMode = value == MainPageBackgroundType.HighVisibility;
			}
		}

		public bool SaveMatchXml
		{
			get => GetValue(c => c.SaveMatchXml);
			set => SetValue(c => c.SaveMatchXml, value);
		}

		/// <summary>
		/// Private, and applies its value straight to the application's merged resource
		/// dictionaries, matching entries by a Source that contains "HighVisibility.xaml".
		/// </summary>
		private bool HighVisibilityMode
		{
			get => GetValue(c => c.HighVisibilityMode);
			set
			{
				SetValue(c => c.HighVisibilityMode, value);
				if (HighVisibilityMode)
				{
					// The Any check keeps repeated true assignments from merging the same
					// dictionary twice.
					if (!Application.Current.Resources.MergedDictionaries.Any(x => x.Source.OriginalString.Contains("HighVisibility.xaml")))
						Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/TalroDor.Desktop;component/Styles/HighVisibility.xaml", UriKind.RelativeOrAbsolute) });
				}
				else
				{
					// ToArray materialises the matches before removal, so the dictionary list is
					// not modified while it is being enumerated; every matching entry is removed.
					var toRemove = Application.Current.Resources.MergedDictionaries.Where(x => x.Source.OriginalString.Contains("HighVisibility.xaml")).ToArray();
					Application.Current.Resources.MergedDictionaries.RemoveRange(toRemove);
				}
			}
		}

		public List<EnumDisplay<InfraredBankType>> AvailableInfraredBankValues
		{
			get => GetValue(c => c.AvailableInfraredBankValues);
			set => SetValue(c => c.AvailableInfraredBankValues, value);
		}

		public InfraredBankType InfraredBankValue
		{
			get => GetValue(c => c.InfraredBankValue);
			set => SetValue(c => c.InfraredBankValue, value);
		}

		public int ExtraDeviceLoadCount
		{
			get => GetValue(c => c.ExtraDeviceLoadCount);
			set => SetValue(c => c.ExtraDeviceLoadCount, value);
		}

		public LocalIdRange GunIdRange
		{
			get => GetValue(c => c.GunIdRange);
			set => SetValue(c => c.GunIdRange, value);
		}

		public ICommand ToggleAutoSyncCommand
		{
			get => GetValue(c => c.ToggleAutoSyncCommand);
			set => SetValue(c => c.ToggleAutoSyncCommand, value);
		}

		public bool RespawnProtectionEnabled
		{
			get => GetValue(c => c.RespawnProtectionEnabled);
			set => SetValue(c => c.RespawnProtectionEnabled, value);
		}

		public bool AutomaticRespawnPodEnabled
		{
			get => GetValue(c => c.AutomaticRespawnPodEnabled);
			set => SetValue(c => c.AutomaticRespawnPodEnabled, value);
		}

		public bool GunAnnouncerEnabled
		{
			get => GetValue(c => c.GunAnnouncerEnabled);
			set => SetValue(c => c.GunAnnouncerEnabled, value);
		}

		public bool HideMissionRules
		{
			get => GetValue(c => c.HideMissionRules);
			set => SetValue(c => c.HideMissionRules, value);
		}

		/// <summary>
		/// Filled by FindPrinters on a thread-pool thread and by LoadSystemInformation on the
		/// caller's thread, so both can touch it; each of them clears it and then adds a no-printer
		/// entry first.
		/// </summary>
		public ConcurrentObservableCollection<string> PrinterNames { get; set; }

		public string SelectedAutoMissionSummaryPrinter
		{
			// These printer and paper accessors pass expressions over AutoPrinterPageViewModel
			// members to the generic GetValue and SetValue, rather than expressions over this
			// type.
			get => GetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoMissionSummaryPrinter);
			set => SetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoMissionSummaryPrinter, value);
		}

		public string SelectedAutoTradTagPlayerPrinter
		{
			get => GetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoTradTagPlayerPrinter);
			set => SetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoTradTagPlayerPrinter, value);
		}

		public PaperSize SelectedMissionSummaryPaperSize
		{
			get => GetValue<AutoPrinterPageViewModel, PaperSize>(c => c.SelectedMissionSummaryPaperSize);
			set => SetValue<AutoPrinterPageViewModel, PaperSize>(c => c.SelectedMissionSummaryPaperSize, value);
		}

		public PaperSize SelectedTraditionalPaperSize
		{
			// The constructor sets this to EightHalfByEleven, and neither LoadSystemInformation
			// nor UpdateSystemInformation touches it.
			get => GetValue(c => c.SelectedTraditionalPaperSize);
			set => SetValue(c => c.SelectedTraditionalPaperSize, value);
		}

		public List<EnumDisplay<PaperSize>> AvailablePaperSizes
		{
			get => GetValue<AutoPrinterPageViewModel, List<EnumDisplay<PaperSize>>>(c => AvailablePaperSizes);
			set => SetValue<AutoPrinterPageViewModel, List<EnumDisplay<PaperSize>>>(c => c.AvailablePaperSizes, value);
		}

		public LedModeType LedModeType
		{
			get => GetValue(c => c.LedModeType);
			set => SetValue(c => c.LedModeType, value);
		}

		public int RespawnBoxDelaySeconds
		{
			get => GetValue(c => c.RespawnBoxDelaySeconds);
			set
			{
				// Stores the magnitude, so -5 becomes 5. Math.Abs throws OverflowException for
				// int.MinValue before anything is stored.
				var val = Math.Abs(value);
				SetValue(c => c.RespawnBoxDelaySeconds, val);
				// Pushed into the static DamageUtility at once, so damage logic sees the new delay
				// without waiting for UpdateSystemInformation.
				DamageUtility.RespawnBoxDelaySeconds = val;
			}
		}

		public int AfterDamageInvulnerabilityMilliseconds
		{
			get => GetValue(c => c.AfterDamageInvulnerabilityMilliseconds);
			set
			{
				// Same handling as RespawnBoxDelaySeconds: a negative input such as -250 is stored
				// and published as 250.
				var val = Math.Abs(value);
				SetValue(c => c.AfterDamageInvulnerabilityMilliseconds, val);
				DamageUtility.AfterDamageInvulnerabilityMilliseconds = val;
			}
		}

		public DeviceHealthLoadingMode DeviceHealthLoadingMode
		{
			get => GetValue(c => c.DeviceHealthLoadingMode);
			set => SetValue(c => c.DeviceHealthLoadingMode, value);
		}

		public bool ExportMatchSpreadsheet
		{
			get => GetValue(c => c.ExportMatchSpreadsheet);
			set => SetValue(c => c.ExportMatchSpreadsheet, value);
		}

		public bool CanChangeExportMatchSpreadsheet
		{
			get => GetValue(c => c.CanChangeExportMatchSpreadsheet);
			// LoadSystemInformation sets this to HasAccess, so the export option is editable only
			// while the license feature is on.
			set => SetValue(c => c.CanChangeExportMatchSpreadsheet, value);
		}

		public List<EnumDisplay<DeviceHealthLoadingMode>> AvailableDeviceHealthLoadingModes { get; set; }

		public bool IsAutoPrintingEnabled => LicenseProvider.IsFeatureEnabled("PrintCompletedMatch");

		#endregion

		#region Constructors

		/// <summary>
		/// InitializeCollections must run before the printer scan is queued, because it creates
		/// PrinterNames, which FindPrinters clears and fills. The scan is queued, so printer
		/// enumeration does not block construction.
		/// </summary>
		public GlobalSettingsViewModel()
		{
			SubPages = new ObservableCollection<IIceSubPageViewModel>();
			SystemInformationService = Container.GetObject<ISystemInformationService>();
			SelectedTraditionalPaperSize = PaperSize.EightHalfByEleven;
			InitializeCollections();
			ToggleAutoSyncCommand = new RelayCommand(ToggleAutoSync);
			ThreadPool.QueueUserWorkItem(x => FindPrinters());
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Writes into the caller's object rather than returning a new one. Example: with HasAccess
		/// false and ExtraDeviceLoadCount 3, the record receives 0, GameModeConfiguration.Disabled
		/// and NoPrinterDisplay for both printers, whatever the page shows.
		/// </summary>
		public void UpdateSystemInformation(SystemInformation systemInformation)
		{
			systemInformation.InfraredBankType = InfraredBankValue;
			systemInformation.SaveMatchFiles = SaveMatchXml;
			systemInformation.AutoSync = AutoSync;
			systemInformation.ApplicationLanguage = ApplicationLanguage;
			// The two-valued clock picker maps to a single flag, and only TwentyFourHours yields
			// true.
			systemInformation.EnableTwentyFourHours = ClockSettingType == ClockSettingType.TwentyFourHours;
			systemInformation.DisplayFakeHeartRate = DisplayFakeHeartRate;
			systemInformation.EnableDeathStreak = HasAccess && EnableDeathStreak;
			systemInformation.GameModeConfiguration = HasAccess ? GameModeConfiguration : GameModeConfiguration.Disabled;
			systemInformation.SelectedGunOutputMode = GunOutputMode;
			systemInformation.DisplayResourceType = DisplayResourceType;
			systemInformation.SoundOutputDeviceId = SoundOutputDeviceId;
			systemInformation.MainPageBackgroundType = MainPageBackgroundType;
			systemInformation.ExtraDeviceLoadCount = HasAccess ? ExtraDeviceLoadCount : 0;
			systemInformation.LocalIdRange = GunIdRange;
			systemInformation.HighVisibilityMode = HighVisibilityMode;
			systemInformation.RespawnProtectionEnabled = HasAccess && RespawnProtectionEnabled;
			systemInformation.AutomaticRespawnPodEnabled = AutomaticRespawnPodEnabled;
			systemInformation.GunAnnouncerEnabled = HasAccess && GunAnnouncerEnabled;
			systemInformation.HideMissionRules = HideMissionRules;
			systemInformation.LedModeType = LedModeType;
			systemInformation.AutoMissionSummaryPrinterName = HasAccess ? SelectedAutoMissionSummaryPrinter : AutoPrinterPageViewModel.NoPrinterDisplay;
			systemInformation.AutoMissionSummaryPaperSize = SelectedMissionSummaryPaperSize;
			systemInformation.AutoTradTagPrinterName = HasAccess ? SelectedAutoTradTagPlayerPrinter : AutoPrinterPageViewModel.NoPrinterDisplay;
			systemInformation.RespawnBoxDelaySeconds = RespawnBoxDelaySeconds;
			systemInformation.AfterDamageInvulnerabilityMilliseconds = AfterDamageInvulnerabilityMilliseconds;
			systemInformation.DeviceHealthLoadingMode = DeviceHealthLoadingMode;
			systemInformation.ExportMatchSpreadsheet = ExportMatchSpreadsheet;
		}

		/// <summary>
		/// Rebuilds the printer list before restoring selections, so the stored printer names can
		/// match entries in it. An enumeration failure is swallowed and leaves only the no-printer
		/// entry.
		/// </summary>
		public void LoadSystemInformation(SystemInformation systemInformation)
		{
			PrinterNames.Clear();
			PrinterNames.Add(AutoPrinterPageViewModel.NoPrinterDisplay);
			try
			{
				foreach (var printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
					PrinterNames.Add(printer?.ToString());
			}
			catch
			{

			}

			// Every assignment between here and the reset runs with loading flagged, so
			// GameModeConfiguration does not set IceRestartRequired for the loaded value.
			_isLoadingDefaults = true;
			InfraredBankValue = systemInformation.InfraredBankType;
			SaveMatchXml = systemInformation.SaveMatchFiles;
			AutoSync = systemInformation.AutoSync;
			// This assignment also sets LanguageChanged, even though the value comes from storage.
			ApplicationLanguage = systemInformation.ApplicationLanguage;
			ClockSettingType = systemInformation.EnableTwentyFourHours ? ClockSettingType.TwentyFourHours : ClockSettingType.TwelveHours;
			DisplayFakeHeartRate = systemInformation.DisplayFakeHeartRate;
			EnableDeathStreak = HasAccess && systemInformation.EnableDeathStreak;
			GameModeConfiguration = HasAccess ? systemInformation.GameModeConfiguration : GameModeConfiguration.Disabled;
			GunOutputMode = systemInformation.SelectedGunOutputMode;
			DisplayResourceType = systemInformation.DisplayResourceType;
			SoundOutputDeviceId = systemInformation.SoundOutputDeviceId;
			// MainPageBackgroundType first derives HighVisibilityMode from the background; the
			// assignment a few lines later then overwrites it with the stored flag, so the stored
			// flag decides the merged styles.
			MainPageBackgroundType = systemInformation.MainPageBackgroundType;
			ExtraDeviceLoadCount = HasAccess ? systemInformation.ExtraDeviceLoadCount : 0;
			GunIdRange = systemInformation.LocalIdRange;
			HighVisibilityMode = systemInformation.HighVisibilityMode;
			RespawnProtectionEnabled = HasAccess && systemInformation.RespawnProtectionEnabled;
			AutomaticRespawnPodEnabled = systemInformation.AutomaticRespawnPodEnabled;
			HideMissionRules = systemInformation.HideMissionRules;
			GunAnnouncerEnabled = HasAccess && systemInformation.GunAnnouncerEnabled;
			LedModeType = systemInformation.LedModeType;
			// A null or empty stored name, or HasAccess being off, falls back to NoPrinterDisplay.
			SelectedAutoMissionSummaryPrinter = HasAccess && !string.IsNullOrEmpty(systemInformation.AutoMissionSummaryPrinterName) ? systemInformation.AutoMissionSummaryPrinterName : AutoPrinterPageViewModel.NoPrinterDisplay;
			SelectedAutoTradTagPlayerPrinter = HasAccess && !string.IsNullOrEmpty(systemInformation.AutoTradTagPrinterName) ? systemInformation.AutoTradTagPrinterName : AutoPrinterPageViewModel.NoPrinterDisplay;
			SelectedMissionSummaryPaperSize = systemInformation.AutoMissionSummaryPaperSize;
			RespawnBoxDelaySeconds = systemInformation.RespawnBoxDelaySeconds;
			AfterDamageInvulnerabilityMilliseconds = systemInformation.AfterDamageInvulnerabilityMilliseconds;
			DeviceHealthLoadingMode = systemInformation.DeviceHealthLoadingMode;
			ExportMatchSpreadsheet = HasAccess && systemInformation.ExportMatchSpreadsheet;
			CanChangeExportMatchSpreadsheet = HasAccess;
			_isLoadingDefaults = false;
		}

		/// <summary>
		/// A null computer leaves ComputerName null.
		/// </summary>
		public void LoadComputerSettings(FacilityComputerSettings computer)
		{
			ComputerName = computer?.Name;
		}

		/// <summary>
		/// The name is written outside the try, so it is saved even when the hardware query fails.
		/// A failure there is swallowed and leaves the hardware fields as they were; a null
		/// computer throws at the first line.
		/// </summary>
		public void UpdateComputerSettings(FacilityComputerSettings computer)
		{
			computer.Name = ComputerName;
			try
			{
				var info = SystemInformationHelper.GetSystemInformation();
				computer.WindowsVersion = info.WindowsVersion;
				computer.InstalledRAM = info.InstalledRAM;
				// Graphics card names are joined into one string, so "A" and "B" are stored as "A
				// | B".
				computer.GraphicsCards = string.Join(" | ", info.GraphicsCards);
				computer.Processor = info.Processor;
				computer.Storage = info.Storage;
			}
			catch
			{
				//do nothing.
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Fills every option list once, at construction, so devices or printers added later do not
		/// appear in these lists until a new instance is created. The exception is PrinterNames,
		/// which FindPrinters and LoadSystemInformation refill.
		/// </summary>
		private void InitializeCollections()
		{
			AvailableGunOutputModes = new[]
			{
				new EnumDisplay<GunOutputMode>(GunOutputMode.Computer),
				new EnumDisplay<GunOutputMode>(GunOutputMode.Serial),
				new EnumDisplay<GunOutputMode>(GunOutputMode.Logic),
				new EnumDisplay<GunOutputMode>(GunOutputMode.IR_S1World),
				new EnumDisplay<GunOutputMode>(GunOutputMode.IR_Quest)
			};

			// Lists only active render (output) endpoints, each keyed by its endpoint ID.
			AvailableSoundOutputDevices = new MMDeviceEnumerator().EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active).Select(x => new KeyValuePair<string, string>(x.ID, x.FriendlyName)).ToList();
			AvailableSoundOutputDevices.Add(new KeyValuePair<string, string>(null, "Default Output Device"));
			// The default entry is sorted under "_", which places it ahead of device names that
			// begin with a letter or digit; the devices themselves are ordered by friendly name. A
			// device whose name is exactly "Default Output Device" would share that sort key.
			AvailableSoundOutputDevices = AvailableSoundOutputDevices.OrderBy(x => x.Value == "Default Output Device" ? "_" : x.Value).ToList();

			AvailableInfraredBankValues = InfraredBankTypeUtility.AvailableValues;

			AvailableLanguages = ApplicationLanguageExtensions.AvailableValues;

			AvailableClockSettings = EnumDisplay<ClockSettingType>.ToList();

			AvailableGameModeConfigurations = EnumDisplay<GameModeConfiguration>.ToList();

			AvailableDisplayResourceTypes = EnumDisplay<DisplayResourceType>.ToList();

			AvailableMainPageBackgroundImages = EnumDisplay<MainPageBackgroundType>.ToList();

			// Range(0, 5) yields the counts 0 to 4, each labelled with its own digit, for example
			// "3" paired with 3.
			AvailableExtraDeviceLoadSettings = Enumerable.Range(0, 5).Select(x => new KeyValuePair<string, int>(x.ToString(), x)).ToList();
			AvailableGunIdRangeSettings = EnumDisplay<LocalIdRange>.ToList();
			AvailableLedModes = EnumDisplay<LedModeType>.ToList();


			// Created here so that the queued FindPrinters call and LoadSystemInformation both
			// find the collection already in place.
			PrinterNames = new ConcurrentObservableCollection<string>();

			AvailablePaperSizes = EnumDisplay<PaperSize>.ToList();

			AvailableDeviceHealthLoadingModes = EnumDisplay<DeviceHealthLoadingMode>.ToList();
		}

		/// <summary>
		/// Publishes the value AutoSync holds when the command runs; the command itself never
		/// changes AutoSync.
		/// </summary>
		private void ToggleAutoSync(object obj)
		{
			EventHub.Publish(new AutoSyncChangedEventArgs(this, AutoSync));
		}

		/// <summary>
		/// Runs on a thread-pool thread. The first entry is the localised "None" text wrapped in
		/// dashes.
		/// </summary>
		private void FindPrinters()
		{
			var none = "-- " + DisplayResources.None + " --";
			PrinterNames.Clear();
			PrinterNames.Add(none);

			// Any failure while enumerating printers is swallowed, which leaves the list holding
			// only the none entry plus any printers added before the failure.
			try
			{
				foreach (var printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
					PrinterNames.Add(printer.ToString());
			}
			catch
			{

			}
		}

		#endregion
	}
}
