/*
 * Seeds a second fixed game mode, GameMode_Hacker, in the same shape as Migration53's Rush mode:
 * one GameModes row, three teams, one role per team and one top-level rule, all linked by repeated
 * literal GUIDs. It differs in its roles. The two playing teams need only one device each, and the
 * neutral team holds a single Targets role instead of several one-device roles.
 */
using System;
using System.Data.Entity.Migrations;

namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration54 : DbMigration
    {
        /// <summary>
        /// Inserts run parent first: the game mode before its teams, and each team before the role
        /// that names its Id. No row refers to a parent that has not yet been written.
        /// </summary>
        public override void Up()
        {
            // The Targets role takes 3 to 1000 devices with Health 0 and HostDeviceTypes 512,
            // unlike the 2183 used by both Players roles. The rule key joins Name, Category 1 and
            // OrderIndex 0 in Migration52's format for a rule with no parent.
            Sql(@"
                INSERT INTO GameModes
                         (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
                VALUES        ('F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker', 0, 0, 300, 5, 23, 1, 33, 1, 'GameMode_Hacker_Description')

                INSERT INTO GameModeTeams
                                            (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES        ('238C7F24-74D0-4991-9D2A-88C6E3930B89', 'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameModeTeam_Hackers', 0, 3, 1000, 1)

                INSERT INTO GameModeTeams
                                            (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES        ('EE3F2817-12C5-49D5-A6D7-2F9922C2F055', 'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameModeTeam_FBI', 0, 3, 1000, 2)

                INSERT INTO GameModeTeams
                                            (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES        ('15D9C746-D3F9-4126-89CB-2599D6C18AB2', 'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameModeTeam_Neutral', 1, 1, 1000, 4)

                INSERT INTO GameModeTeamRoles
                                            (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('F9E2B25E-2CB0-49CF-9682-12F5BA0EF8F1', '238C7F24-74D0-4991-9D2A-88C6E3930B89', 'GameModeTeamRole_Players', 1, 1000, 0, 2183, 100, 0, - 1, 0, 0, 1)

                INSERT INTO GameModeTeamRoles
                                            (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('6108D898-A5BC-41E2-A355-49086F878F42', 'EE3F2817-12C5-49D5-A6D7-2F9922C2F055', 'GameModeTeamRole_Players', 1, 1000, 0, 2183, 100, 0, - 1, 0, 0, 1)

                --CHANGE TO 3 MINIMUM DEVICES
                INSERT INTO GameModeTeamRoles
                                            (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('95C4F8D3-8A9C-4D22-AF17-A4579C34E56D', '15D9C746-D3F9-4126-89CB-2599D6C18AB2', 'GameModeTeamRole_Targets', 3, 1000, 0, 512, 0, 0, - 1, 0, 0, 0)

                INSERT INTO GameModeRules
                                            (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                VALUES        ('32C82651-E10E-4353-9625-6BFD73875E3F', 'F67BAC07-BBDC-48F2-B238-E082F775E229', NULL, 'GameMode_Hacker_1_Rule_0', 0)
            ");
        }

        /// <summary>
        /// Makes no change, so a rollback leaves the Hacker game mode, its teams, roles and rule in
        /// the tables.
        /// </summary>
        public override void Down()
        {
        }
    }
}
