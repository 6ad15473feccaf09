/*
 * Seeds four fixed game modes (team, free-for-all, custom and test) into the database as one raw
 * SQL batch run from Up. Each mode is a GameModes row, followed by its GameModeTeams rows and one
 * GameModeTeamRoles row per team. The team and free-for-all modes also get two GameModeRules rows
 * each. Every row carries a hard-coded GUID, so the same Ids appear in every database this
 * migration is applied to, and child rows point back to their parents through those Ids.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration78 : DbMigration
    {
        /// <summary>
        /// Rows are linked purely by literal Ids: each GameModeTeams row repeats its mode's Id in
        /// GameModeId, and each role repeats its team's Id in GameModeTeamId, so changing one GUID
        /// means changing every statement that copies it. Within each block, parents are inserted
        /// before their children. The team mode gets four teams, Alpha to Delta with Color 1 to 4,
        /// and only Alpha's role has MinimumDevices 1 while the other three have 0. Only the custom
        /// mode has CanEdit 1, and the custom and test roles use AutoFill 0 where the others use 1.
        /// </summary>
        const string AddTraditionalGameModes =
            @"
                /***** 
                Team
                *****/
                INSERT INTO GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
	                VALUES  ('8244C310-16B0-492E-A1B5-08DC31251580', 'GameMode_Team', 0, 0, 300, 5, 1, 8, 1, 1, 'GameMode_Team_8_Description')

                INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) 
	                VALUES(N'A5BC8528-6C49-4BBC-BA30-BF05A40D8DA6', N'8244C310-16B0-492E-A1B5-08DC31251580', 'GameModeTeam_Alpha', 0, 1, 1000, 1)
                INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) 
	                VALUES(N'67A5999A-DA54-43A2-9C79-0D493AF2C0F1', N'8244C310-16B0-492E-A1B5-08DC31251580', 'GameModeTeam_Bravo', 0, 1, 1000, 2)
                INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) 
	                VALUES(N'A3F0C408-31CD-4111-A31B-20BA921D1FF8', N'8244C310-16B0-492E-A1B5-08DC31251580', 'GameModeTeam_Charlie', 0, 1, 1000, 3)
                INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) 
	                VALUES(N'EB0587CF-9F90-443E-BF20-C6B295EDBBDC', N'8244C310-16B0-492E-A1B5-08DC31251580', 'GameModeTeam_Delta', 0, 1, 1000, 4)

                INSERT[dbo].[GameModeTeamRoles]
	                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
	                VALUES(N'C4010BCB-C70A-49AF-83ED-B1C3DA064871', N'A5BC8528-6C49-4BBC-BA30-BF05A40D8DA6', 'GameModeTeamRole_Players', 1, 1000, 1, 6279, 100, 5, -1, 0, 0, 1)

                INSERT[dbo].[GameModeTeamRoles]
	                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
	                VALUES(N'B431EB99-0A83-4511-B894-C700D952BF63', N'67A5999A-DA54-43A2-9C79-0D493AF2C0F1', 'GameModeTeamRole_Players', 0, 1000, 1, 6279, 100, 5, -1, 0, 0, 1)

                INSERT[dbo].[GameModeTeamRoles]
	                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
	                VALUES(N'5A4CFDE0-EB98-40B0-9637-EC63A8579C4B', N'A3F0C408-31CD-4111-A31B-20BA921D1FF8', 'GameModeTeamRole_Players', 0, 1000, 1, 6279, 100, 5, -1, 0, 0, 1)

                INSERT[dbo].[GameModeTeamRoles]
	                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
	                VALUES(N'7EE64E01-6B3B-47CE-827D-B74BE47E344A', N'EB0587CF-9F90-443E-BF20-C6B295EDBBDC', 'GameModeTeamRole_Players', 0, 1000, 1, 6279, 100, 5, -1, 0, 0, 1)

                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) 
	                Values(N'D7CB69C8-868B-435E-9F2E-4FC8CB0A7F59', N'8244C310-16B0-492E-A1B5-08DC31251580', 'GameMode_Team_8_Rule_1',	1,	NULL);

                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) 
	                Values(N'D5BE316D-0494-427A-8E53-278EF3A1C364', N'8244C310-16B0-492E-A1B5-08DC31251580', 'GameMode_Team_8_Rule_2',	2,	NULL);

                /***** 
                FFA
                *****/
                INSERT INTO GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
	                VALUES  ('E34E56AE-EBDA-440F-B984-D71B2806FEF7', 'GameMode_FreeForAll', 0, 1, 300, 5, 1, 8, 35, 1, 'GameMode_FreeForAll_8_Description')

                INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) 
	                VALUES(N'71F62F06-3702-498B-9787-1946B1B6B159', N'E34E56AE-EBDA-440F-B984-D71B2806FEF7', 'GameModeTeam_Alpha', 0, 1, 1000, 1)

                INSERT[dbo].[GameModeTeamRoles]
	                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
	                VALUES(N'0D5D8E63-A149-488A-B067-4C9713020F1B', N'71F62F06-3702-498B-9787-1946B1B6B159', 'GameModeTeamRole_Players', 1, 1000, 1, 6279, 100, 5, -1, 0, 0, 1)

                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) 
	                Values(N'7E49717B-DAE3-44AA-8F9A-654CE0A000D8', N'E34E56AE-EBDA-440F-B984-D71B2806FEF7', 'GameMode_FreeForAll_8_Rule_1',	1,	NULL);

                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) 
	                Values(N'76E32A6A-A8DE-421A-87D5-B044BF8C94D5', N'E34E56AE-EBDA-440F-B984-D71B2806FEF7', 'GameMode_FreeForAll_8_Rule_2',	2,	NULL);
                /***** 
                Custom
                *****/
                INSERT INTO GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
	                VALUES  ('A5F84A81-BF29-455B-B08E-AB295A89BD78', 'GameMode_CustomTraditional', 1, 0, 300, 5, 0, 7, 0, 1, 'GameMode_CustomTraditional_7_Description')

                INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) 
	                VALUES(N'F1179FE5-87B0-4BA1-BD44-3BFA02C14805', N'A5F84A81-BF29-455B-B08E-AB295A89BD78', 'GameModeTeam_Alpha', 0, 1, 1000, 1)

                INSERT[dbo].[GameModeTeamRoles]
	                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
	                VALUES(N'20A97367-DA10-451C-B0AC-3290BD25E419', N'F1179FE5-87B0-4BA1-BD44-3BFA02C14805', 'GameModeTeamRole_Players', 1, 1000, 0, 6279, 100, 5, -1, 0, 0, 1)
                /***** 
                TEST
                *****/
                INSERT INTO GameModes (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
	                VALUES  ('2BD35F5F-9018-4296-907D-241D365F57F7', 'GameMode_TestTraditional', 0, 0, 240, 5, 1, 8, 36, 1, 'GameMode_TestTraditional_8_Description')

                INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) 
	                VALUES(N'A38E7EA2-A581-4228-8D81-A6723D5C46D2', N'2BD35F5F-9018-4296-907D-241D365F57F7', 'GameModeTeam_Alpha', 0, 1, 1000, 1)

                INSERT[dbo].[GameModeTeamRoles]
	                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
	                VALUES(N'B73056D2-305D-4A8A-BFC3-A5370F5926A1', N'A38E7EA2-A581-4228-8D81-A6723D5C46D2', 'GameModeTeamRole_Players', 1, 1000, 0, 6279, 100, 5, -1, 0, 0, 1);
            ";

        /// <summary>
        /// Up only inserts data and changes no schema, so the GameModes, GameModeTeams,
        /// GameModeTeamRoles and GameModeRules tables, with every column named in the INSERT column
        /// lists, must already exist when this migration runs.
        /// </summary>
        public override void Up()
        {
            // Sql queues the whole constant as a single statement that Entity Framework executes
            // during the migration. Because suppressTransaction is left at its default, the batch
            // runs inside the migration's transaction, so an error in any INSERT rolls back the
            // rows added before it.
            Sql(AddTraditionalGameModes);
        }
        
        /// <summary>
        /// Down makes no changes, so moving the database below this migration leaves the four
        /// seeded modes and their teams, roles and rules in the tables.
        /// </summary>
        public override void Down()
        {
        }
    }
}
