/*
 * Seeds a fixed game mode, GameMode_Rush, as raw SQL: one GameModes row, three teams under it,
 * roles under those teams, and one top-level rule. Rows are linked only by literal GUIDs repeated
 * across statements, so changing an Id means changing every statement that refers to it. The name,
 * team, role and rule keys use the prefixed, space-free format that Migration52 introduced. Down
 * leaves the seeded rows in place.
 */
using System;
using System.Data.Entity.Migrations;

namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration53 : DbMigration
    {
        /// <summary>
        /// The inserts go parent first: the game mode, then its teams, then roles that point at a
        /// team Id, and finally the rule that points at the game mode Id. Each referenced row
        /// therefore exists before another row names it.
        /// </summary>
        public override void Up()
        {
            // The attacking and defending teams each get one Players role that allows 3 to 1000
            // devices. The neutral team differs from both: it has DisplayType 1, a MinimumDevices
            // of 1 and Color 4, against Colors 1 and 2. Under it sit five Dominator roles, each
            // allowing 0 to 1 devices. MaximumRespawns is written '- 1', which SQL reads as -1.
            // The rule key 'GameMode_Rush_1_Rule_0' joins Name, Category 1 and OrderIndex 0 in the
            // form Migration52 builds for a rule with no parent.
            Sql(@"
                INSERT INTO GameModes
                                         (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
                VALUES        ('2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush', 0, 0, 300, 5, 22, 1, 32, 1, 'GameMode_Rush_Description')

                INSERT INTO GameModeTeams
                                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES        ('CEE40DEE-BFF5-40E6-950B-E6FA06F53EF3', '2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameModeTeam_Attackers', 0, 3, 1000, 1)

                INSERT INTO GameModeTeams
                                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES        ('62BAF735-C655-4701-BFB9-BD30FE21C6D3', '2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameModeTeam_Defenders', 0, 3, 1000, 2)

                INSERT INTO GameModeTeams
                                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES        ('2CC405D8-5C40-4CF0-AA9D-6B4BD3E76BF9', '2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameModeTeam_Neutral', 1, 1, 1000, 4)

                INSERT INTO GameModeTeamRoles
                                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('5A264701-6036-42CB-B342-5873F5ECB5D0', 'CEE40DEE-BFF5-40E6-950B-E6FA06F53EF3', 'GameModeTeamRole_Players', 3, 1000, 0, 2183, 100, 0, - 1, 0, 0, 1)

                INSERT INTO GameModeTeamRoles
                                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('AD5D1C64-7ACC-4ED2-85FC-B148D40C0B7B', '62BAF735-C655-4701-BFB9-BD30FE21C6D3', 'GameModeTeamRole_Players', 3, 1000, 0, 2183, 100, 0, - 1, 0, 0, 1)

                INSERT INTO GameModeTeamRoles
                                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('88A7344A-D5E6-4934-8B7E-6FCA10E26605', '2CC405D8-5C40-4CF0-AA9D-6B4BD3E76BF9', 'GameModeTeamRole_Dominator_1', 0, 1, 0, 16, 0, 0, - 1, 0, 0, 0)

                INSERT INTO GameModeTeamRoles
                                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('9172A9DC-1EDD-4B41-B12D-4D008BC46CDE', '2CC405D8-5C40-4CF0-AA9D-6B4BD3E76BF9', 'GameModeTeamRole_Dominator_2', 0, 1, 0, 16, 0, 0, - 1, 0, 0, 0)

                INSERT INTO GameModeTeamRoles
                                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('3784B285-9B1C-4A99-91C5-FDAA225E054D', '2CC405D8-5C40-4CF0-AA9D-6B4BD3E76BF9', 'GameModeTeamRole_Dominator_3', 0, 1, 0, 16, 0, 0, - 1, 0, 0, 0)

                INSERT INTO GameModeTeamRoles
                                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('E31FF343-5C15-4E4F-AAF1-0D478F0F837C', '2CC405D8-5C40-4CF0-AA9D-6B4BD3E76BF9', 'GameModeTeamRole_Dominator_4', 0, 1, 0, 16, 0, 0, - 1, 0, 0, 0)

                INSERT INTO GameModeTeamRoles
                                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES        ('0279C418-176A-44B3-B49E-5FA02DA9A441', '2CC405D8-5C40-4CF0-AA9D-6B4BD3E76BF9', 'GameModeTeamRole_Dominator_5', 0, 1, 0, 16, 0, 0, - 1, 0, 0, 0)

                INSERT INTO GameModeRules
                                         (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                VALUES        ('E06CF359-C010-4C68-A996-8D2EBA663DE4', '2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', NULL, 'GameMode_Rush_1_Rule_0', 0)
                ");
        }

        /// <summary>
        /// Makes no change, so rolling back past this migration keeps the Rush game mode and every
        /// team, role and rule seeded under it.
        /// </summary>
        public override void Down()
        {
        }
    }
}
