/*
 * Seeds hierarchical rule rows for two game modes and changes three existing team and role
 * settings, all through one raw SQL script run by the Entity Framework migration. The companion
 * metadata class supplies the migration Id, whose timestamp prefix places it among the other
 * migrations, and the target model read from resources. Only Up does work; Down is empty.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration55 : DbMigration
    {
        /// <summary>
        /// Each inserted rule row has a fixed Guid Id and a GameModeId. ParentGameModeRuleId is
        /// either NULL, which makes it a top-level rule, or the Id of the rule it sits under.
        /// OrderIndex counts up without gaps across parents and children alike: 1 to 10 for the
        /// hacker rows and 1 to 12 for the rush rows. The rule name's trailing numbers match this.
        /// For example, 'GameMode_Hacker_1_Rule_5_6' has OrderIndex 6 and points at the row named
        /// Rule_5, whose OrderIndex is 5. The first four hacker rows and the first six rush rows
        /// end in _0_n. Their parent Ids are not inserted by this script, so those parent rows must
        /// already exist when it runs. The three updates each match one fixed Id. If no row has
        /// that Id, the update changes nothing and raises no error. Entity Framework records
        /// applied migrations, so the fixed Ids are normally inserted only once per database.
        /// </summary>
        public override void Up()
        {
            // Adds rules for the hacker and rush game modes and updates some team roles.
            Sql(@"
                --Hacker Rules
                --Hacker GameModeId: F67BAC07-BBDC-48F2-B238-E082F775E229
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'6F4CC672-792D-4969-9B63-E1D485F5296A', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_0_1',		1 , N'32C82651-E10E-4353-9625-6BFD73875E3F');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'12858865-8E68-4317-BCC3-975E9DA0E121', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_0_2',		2 , N'32C82651-E10E-4353-9625-6BFD73875E3F');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'B52B4971-C814-4BAD-9DA4-B1BAC0CEE48E', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_0_3',		3 , N'32C82651-E10E-4353-9625-6BFD73875E3F');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'E7677398-5A4F-4333-B658-8C5C14269432', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_0_4',		4 , N'32C82651-E10E-4353-9625-6BFD73875E3F');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'356168F0-A19D-4EB7-8D77-0D6DD136D9A4', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_5',			5 , NULL);
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'0EF40591-B3C7-49FC-B2E1-F7DD2383B83C', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_5_6',		6 , N'356168F0-A19D-4EB7-8D77-0D6DD136D9A4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'B9BB0872-0245-4011-AE2E-743620980319', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_5_7',		7 , N'356168F0-A19D-4EB7-8D77-0D6DD136D9A4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'4C02F078-37EF-4939-854B-DFD305A5D022', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_5_8',		8 , N'356168F0-A19D-4EB7-8D77-0D6DD136D9A4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'3814D39F-66E3-453B-92D1-25EA653564D7', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_9',			9 , NULL);
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'578F5905-92E5-4B79-B298-0E3DF9ABEAF2', N'F67BAC07-BBDC-48F2-B238-E082F775E229', 'GameMode_Hacker_1_Rule_10',		10, NULL);	

                --Rush Rules
                --Rush GameModeId: 2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'C1AFA96E-BDBC-4CFF-B90F-58F09C6A2BFA', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_0_1',	1,	N'E06CF359-C010-4C68-A996-8D2EBA663DE4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'7137F31B-5F78-432A-A0B2-31663E4DC742', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_0_2',	2,	N'E06CF359-C010-4C68-A996-8D2EBA663DE4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'FE7F9FB9-8E91-4B78-8F2F-F5E5D89DF25A', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_0_3',	3,	N'E06CF359-C010-4C68-A996-8D2EBA663DE4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'921E5062-4BD7-44E0-B645-10F818EC40AC', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_0_4',	4,	N'E06CF359-C010-4C68-A996-8D2EBA663DE4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'C79C0D26-4F44-49C5-AD47-EA27E47775A7', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_0_5',	5,	N'E06CF359-C010-4C68-A996-8D2EBA663DE4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'E59D2563-9631-495C-B54C-254A86DADAB8', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_0_6',	6,	N'E06CF359-C010-4C68-A996-8D2EBA663DE4');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'4985DDD1-7D0D-499B-8809-173A341F6754', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_7', 		7,	NULL);
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'DF2A12D9-A258-4F39-90CB-6135BBEDCEEE', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_7_8', 	8,	N'4985DDD1-7D0D-499B-8809-173A341F6754');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'8275CE02-D41A-41AE-9F56-415C40F76A31', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_7_9', 	9,	N'4985DDD1-7D0D-499B-8809-173A341F6754');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'3CB969F6-96F1-4ADC-8C3D-09BC27A0AA21', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_7_10', 	10,	N'4985DDD1-7D0D-499B-8809-173A341F6754');
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'2DE2A8C7-8505-4F8B-8E50-051A4186F133', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_11', 	11,	NULL);
                INSERT [dbo].[GameModeRules]([Id], [GameModeId], [Rule], [OrderIndex], [ParentGameModeRuleId]) Values(N'A984963D-6654-49AD-A8B1-5C7D98D768D2', N'2B429F9A-1EFD-4AC2-B7EC-F3EB143B346F', 'GameMode_Rush_1_Rule_12', 	12,	NULL);
                
                --update juggernaut role to allow 2 juggernauts
                  update GameModeTeamRoles set MaximumDevices = 2 where Id = 'BC86844A-9123-4539-9825-2BF5222D00F0'
                --update whack a mole to allow wireless targets in the dominators role
                  update GameModeTeamRoles set HostDeviceTypes = 528 where Id = '0182A8BE-CFE3-4C8E-9759-BCAC1D3B4403'
                --update the dominators role to not show as a team when wireless targets are added
                  update GameModeTeams set DisplayType = 1 where Id = 'C2F9ADF6-B8EE-4DB1-8EC4-DB11B9237C4F'

            ");
        }
        
        /// <summary>
        /// Reverting this migration leaves the inserted rules and the updated role and team values
        /// in the database, because nothing here deletes or restores them.
        /// </summary>
        public override void Down()
        {
        }
    }
}
