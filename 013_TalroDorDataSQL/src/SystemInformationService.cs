/*
 * Keeps the application's settings in one SystemInformation row, read and written through
 * IceContext with a new context for each call. GetSystemInformation returns the first row. When
 * the table is empty it first inserts and saves a default-constructed row, so a row exists from
 * then on. SaveSystemInformation loads that row into a fresh context, copies the caller's values
 * onto it property by property, and saves. The two methods share no in-memory state and meet only
 * through the database, and SaveSystemInformation needs a row that a prior GetSystemInformation
 * call guarantees.
 */
using TalroDor.Data.Services;
using System.Linq;

namespace TalroDor.Data.SQL
{
    /// <summary>
    /// Each method opens and disposes its own IceContext, so no entity stays tracked between calls.
    /// </summary>
    public class SystemInformationService : ISystemInformationService
    {
        /// <summary>
        /// Returns the settings row, creating it on first use. The object handed back is detached
        /// once its context is disposed, so edits to it reach the database only by passing it to
        /// SaveSystemInformation.
        /// </summary>
        public SystemInformation GetSystemInformation()
        {
            using (var iceContext = new IceContext())
            {
                // FirstOrDefault without an ordering takes whichever row the query yields first,
                // which is the only row under the single-row use this class sets up.
                var systemInformation = iceContext.SystemInformations.FirstOrDefault();

                // An empty table, such as in a fresh database, gets a row carrying whatever
                // defaults the SystemInformation type itself gives its properties.
                if (systemInformation == null)
                {
                    systemInformation = new SystemInformation();
                    iceContext.SystemInformations.Add(systemInformation);
                    // The row is saved at once so it exists for later calls; otherwise
                    // SaveSystemInformation, which reads with First, would throw on the
                    // still-empty table.
                    iceContext.SaveChanges();
                }

                return systemInformation;
            }
        }

