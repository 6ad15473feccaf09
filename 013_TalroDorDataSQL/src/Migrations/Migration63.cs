/*
 * Seeds one game mode in a single SQL batch on upgrade: the game mode, its two teams, one role per
 * team and a two-level list of rules. The game mode GUID is repeated as GameModeId in every team
 * and rule row. Migration65 later updates the two role rows by their Ids.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration63 : DbMigration
    {
        public override void Up()
        {
            // Each team's Id is reused as both the Id and the GameModeTeamId of its role, so a
            // team and its role share one GUID. Both roles start with MinimumDevices 1,
            // MaximumDevices 1000 and HostDeviceTypes 135. The zombies role differs with Health
            // 1000, PlayerMode 1 and RoleType 2, against 100, 0 and 1 for the players role. Rules
            // with a NULL parent are top level, with OrderIndex 0 to 3. Child rows point at Rule_3
            // or Rule_4 and restart OrderIndex at 0 under each parent; for example, Rule_4_2 is
            // index 1 under Rule_4. Each parent rule is inserted before its children. The trailing
            // double dashes start SQL line comments.
            var script = @"INSERT INTO GameModes(Id, Name, CanEdit, MatchDuration, MatchCountDown, WinningMode, FriendlyFire, [Type], Category, ShowTeamName, [Description]) 

            VALUES(N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays', 0, 300, 5, 5, 0, 34, 1, 1, 'GameMode_EndOfDays_1_Description');

            INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) VALUES(N'4DE9FF29-9D83-4D5B-AB42-06ED9895E976', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameModeTeam_Humans', 0, 1, 1000, 1)
            INSERT[dbo].[GameModeTeams] ([Id], [GameModeId], [Name], [DisplayType], [MinimumDevices], [MaximumDevices], [Color]) VALUES(N'CA9E686A-77FF-4299-8A11-E59F98DAEA07', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameModeTeam_Zombies', 0, 1, 1000, 2)

            INSERT[dbo].[GameModeTeamRoles]
                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
                    VALUES(N'4DE9FF29-9D83-4D5B-AB42-06ED9895E976', N'4DE9FF29-9D83-4D5B-AB42-06ED9895E976', 'GameModeTeamRole_Players', 1, 1000, 0, 135, 100, 0, 0, 0, 0, 1)
            INSERT[dbo].[GameModeTeamRoles]
                ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
                    VALUES(N'CA9E686A-77FF-4299-8A11-E59F98DAEA07', N'CA9E686A-77FF-4299-8A11-E59F98DAEA07', 'GameModeTeamRole_Zombies', 1, 1000, 0, 135, 1000, 0, 0, 0, 1, 2)


            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'65B98A9E-405B-41A3-9906-90D9E12F9F7D', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_1', 0, NULL)
            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'C8EDC7A0-158D-4556-93C8-1A899763A231', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_2', 1, NULL)
            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'118C211C-5466-46C4-A7B3-7045F6A6B1E2', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_3', 2, NULL)--humans
            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'B92FC061-E6D3-4652-8F7E-BD221D16F315', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_3_1', 0, N'118C211C-5466-46C4-A7B3-7045F6A6B1E2')
            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'C0D62893-36E9-4BF5-A5DB-17EBF03FD94C', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_3_2', 1, N'118C211C-5466-46C4-A7B3-7045F6A6B1E2')
            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'A9F7924E-326C-4092-9F92-F1BE20B6B911', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_4', 3, NULL)--zombies
            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'ECDFF78E-7DAC-4184-86D8-E450AC8BFDBC', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_4_1', 0, N'A9F7924E-326C-4092-9F92-F1BE20B6B911')
            INSERT INTO GameModeRules([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) VALUES(N'2230D562-A5A7-4AFE-98F0-FF88E29A95DE', N'79EDC119-1FAE-41AC-859C-F1AA3DA40500', 'GameMode_EndOfDays_1_Rule_4_2', 1, N'A9F7924E-326C-4092-9F92-F1BE20B6B911')
            ";
            Sql(script);
        }
        
        /// <summary>
        /// Rollback is empty, so reverting past this migration leaves the game mode, teams, roles
        /// and rules in the database.
        /// </summary>
        public override void Down()
        {
        }
    }
}
