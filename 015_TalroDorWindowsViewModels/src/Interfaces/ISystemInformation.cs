/*
 * Holds application-wide settings as read-write properties. They cover the version, language and
 * target game options, the RFID entry and exit hostnames and antenna power, and sync flags. They
 * also hold the last view and game mode ids, timing values for invulnerability, the respawn box
 * and auto-shoot, and a damage value for each weapon and role kind. ISystemInformationService
 * reads and saves it as a whole.
 */
using System;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ISystemInformation
    {
        string Version { get; set; }

        TargetGameMode TargetGameMode { get; set; }

        TargetMatchLevel TargetMatchLevel { get; set; }

        InfraredBankType InfraredBankType { get; set; }

        ApplicationLanguage ApplicationLanguage { get; set; }

        bool WatchedTutorials { get; set; }

        string EntryRfidHostname { get; set; }

        string ExitRfidHostname { get; set; }

        bool SaveMatchFiles { get; set; }

        int RankedHealth { get; set; }

        bool AutoSync { get; set; }

        bool ManualDeviceSync { get; set; }

        Views LastViewType { get; set; }

        /// <summary>
        /// These ids are nullable, so each of the three last-used game mode slots may be empty.
        /// </summary>
        Guid? LastGameModeId { get; set; }

        Guid? LastCustomGameModeId { get; set; }

        Guid? LastHighVolumeGameModeId { get; set; }

        bool DisplayFakeHeartRate { get; set; }

        double EnterAntennaPower { get; set; }

        double ExitAntennaPower { get; set; }

        GunOutputMode SelectedGunOutputMode { get; set; }

        bool AllowPlayerPicturesDownload { get; set; }

        GameModeConfiguration GameModeConfiguration { get; set; }

        DisplayResourceType DisplayResourceType { get; set; }

        /// <summary>
        /// This value is in milliseconds while RespawnBoxDelaySeconds is in seconds, so convert
        /// before comparing the two.
        /// </summary>
        int AfterDamageInvulnerabilityMilliseconds { get; set; }

        int RespawnBoxDelaySeconds { get; set; }

        int AutoShootPeriodMedic { get; set; }

        int AutoShootPeriodZombie { get; set; }

        /// <summary>
        /// The damage values are shorts, so each must stay within -32768 to 32767.
        /// </summary>
        short PistolDamage { get; set; }

        short M4LightDamage { get; set; }

        short M4MediumDamage { get; set; }

        short M4HeavyDamage { get; set; }

        short M4SniperDamage { get; set; }

        short M4StandardDamage { get; set; }

        short CalnoNexDamage { get; set; }

        short CalnoNexMedicDamage { get; set; }

        short HeroBlastCommandoDamage { get; set; }

        short HeroBlastTitanDamage { get; set; }

        short HeroBlastMedicDamage { get; set; }

        short HeroBlastStandardDamage { get; set; }

        short HeadbandZombieDamage { get; set; }

        short HeadbandMedicDamage { get; set; }
    }
}
