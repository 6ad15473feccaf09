/*
 * Seeds four more game modes into the GameModes, GameModeTeams and GameModeTeamRoles tables and
 * adjusts two existing rows, all through raw SQL run by Up. Each seed constant is one batch of
 * Insert statements whose fixed Guid keys tie a mode to its teams and each team to its role, so
 * the batches don't depend on one another and run in the order Up lists them. Down is empty, so
 * these rows survive a rollback.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration9 : DbMigration
    {
        /// <summary>
        /// Two-team mode: one GameModes row, teams Alpha and Bravo pointing to it through
        /// GameModeId, and one Players role per team pointing back through GameModeTeamId. Rows are
        /// inserted parent first, so each key already exists when a child row names it. The two
        /// teams differ only in Id, Name and Color (1 and 2).
        /// </summary>
        private const string TacticalLastTeamStanding = @"Insert Into GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, [Type], ShowTeamName, Description)
            Values('952BB970-3305-41CC-BE5C-DC2181D43AF6', 'Last Team Standing', 1, 0, 300, 5, 5, 0, 0, 1, 'Last Team Standing is your basic laser combat scenario where teams go head-to-head with a limited amount of lives. The goal is to find and elminiate the opposing team.  The team with the most players alive at the end of the mission wins.')
            Insert Into GameModeTeams(Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
            Values('EADB0E7F-7D29-414A-8903-8FFC87879CC3', '952BB970-3305-41CC-BE5C-DC2181D43AF6', 'Alpha', 0, 1, 1000, 1)
            Insert Into GameModeTeams(Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
            Values('2E00B45A-DCEA-425B-BAF6-E1C8C57F36B9', '952BB970-3305-41CC-BE5C-DC2181D43AF6', 'Bravo', 0, 1, 1000, 2)
            Insert Into GameModeTeamRoles(Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
            Values('9DF51F58-45D0-4243-B628-578C10AEE81F', 'EADB0E7F-7D29-414A-8903-8FFC87879CC3', 'Players', 1, 1000, 0, 135, 100, 0, 1, 0, 0, 1)
            Insert Into GameModeTeamRoles(Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
            Values('930CA75E-A0B3-4C54-BCED-882235AF10C4', '2E00B45A-DCEA-425B-BAF6-E1C8C57F36B9', 'Players', 1, 1000, 0, 135, 100, 0, 1, 0, 0, 1)";

        /// <summary>
        /// Single-team counterpart of the batch above: FriendlyFire is 1 instead of 0, WinningMode
        /// 6 instead of 5, and only team Alpha with its one Players role is inserted.
        /// </summary>
        private const string TacticalLastManStanding = @"Insert Into GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, [Type], ShowTeamName, Description)
            Values ('E45E3C77-1670-4DED-9C2A-2072A84CA643', 'Last Man Standing', 1, 1, 300, 5, 6, 0, 0, 1, 'Last Man Standing is your basic laser combat scenario where players go head to head against each other. The goal is to be the last one standing within the time limit.  If multiple players remain, the player with the most kills wins.')
            Insert Into GameModeTeams (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
            Values ('7B5A78FF-190E-4488-AAF9-3914BD535131', 'E45E3C77-1670-4DED-9C2A-2072A84CA643', 'Alpha', 0, 1, 1000, 1)
            Insert Into GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
            Values ('5FFC253F-091A-4F34-965A-1C96B9E462B9', '7B5A78FF-190E-4488-AAF9-3914BD535131', 'Players', 1, 1000, 0, 135, 100, 0, 1, 0, 0, 1)";

        /// <summary>
        /// Renames a row this migration does not insert, matched by its fixed Id; if no row has
        /// that Id the update changes nothing and raises no error.
        /// </summary>
        private const string UpdateTacticalCustom = "Update GameModes Set Name = 'Custom Tactical' where Id = '22B9816F-B637-4F04-8F35-4033D3D8EE77'";

        /// <summary>
        /// Same rows as TacticalLastTeamStanding except for new Guid keys and Category 3 instead of
        /// 0, so both modes can exist side by side without key clashes.
        /// </summary>
        private const string DraveZoLastTeamStanding = @"Insert Into GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, [Type], ShowTeamName, Description)
            Values ('6CE2591A-0817-460C-B768-076D086153E7', 'Last Team Standing', 1, 0, 300, 5, 5, 3, 0, 1, 'Last Team Standing is your basic laser combat scenario where teams go head-to-head with a limited amount of lives. The goal is to find and elminiate the opposing team.  The team with the most players alive at the end of the mission wins.')
            Insert Into GameModeTeams (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
            Values ('045FB7E6-9A22-4E12-8BA3-B81880E338B0', '6CE2591A-0817-460C-B768-076D086153E7', 'Alpha', 0, 1, 1000, 1)
            Insert Into GameModeTeams (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
            Values ('8EECB79B-9F66-43C1-A063-689C2E6FD7E8', '6CE2591A-0817-460C-B768-076D086153E7', 'Bravo', 0, 1, 1000, 2)
            Insert Into GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
            Values ('82F272C3-71A8-43B7-8487-D38A953BCBB7', '045FB7E6-9A22-4E12-8BA3-B81880E338B0', 'Players', 1, 1000, 0, 135, 100, 0, 1, 0, 0, 1)
            Insert Into GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
            Values ('BAEB4DA0-27D1-482C-8EE2-D9349A488F43', '8EECB79B-9F66-43C1-A063-689C2E6FD7E8', 'Players', 1, 1000, 0, 135, 100, 0, 1, 0, 0, 1)";

        /// <summary>
        /// Likewise mirrors TacticalLastManStanding with fresh keys and Category 3.
        /// </summary>
        private const string DraveZoLastManStanding = @"Insert Into GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, [Type], ShowTeamName, Description)
            Values ('F00CF215-1430-4755-9F96-AA326A301F86', 'Last Man Standing', 1, 1, 300, 5, 6, 3, 0, 1, 'Last Man Standing is your basic laser combat scenario where players go head to head against each other. The goal is to be the last one standing within the time limit.  If multiple players remain, the player with the most kills wins.')
            Insert Into GameModeTeams (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
            Values ('EFDB40F1-C6F8-4CFC-A0B5-6FF2C83557A9', 'F00CF215-1430-4755-9F96-AA326A301F86', 'Alpha', 0, 1, 1000, 1)
            Insert Into GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
            Values ('4DDAF51C-44C7-4524-9E69-9159EBE318C7', 'EFDB40F1-C6F8-4CFC-A0B5-6FF2C83557A9', 'Players', 1, 1000, 0, 135, 100, 0, 1, 0, 0, 1)";

        /// <summary>
        /// Raises MaximumDevices to 1000, the value every role seeded above uses, on two existing
        /// roles picked by Id; an Id that isn't present is skipped silently.
        /// </summary>
        private const string UpdateCustomRoleMaximumDevices = "Update GameModeTeamRoles Set MaximumDevices = 1000 where ID = '7F5DBAC6-6F0B-41BF-BCCC-90925CA39D99' OR ID = '76906DE7-B6AB-4E1D-90CF-D9577FBCC4B3'";

        public override void Up()
        {
            // Each Sql call runs its constant as a separate statement when the migration is
            // applied; UpdateTacticalCustom only touches a pre-existing row, so its place in the
            // sequence doesn't affect the inserts around it.
            Sql(TacticalLastTeamStanding);
            Sql(TacticalLastManStanding);
            Sql(UpdateTacticalCustom);
            Sql(DraveZoLastManStanding);
            Sql(DraveZoLastTeamStanding);
            Sql(UpdateCustomRoleMaximumDevices);

        }
        
        /// <summary>
        /// Nothing is undone here: rolling back past this migration leaves the four seeded modes
        /// and both updates in the database.
        /// </summary>
        public override void Down()
        {
        }
    }
}
