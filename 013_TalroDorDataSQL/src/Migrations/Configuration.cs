/*
 * Sets up Entity Framework migrations for IceContext and seeds default rows into empty tables.
 * Seed adds one SystemInformation row of default settings when none exists. When no game mode
 * exists, it adds one editable custom game mode with two teams, each holding one role. Each block
 * checks only its own table, so rows already present, even edited ones, are never overwritten.
 * Seed only adds to the context, and EF saves the changes after Seed returns.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using TalroDor.Common.Enums;
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using PelbeNo.Common.Enums;

    internal sealed class Configuration : DbMigrationsConfiguration<IceContext>
    {
        public Configuration()
        {
            // Schema changes come only from the explicit migration classes. EF will not alter the
            // schema by itself to match the model.
            AutomaticMigrationsEnabled = false;
        }

        /// <summary>
        /// EF runs Seed after applying migrations on every database update, so both blocks must
        /// stay guarded or each update would add duplicate rows.
        /// </summary>
        protected override void Seed(IceContext context)
        {
            // Add information on first load of the database.
            if (!context.SystemInformations.Any())
            {
                // SelectedGunOutputMode combines four GunOutputMode flags with bitwise OR, so all
                // four modes start out selected.
                context.SystemInformations.Add(new SystemInformation     // DEFAULT VALUES
                {
                    InfraredBankType = InfraredBankType.SecondaryBankLoggingOn,
                    ApplicationLanguage = ApplicationLanguage.English,
                    SaveMatchFiles = false,
                    AutoSync = true,
                    DisplayFakeHeartRate = false,
                    SelectedGunOutputMode = GunOutputMode.GRIP_6DOF | GunOutputMode.TRIGGER_2DOF | GunOutputMode.HALF_TRIGGER_1DOF | GunOutputMode.NECK_6DOF,
                    AllowPlayerPicturesDownload = true,
                    GameModeConfiguration = GameModeConfiguration.Standard,
                    DisplayResourceType = DisplayResourceType.Game,
                    AfterDamageInvulnerabilityMilliseconds = 100,
                    RespawnBoxDelaySeconds = 3,
                    AutoShootPeriodMedic = 250,
                    AutoShootPeriodZombie = 250,
                    PistolDamage = 50,
                    M4LightDamage = 34,
                    M4MediumDamage = 15,
                    M4HeavyDamage = 20,
                    M4SniperDamage = 100,
                    M4StandardDamage = 50,
                    SmgStandardDamage = 50,
                    SmgMagazineSize = 30,
                    SmgReloadMode = ReloadMode.NO_RELOAD_REAL_MAGAZINE,
                    CalnoNexDamage = 50,
                    CalnoNexMedicDamage = -50,
                    HeroBlastCommandoDamage = 20,
                    HeroBlastTitanDamage = 100,
                    HeroBlastMedicDamage = -20,
                    HeroBlastStandardDamage = 25,
                    InvictusStandardDamage = 25,
                    InvictusTitanDamage = 100,
                    InvictusCommandoDamage = 20,
                    InvictusMedicDamage = -20,
                    InvictusMagazineSize = 30,       // Default invictus magazine size
                    InvictusShieldEnabled = true,    // Default invictus shield enabled
                    InvictusFlashlightEnabled = true,// Default invictus flashlight enabled
                    InvictusGripTriggerEffectMode = TriggerEffectMode.PULSE_A,
                    InvictusHalfTriggerEffectMode = TriggerEffectMode.KICKBACK_RETENTION,
                    // Ir shotgun default values
                    IrShotgunLEDDamage = 100,
                    IrShotgunLaserDamage = 25,
                    IrShotgunMagazineSize = 5,
                    // Ir saw default values
                    IrSawDamage = 25,

                    HeadbandZombieDamage = 100,
                    HeadbandMedicDamage = -50,

                    ServerHealAmount = -25,
                    ServerDamageAmount = 50
                });
            }

            // Add information on first load of the database.
            if (!context.GameModes.Any())
            {
                // The Id is not set in this initializer. The teams below copy gameMode.Id as it
                // stands at this point, and each role copies its team's Id the same way.
                var gameMode = new GameMode     // Default game mode
                {
                    Name = "Custom Tactical",
                    CanEdit = true,
                    MatchDuration = 300,
                    MatchCountDown = 5,
                    WinningMode = WinningMode.LastTeamStanding,
                    FriendlyFire = false,
                    Type = GameModeType.Standard,
                    Category = GameModeCategory.Custom,
                    ShowTeamName = true,
                    Description = "Custom Game Mode"
                };

                // Both teams allow from 0 to 1000 devices and differ only in name and color.
                var gameModeTeam1 = new GameModeTeam
                {
                    GameModeId = gameMode.Id,
                    Name = "Black",
                    DisplayType = GameModeTeamDisplayType.Single,
                    MinimumDevices = 0,
                    MaximumDevices = 1000,
                    Color = TeamColor.Black
                };

                var gameModeTeam2 = new GameModeTeam
                {
                    GameModeId = gameMode.Id,
                    Name = "Camo",
                    DisplayType = GameModeTeamDisplayType.Single,
                    MinimumDevices = 0,
                    MaximumDevices = 1000,
                    Color = TeamColor.Camo,
                };

                // Each team gets one role named CustomRole that holds at most one device and
                // allows every host device type. The two role definitions are identical apart from
                // their team.
                var gameModeTeamRole1 = new GameModeTeamRole
                {
                    GameModeTeamId = gameModeTeam1.Id,
                    Name = "CustomRole",
                    MinimumDevices = 0,
                    MaximumDevices = 1,
                    AutoFill = false,
                    HostDeviceTypes = HostDeviceTypes.ALL_HOST_DEVICE_TYPES,
                    Health = 1,
                    AutoRespawnDuration = 0,
                    MaximumRespawns = -1,
                    Ammo = 1000,
                    PlayerMode = HostDevicePlayerMode.Shooter,
                    RoleType = RoleType.Primary
                };

                var gameModeTeamRole2 = new GameModeTeamRole
                {
                    GameModeTeamId = gameModeTeam2.Id,
                    Name = "CustomRole",
                    MinimumDevices = 0,
                    MaximumDevices = 1,
                    AutoFill = false,
                    HostDeviceTypes = HostDeviceTypes.ALL_HOST_DEVICE_TYPES,
                    Health = 1,
                    AutoRespawnDuration = 0,
                    MaximumRespawns = -1,
                    Ammo = 1000,
                    PlayerMode = HostDevicePlayerMode.Shooter,
                    RoleType = RoleType.Primary
                };

                // The game mode, both teams and both roles are added together, so when any game
                // mode already exists none of the five is seeded.
                context.GameModes.Add(gameMode);
                context.GameModeTeams.Add(gameModeTeam1);
                context.GameModeTeams.Add(gameModeTeam2);
                context.GameModeTeamRoles.Add(gameModeTeamRole1);
                context.GameModeTeamRoles.Add(gameModeTeamRole2);
            }
        }
    }
}
