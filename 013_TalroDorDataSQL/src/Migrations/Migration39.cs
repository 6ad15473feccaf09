/*
 * Seeds a new game mode named Platoon with three teams, one role per team and one placeholder
 * rule, all with fixed Ids. Rows are inserted parent before child: first the game mode, then the
 * teams that point to it through GameModeId, then the roles that point to their team through
 * GameModeTeamId. Down does nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration39 : DbMigration
    {
        public override void Up()
        {
            // Alpha and Bravo differ only in Id, name and Color. Each needs at least 3 devices and
            // gets a 'Players' role with HostDeviceTypes 2183, Health 100 and RoleType 1. Neutral
            // needs 1 device, and its 'Dominators' role has HostDeviceTypes 16, Health 0 and
            // RoleType 0. The '- 1' for MaximumRespawns is a unary minus, so the stored value is
            // -1.
            Sql(@"
INSERT INTO GameModes
                         (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
VALUES        ('E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Platoon', 0, 0, 300, 5, 21, 1, 31, 1, 'Platoon Description')

INSERT INTO GameModeTeams
                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
VALUES        ('8DE281B0-EF84-4D2E-80B8-F8B95DB9EB06', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Alpha', 0, 3, 1000, 1)

INSERT INTO GameModeTeams
                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
VALUES        ('4B05ACE3-876A-499B-9DD5-ECEFB6C64636', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Bravo', 0, 3, 1000, 2)

INSERT INTO GameModeTeams
                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
VALUES        ('C3C6DE12-AB73-4E66-B2CB-801E9B9ECC3B', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Neutral', 1, 1, 1000, 4)

INSERT INTO GameModeTeamRoles
                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
VALUES        ('5CD79BBE-898E-4566-9F65-D69B99BFE350', '8DE281B0-EF84-4D2E-80B8-F8B95DB9EB06', 'Players', 3, 1000, 0, 2183, 100, 0, - 1, 0, 0, 1)

INSERT INTO GameModeTeamRoles
                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
VALUES        ('E0AD38B2-327A-4D3A-B2AB-F5952C852894', '4B05ACE3-876A-499B-9DD5-ECEFB6C64636', 'Players', 3, 1000, 0, 2183, 100, 0, - 1, 0, 0, 1)

INSERT INTO GameModeTeamRoles
                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
VALUES        ('99D2015D-1082-49B5-8BCF-74DAE4868C60', 'C3C6DE12-AB73-4E66-B2CB-801E9B9ECC3B', 'Dominators', 1, 1000, 0, 16, 0, 0, - 1, 0, 0, 0)

INSERT INTO GameModeRules
                         (Id, GameModeId, ParentGameModeRuleId, [Rule], OrderIndex)
VALUES        ('1DF4750E-4983-4D3D-80CB-C031A238736E', '4DC683B8-BEF3-4544-8B31-F7E68A86D803', NULL, 'Placeholder', 0)");
        }
        
        public override void Down()
        {
        }
    }
}
