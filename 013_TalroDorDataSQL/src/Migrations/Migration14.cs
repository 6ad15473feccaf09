/*
 * Seeds four editable game modes (Custom Domination, Custom Sniper, Custom Whack-A-Mole, Custom
 * Tickets) with their teams, team roles and rule text, and renames three existing GameModes rows,
 * all through one raw SQL batch held in a constant. Up hands that batch to the Sql operation, and
 * the migration changes no schema. Every row carries a hard-coded Guid Id, and child rows link to
 * their parents through those literal Ids rather than looked-up values, so the Ids inside the
 * string must stay consistent with one another.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration14 : DbMigration
    {
        /// <summary>
        /// Builds 4 GameModes, 10 GameModeTeams, 10 GameModeTeamRoles and 32 GameModeRules rows,
        /// plus 3 name updates. The two capture-point modes (Domination, Whack-A-Mole) each get a
        /// third Neutral team (Color 7) whose single Dominators role has Health 0 and RoleType 0,
        /// while every Alpha and Bravo team gets one Players role with RoleType 1. All four modes
        /// share MatchDuration 300 and MatchCountDown 5, and every role sets MinimumDevices 1,
        /// MaximumDevices 1000 and MaximumRespawns -1. Player Health is 100 in each mode except
        /// Custom Sniper, where it is 50.
        /// </summary>
        private const string Query = @"INSERT INTO GameModes 
                                                  (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description) 
                                     VALUES('13256D39-387E-4AF6-8184-685F93C9EBA0', 'Custom Domination', 1, 0, 300, 5, 3, 0, 11, 1, 'This classic battle for superiority is ideal for teams and risky players. The Dominators (capture points) are placed around the battlefield and teams must fight to claim the area for their side. A player must get to the Dominator and shoot down the center to activate it for their side. While the Dominator is claimed by one side or another, it glows their color and secures points. The highest point total at the end of 5 minutes wins. All players have 2 health and unlimited respawns.')
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('B25E8C57-EC16-4967-809E-94F19BEED8C7', '13256D39-387E-4AF6-8184-685F93C9EBA0', 'Alpha', 0, 1, 1000, 1)
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('6F5A2FF7-4D85-40E2-88A1-AE4F04BBD79C', '13256D39-387E-4AF6-8184-685F93C9EBA0', 'Bravo', 0, 1, 1000, 2)
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('C1782942-A947-4BB6-96DF-9D23BF218D81', '13256D39-387E-4AF6-8184-685F93C9EBA0', 'Neutral', 0, 1, 1000, 7)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('5FF1ABB3-3AEA-4BA2-AFAD-F4FC6C743C33', 'B25E8C57-EC16-4967-809E-94F19BEED8C7', 'Players', 1, 1000, 0, 135, 100, 0, -1, 0, 0, 1)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('85A4ABF0-33FA-4155-BBEB-20670A10859B', '6F5A2FF7-4D85-40E2-88A1-AE4F04BBD79C', 'Players', 1, 1000, 0, 135, 100, 0, -1, 0, 0, 1)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('E774A9E1-FEF8-4CCC-B832-068F490581C8', 'C1782942-A947-4BB6-96DF-9D23BF218D81', 'Dominators', 1, 1000, 0, 16, 0, 0, -1, 0, 0, 0)
                                     
                                     INSERT INTO GameModes
                                                  (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
                                     VALUES('89201788-0334-447F-BD10-70BD762427BD', 'Custom Sniper', 1, 0, 300, 5, 13, 0, 19, 1,
                                                  'Accuracy counts in this skill-based team deathmatch. There are two teams, with each player having one health and unlimited respawns. Teams are striving to get the best sniper rating to emerge victorious. Sniper rating is determined by total number of eliminations and accuracy percentage - which means you need to get lots of kills but also be as accurate as possible.')
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('4052EA4F-97F2-4BC8-BB5E-E80D5691DB07', '89201788-0334-447F-BD10-70BD762427BD', 'Alpha', 0, 1, 1000, 1)
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('205F05A1-6314-473B-9622-75D91E0C1A3E', '89201788-0334-447F-BD10-70BD762427BD', 'Bravo', 0, 1, 1000, 2)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('FF322220-C8FA-44C2-854B-D94A547DEF2B', '4052EA4F-97F2-4BC8-BB5E-E80D5691DB07', 'Players', 1, 1000, 0, 7, 50, 0, -1, 0, 0, 1)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('712697E9-B396-4B13-AC72-1D0D529175E4', '205F05A1-6314-473B-9622-75D91E0C1A3E', 'Players', 1, 1000, 0, 7, 50, 0, -1, 0, 0, 1)
                                     
                                     INSERT INTO GameModes
                                                  (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
                                     VALUES('862A49B8-3C40-4972-9F9D-29EF66EAF69A', 'Custom Whack-A-Mole', 1, 0, 300, 5, 14, 0, 20, 1,
                                                  'Whack-A-Mole is an action-packed game that keeps players guessing! Multiple Dominators are placed around the battlefield and light up one at a time. The two teams must race to the currently active Dominator and shoot it for a point. Dominators will light up faster and faster as the game progresses. All players have two health and unlimited respawns.')
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('13262294-1DC5-4B58-9438-FE981ED731E3', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', 'Alpha', 0, 1, 1000, 1)
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('063C3A73-2F22-4931-8A2A-87A5CC5D1984', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', 'Bravo', 0, 1, 1000, 2)
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('5301FF94-E4D2-416D-A066-8714ECDBC35A', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', 'Neutral', 0, 1, 1000, 7)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('64F264DF-F820-43A5-90CE-348831639667', '13262294-1DC5-4B58-9438-FE981ED731E3', 'Players', 1, 1000, 0, 7, 100, 0, -1, 0, 0, 1)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('D5C2A9C8-A920-4D71-8021-C8FE605187DA', '063C3A73-2F22-4931-8A2A-87A5CC5D1984', 'Players', 1, 1000, 0, 7, 100, 0, -1, 0, 0, 1)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('88DBE3ED-F0EA-41EA-8EF9-29D2CF24AF0F', '5301FF94-E4D2-416D-A066-8714ECDBC35A', 'Dominators', 1, 1000, 0, 16, 0, 0, -1, 0, 0, 0)
                                     
                                     INSERT INTO GameModes
                                                  (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
                                     VALUES('639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', 'Custom Tickets', 1, 0, 300, 5, 4, 0, 17, 1,
                                                  'This modified version of Team Deathmatch pits two teams against each other, each with a limited amount of respawns and players having 2 health. When one team is completely eliminated and no respawns remain, they have been defeated! Advanced players would do well to help out the newer players during battle in order to preserve team respawns. Teams will start with a total of 4 respawns for each player (10 players = 40 respawns).')
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('F0F195FA-D3C9-44C0-AB67-DF4AC545E1A7', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', 'Alpha', 0, 1, 1000, 1)
                                     
                                     INSERT INTO GameModeTeams
                                                  (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                                     VALUES('F5291A30-13E2-4DC8-8EF0-ECACCFDDA647', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', 'Bravo', 0, 1, 1000, 2)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('975C0A14-BEF8-4ACE-9583-CDA553513D06', 'F0F195FA-D3C9-44C0-AB67-DF4AC545E1A7', 'Players', 1, 1000, 0, 7, 100, 0, -1, 0, 0, 1)
                                     
                                     INSERT INTO GameModeTeamRoles
                                                  (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                                     VALUES('7B57AE2E-5CF2-4B8D-ADC6-6247F9679F3B', 'F5291A30-13E2-4DC8-8EF0-ECACCFDDA647', 'Players', 1, 1000, 0, 7, 100, 0, -1, 0, 0, 1)
                                     
                                     UPDATE[dbo].[GameModes]
                                             SET[Name] = 'Custom Last Team Standing' WHERE[Id]='952BB970-3305-41CC-BE5C-DC2181D43AF6'
                                     
                                     UPDATE[dbo].[GameModes]
                                             SET[Name] = 'Custom Last Man Standing' WHERE[Id]='E45E3C77-1670-4DED-9C2A-2072A84CA643'
                                     
                                     UPDATE[dbo].[GameModes]
                                             SET[Name] = 'Custom Time Limit' WHERE[Id]='22B9816F-B637-4F04-8F35-4033D3D8EE77'
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('1C2A29D5-BBFB-4589-92A2-14F280C0C0AA', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Your team will gain points by tagging and controlling domination boxes', 3)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('D0587709-B23C-4212-9923-6ACDD50C392C', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'All players have 100 Health, Unlimited Respawns', 1)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('E45DF4F3-127A-43D5-8465-3B03B783010A', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'There are three domination boxes spread out over the field.', 2)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('A420B327-8855-4F64-BB86-1139AD99680F', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'The team with the most points at the end of the 5 minute period wins', 4)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('3F418D84-8B97-481A-93D6-1FF20D06694B', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'The domination box is under your teams control when it flashes as your teams color', 3)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('0C0E14B5-FDB6-475A-B5D1-024BDA2AB492', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Team with the most points at the end of the 5 minute period wins', 5)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('30659ACD-3504-4D33-A90D-EC27FAFB54FE', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'There are 3 Domination Tubes', 2)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('21ACEF24-638D-46CD-B989-DF631C6F3CBB', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'All players have 100 Health, Unlimited Respawns', 0)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('C2AA6F3D-CB24-409D-B119-12479126A54F', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Respawn on starting sides', 1)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('2B02A5FD-7030-49F1-A25B-1D4205510875', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'There is a domination tube in the first floor of the tower, a tube in the mansion, and a tube in the courtyard of the marketplace under the bell', 3)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('AFBBD8F2-08AB-4EA6-8C4F-A6C4C1A444E9', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Stand over it and shoot once to capture', 4)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('E536DF4B-4D13-4E7E-9B6D-D59DEFB7DA0F', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Glows the color of the team that holds it', 5)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('5E567B33-CC63-4063-A324-2A4EB6E6CCBD', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Green team glows Green', 6)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('2193B051-5083-4229-B25E-58B0C1F0D02C', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Black team glows Blue', 7)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('3871E562-62CB-4C45-ABCF-8770026C92C1', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'While captured by a team they gain points', 8)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('AF283725-7731-44BE-B7DF-75EFF0DCE48F', '13256D39-387E-4AF6-8184-685F93C9EBA0', NULL, 'Team with the most points at the end of the 5 minute period wins', 9)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('FFD0487C-23FF-4AAC-B9BD-328D14B2634E', '89201788-0334-447F-BD10-70BD762427BD', NULL, 'The team with the highest sniper rating at the end of 5 minutes wins', 4)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('F2CFA81F-A5AA-4915-B742-F35ABDCBC5CC', '89201788-0334-447F-BD10-70BD762427BD', NULL, 'Respawn at your starting location', 2)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('96281638-E8BC-4BD7-8BB3-80EA6A24D3A1', '89201788-0334-447F-BD10-70BD762427BD', NULL, 'All players have 1 Health', 1)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('14D591E2-85E1-4385-AE96-B4B5C17284E8', '89201788-0334-447F-BD10-70BD762427BD', NULL, 'Your team will generate a sniper rating based on total kills combined with accuracy', 3)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('7B4198F3-548A-4B51-971E-A3E1F9A6A4FE', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', NULL, 'Domination tubes are spread out across the field', 3)
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('8FE3EB8D-6BC2-47B5-A734-7360E1D6C453', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', NULL, 'The switch will gradually happen faster as the game goes on', 6)
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('331E4806-E3F9-4D0B-8563-D27CEF7D8D6F', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', NULL, 'The team with the most captures wins', 7)
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('B5198D09-8B61-45E3-96DF-7167DAACC320', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', NULL, 'All players have 100 Health', 1)
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('4ED17B7F-47F2-4BBD-8CC0-5C90BEF836F6', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', NULL, 'The first team to capture the tube will earn a point', 5)
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('28C8501F-2F69-4E54-8C6A-AF9111593152', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', NULL, 'Respawn at your starting location', 2)
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('17E7DA8B-3E95-430E-B7C5-121F11221529', '862A49B8-3C40-4972-9F9D-29EF66EAF69A', NULL, 'One tube will randomly be selected and become active', 4)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('29C20723-AC6E-4A46-A7C9-A9A6947C319D', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', NULL, 'Similar to Team Deathmatch', 0)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('81C4FAA1-80D5-4B47-B644-5A18B3D0860C', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', NULL, '100 Health Per Person, Limited Respawns', 1)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('71FB0DF6-0283-44A0-B51A-7171D4A47D75', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', NULL, 'Respawn at your starting side', 2)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('EEC890CE-0849-4EDE-BB00-B5D37840F3A3', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', NULL, 'Each team will have a pool of respawns equal to 4 times the number of players on the field', 3)
                                     
                                     INSERT INTO GameModeRules
                                                  (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
                                     VALUES('4A48595D-02A4-426B-8545-B153DD057539', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', NULL, 'The first team to run out of respawns looses', 4)";

        /// <summary>
        /// EF calls Up when the database is migrated to or past this migration; the Sql call below
        /// only queues the batch, which EF executes after Up returns, as part of applying this
        /// migration.
        /// </summary>
        public override void Up()
        {
            // The batch runs as one command with statements separated only by line breaks, which
            // T-SQL accepts without semicolons. Parents come before children: each team row names
            // a GameMode Id inserted above it, each role names a team Id, and each rule names a
            // mode Id, so new or reordered rows should keep that sequence. The UPDATEs target Ids
            // not inserted here; if such a row is absent, UPDATE matches zero rows and raises no
            // error. New text must double any apostrophe for SQL and any double quote for the C#
            // verbatim literal.
            Sql(Query);
        }
        
        public override void Down()
        {
        }
    }
}
