/*
 * Defines the entity type for application-wide settings: UI and game mode choices, per-weapon
 * damage and magazine values, and lighting, sound, printer and phone connection settings.
 * Properties marked NotMapped are not stored as columns. The rest are plain auto-properties whose
 * defaults are the type defaults, except for the two Valkyrie values.
 */
using TalroDor.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
	public class SystemInformation
	{
		/// <summary>
		/// Assigns a fresh Guid so a new instance has a key before it is saved; a loader that sets
		/// Id afterwards replaces it.
		/// </summary>
		public SystemInformation()
		{
			Id = Guid.NewGuid();
		}

		[Key]
		public Guid Id { get; set; }

		/// <summary>
		/// Enum properties start at their zero member and strings at null until set.
		/// </summary>
		public TargetGameMode TargetGameMode { get; set; }
		public TargetMatchLevel TargetMatchLevel { get; set; }
		public InfraredBankType InfraredBankType { get; set; }
		public ApplicationLanguage ApplicationLanguage { get; set; }
		public bool SaveMatchFiles { get; set; }
		public bool AutoSync { get; set; }
		public Views LastViewType { get; set; }
		/// <summary>
		/// These three ids are nullable, so an unset one reads as null rather than Guid.Empty.
		/// </summary>
		public Guid? LastGameModeId { get; set; }
		public Guid? LastCustomGameModeId { get; set; }
		public Guid? LastHighVolumeGameModeId { get; set; }
		public bool DisplayFakeHeartRate { get; set; }
		public GunOutputMode SelectedGunOutputMode { get; set; }
		public bool AllowPlayerPicturesDownload { get; set; }
		public GameModeConfiguration GameModeConfiguration { get; set; }
		public DisplayResourceType DisplayResourceType { get; set; } 
		public int AfterDamageInvulnerabilityMilliseconds { get; set; }
		public int RespawnBoxDelaySeconds { get; set; }
		public int AutoShootPeriodMedic { get; set; }
		public int AutoShootPeriodZombie { get; set; }
		/// <summary>
		/// These are the only properties with initializers: a new instance starts with 50 here and
		/// its negative, -50, for the medic variant, while every other damage value starts at 0.
		/// </summary>
		public short ValkyrieDamage { get; set; } = 50;
		public short ValkyrieMedicDamage { get; set; } = -50;

		/// <summary>
		/// Damage values are shorts, so each must lie between -32768 and 32767.
		/// </summary>
		public short PistolDamage { get; set; }
		public short M4LightDamage { get; set; }
		public short M4MediumDamage { get; set; }
		public short M4HeavyDamage { get; set; }
		public short M4SniperDamage { get; set; }
		public short M4StandardDamage { get; set; }
		public short SmgStandardDamage { get; set; }

		/// <summary>
		/// Magazine sizes are shorts too, so 0 is the starting value until one is set.
		/// </summary>
		public short SmgMagazineSize { get; set; }
		public ReloadMode SmgReloadMode { get; set; }
		public short CalnoNexDamage { get; set; }
		public short CalnoNexMedicDamage { get; set; }
		public short HeroBlastCommandoDamage { get; set; }
		public short HeroBlastTitanDamage { get; set; }
		public short HeroBlastMedicDamage { get; set; }
		public short HeroBlastStandardDamage { get; set; }
		public short HeadbandZombieDamage { get; set; }
		public short HeadbandMedicDamage { get; set; }
		public short InvictusStandardDamage { get; set; }
		public short InvictusTitanDamage { get; set; }
		public short InvictusCommandoDamage { get; set; }
		public short InvictusMedicDamage { get; set; }
		public short InvictusMagazineSize { get; set; }
		public bool InvictusShieldEnabled { get; set; } 
		public bool InvictusFlashlightEnabled { get; set; } 
		public TriggerEffectMode InvictusHalfTriggerEffectMode { get; set; }
		public TriggerEffectMode InvictusGripTriggerEffectMode { get; set; }

		public short IrShotgunLEDDamage { get; set; }
		public short IrShotgunLaserDamage { get; set; }
		public short IrShotgunMagazineSize { get; set; }
		public bool IrShotgunSlamFireEnabled { get; set; }
		public short IrSawDamage { get; set; }

		public MatchSetupMode LastMatchSetupMode { get; set; }
		public GameModeCategory LastGameModeCategory { get; set; }
		public GameModeType LastGameModeType { get; set; }
		public MainPageBackgroundType MainPageBackgroundType { get; set; }
		public bool EnableDeathStreak { get; set; }
		public short ServerHealAmount { get; set; }
		public short ServerDamageAmount { get; set; } 
		/// <summary>
		/// MAC and IP addresses are kept as free strings; nothing here checks their format.
		/// </summary>
		public string LightingControllerMacAddress { get; set; }
		public string LightingControllerManualIpAddress { get; set; }
		public string SoundOutputDeviceId { get; set; }
		public short ZigbeeMyAddress { get; set; }
		public int ExtraDeviceLoadCount { get; set; }
		public LocalIdRange LocalIdRange { get; set; }
		public bool HighVisibilityMode { get; set; }
		public bool RespawnProtectionEnabled { get; set; }
		public LedModeType LedModeType { get; set; }
		public string AutoMissionSummaryPrinterName { get; set; }
		public PaperSize AutoMissionSummaryPaperSize { get; set; }
		public string AutoTradTagPrinterName { get; set; }

		public DeviceType LastEquipmentAssignmentDeviceTypeFilter { get; set; }

		public bool EnableTwentyFourHours { get; set; }

		public string PhoneConnectionPassword { get; set; }

		public bool GunAnnouncerEnabled { get; set; }
		public bool HideMissionRules { get; set; }
		public DeviceHealthLoadingMode DeviceHealthLoadingMode { get; set; }
		public bool ExportMatchSpreadsheet { get; set; }
		public bool AutomaticRespawnPodEnabled { get; set; }

		// The older program's RFID gate and sync settings: Migration2 moved the antenna power to each
		// ArmoryDevice and Migration4 dropped ManualDeviceSync, so these are not stored.
		[NotMapped]
		public string EntryRfidHostname { get; set; }
		[NotMapped]
		public string ExitRfidHostname { get; set; }
		/// <summary>
		/// A NotMapped value survives only while a caller keeps this instance; a reloaded entity
		/// starts with null, 0.0 or false for all six.
		/// </summary>
		[NotMapped]
		public double EnterAntennaPower { get; set; }
		[NotMapped]
		public double ExitAntennaPower { get; set; }
		[NotMapped]
		public bool ManualDeviceSync { get; set; }
		// No column either: the older program offers its tutorials again at each start.
		[NotMapped]
		public bool WatchedTutorials { get; set; }

		/// <summary>
		/// No column holds a schema version, so the data library's own version stands for it.
		/// </summary>
		[NotMapped]
		public string Version => typeof(SystemInformation).Assembly.GetName().Version.ToString();
	}
}