        /// <summary>
        /// Overwrites the stored settings with the values of newSystemInformation. The argument is
        /// never attached to the context, so it may be the detached object from
        /// GetSystemInformation or any new instance.
        /// </summary>
        public void SaveSystemInformation(SystemInformation newSystemInformation)
        {
            using (var iceContext = new IceContext())
            {
                // First throws InvalidOperationException when the table has no row, so
                // GetSystemInformation must have run at least once against this database before
                // this call.
                var systemInformation = iceContext.SystemInformations.First();

                // Values are copied onto the entity tracked by this context, so the update goes to
                // the stored row and its key stays unchanged. A property added to
                // SystemInformation is not persisted here unless a matching assignment is added to
                // this list.
                systemInformation.LastCustomGameModeId = newSystemInformation.LastCustomGameModeId;
                systemInformation.LastGameModeId = newSystemInformation.LastGameModeId;
                systemInformation.LastHighVolumeGameModeId = newSystemInformation.LastHighVolumeGameModeId;
                systemInformation.TargetGameMode = newSystemInformation.TargetGameMode;
                systemInformation.TargetMatchLevel = newSystemInformation.TargetMatchLevel;
                systemInformation.InfraredBankType = newSystemInformation.InfraredBankType;
                systemInformation.AutoSync = newSystemInformation.AutoSync;
                systemInformation.ApplicationLanguage = newSystemInformation.ApplicationLanguage;
                systemInformation.EnableTwentyFourHours = newSystemInformation.EnableTwentyFourHours;
                systemInformation.LastViewType = newSystemInformation.LastViewType;
                systemInformation.SelectedGunOutputMode = newSystemInformation.SelectedGunOutputMode;
                systemInformation.AllowPlayerPicturesDownload = newSystemInformation.AllowPlayerPicturesDownload;
                systemInformation.DisplayFakeHeartRate = newSystemInformation.DisplayFakeHeartRate;
                systemInformation.GameModeConfiguration = newSystemInformation.GameModeConfiguration;
                systemInformation.DisplayResourceType = newSystemInformation.DisplayResourceType;
                systemInformation.SaveMatchFiles = newSystemInformation.SaveMatchFiles;
                systemInformation.EnableDeathStreak = newSystemInformation.EnableDeathStreak;
                systemInformation.MainPageBackgroundType = newSystemInformation.MainPageBackgroundType;
                systemInformation.ExtraDeviceLoadCount = newSystemInformation.ExtraDeviceLoadCount;
                systemInformation.LocalIdRange = newSystemInformation.LocalIdRange;
                systemInformation.HighVisibilityMode = newSystemInformation.HighVisibilityMode;
                systemInformation.AutoMissionSummaryPaperSize = newSystemInformation.AutoMissionSummaryPaperSize;
                systemInformation.AutoMissionSummaryPrinterName = newSystemInformation.AutoMissionSummaryPrinterName;
                systemInformation.AutoTradTagPrinterName = newSystemInformation.AutoTradTagPrinterName;
                systemInformation.LastEquipmentAssignmentDeviceTypeFilter = newSystemInformation.LastEquipmentAssignmentDeviceTypeFilter;
                systemInformation.RespawnBoxDelaySeconds = newSystemInformation.RespawnBoxDelaySeconds;
                systemInformation.AfterDamageInvulnerabilityMilliseconds = newSystemInformation.AfterDamageInvulnerabilityMilliseconds;
                systemInformation.AutoShootPeriodMedic = newSystemInformation.AutoShootPeriodMedic;
                systemInformation.AutoShootPeriodZombie = newSystemInformation.AutoShootPeriodZombie;
                systemInformation.PistolDamage = newSystemInformation.PistolDamage;
                systemInformation.M4LightDamage = newSystemInformation.M4LightDamage;
                systemInformation.M4MediumDamage = newSystemInformation.M4MediumDamage;
                systemInformation.M4HeavyDamage = newSystemInformation.M4HeavyDamage;
                systemInformation.M4SniperDamage = newSystemInformation.M4SniperDamage;
                systemInformation.M4StandardDamage = newSystemInformation.M4StandardDamage;
                systemInformation.SmgStandardDamage = newSystemInformation.SmgStandardDamage;
                systemInformation.SmgMagazineSize = newSystemInformation.SmgMagazineSize;
                systemInformation.SmgReloadMode = newSystemInformation.SmgReloadMode;
                systemInformation.CalnoNexDamage = newSystemInformation.CalnoNexDamage;
                systemInformation.CalnoNexMedicDamage = newSystemInformation.CalnoNexMedicDamage;
                systemInformation.ValkyrieDamage = newSystemInformation.ValkyrieDamage;
                systemInformation.ValkyrieMedicDamage = newSystemInformation.ValkyrieMedicDamage;
                systemInformation.HeroBlastCommandoDamage = newSystemInformation.HeroBlastCommandoDamage;
                systemInformation.HeroBlastTitanDamage = newSystemInformation.HeroBlastTitanDamage;
                systemInformation.HeroBlastMedicDamage = newSystemInformation.HeroBlastMedicDamage;
                systemInformation.HeroBlastStandardDamage = newSystemInformation.HeroBlastStandardDamage;
                systemInformation.HeadbandZombieDamage = newSystemInformation.HeadbandZombieDamage;
                systemInformation.HeadbandMedicDamage = newSystemInformation.HeadbandMedicDamage;
                systemInformation.InvictusStandardDamage = newSystemInformation.InvictusStandardDamage;
                systemInformation.InvictusTitanDamage = newSystemInformation.InvictusTitanDamage;
                systemInformation.InvictusCommandoDamage = newSystemInformation.InvictusCommandoDamage;
                systemInformation.InvictusMedicDamage = newSystemInformation.InvictusMedicDamage;
                systemInformation.InvictusFlashlightEnabled = newSystemInformation.InvictusFlashlightEnabled;
                systemInformation.InvictusShieldEnabled = newSystemInformation.InvictusShieldEnabled;
                systemInformation.InvictusGripTriggerEffectMode = newSystemInformation.InvictusGripTriggerEffectMode;
                systemInformation.InvictusHalfTriggerEffectMode = newSystemInformation.InvictusHalfTriggerEffectMode;
                systemInformation.InvictusMagazineSize = newSystemInformation.InvictusMagazineSize;
                systemInformation.IrShotgunLEDDamage = newSystemInformation.IrShotgunLEDDamage;
                systemInformation.IrShotgunLaserDamage = newSystemInformation.IrShotgunLaserDamage;
                systemInformation.IrShotgunMagazineSize = newSystemInformation.IrShotgunMagazineSize;
                systemInformation.IrShotgunSlamFireEnabled = newSystemInformation.IrShotgunSlamFireEnabled;
                systemInformation.IrSawDamage = newSystemInformation.IrSawDamage;
                systemInformation.LastGameModeCategory = newSystemInformation.LastGameModeCategory;
                systemInformation.LastGameModeType = newSystemInformation.LastGameModeType;
                systemInformation.LastMatchSetupMode = newSystemInformation.LastMatchSetupMode;
                systemInformation.ServerDamageAmount = newSystemInformation.ServerDamageAmount;
                systemInformation.ServerHealAmount = newSystemInformation.ServerHealAmount;
                systemInformation.LightingControllerMacAddress = newSystemInformation.LightingControllerMacAddress;
                systemInformation.LightingControllerManualIpAddress = newSystemInformation.LightingControllerManualIpAddress;
                systemInformation.SoundOutputDeviceId = newSystemInformation.SoundOutputDeviceId;
                systemInformation.ZigbeeMyAddress = newSystemInformation.ZigbeeMyAddress;
                systemInformation.PhoneConnectionPassword = newSystemInformation.PhoneConnectionPassword;
                systemInformation.RespawnProtectionEnabled = newSystemInformation.RespawnProtectionEnabled;
                systemInformation.AutomaticRespawnPodEnabled = newSystemInformation.AutomaticRespawnPodEnabled;
                systemInformation.LedModeType = newSystemInformation.LedModeType;
                systemInformation.GunAnnouncerEnabled = newSystemInformation.GunAnnouncerEnabled;
                systemInformation.HideMissionRules = newSystemInformation.HideMissionRules;
                systemInformation.DeviceHealthLoadingMode = newSystemInformation.DeviceHealthLoadingMode;
                systemInformation.ExportMatchSpreadsheet = newSystemInformation.ExportMatchSpreadsheet;
                // Nothing copied above reaches the database until this single SaveChanges, which
                // writes the tracked row's changes in one call.
                iceContext.SaveChanges();
            }
        }
    }
}
