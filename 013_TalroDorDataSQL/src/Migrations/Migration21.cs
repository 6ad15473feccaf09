namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration21 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            string sql = @"
INSERT INTO GameModes
                         (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
VALUES        ('3BC00220-530F-415D-8BA3-C3810CEE7D2D', 'Simon Says', 0, 0, 0, 5, 0, 5, 29, 0, 'Simon Says Description')

INSERT INTO GameModeTeams
                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
VALUES        ('7FF7ACDE-7D4F-4E96-AF7F-30AEC19C890C', '3BC00220-530F-415D-8BA3-C3810CEE7D2D', 'Targets', 0, 2, 1000, 0)

INSERT INTO GameModeTeamRoles
                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
VALUES        ('6D5726FE-17A8-4128-B5D8-3E90DCAEDF46', '7FF7ACDE-7D4F-4E96-AF7F-30AEC19C890C', 'Targets', 2, 1000, 0, 1536, 1, 0, - 1, 0, 0, 1)

INSERT INTO GameModes
                         (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
VALUES        ('33BB8723-C7F5-4E9D-9CD6-068091F35D75', 'Tactical Assault', 0, 0, 0, 5, 0, 5, 27, 0, 'Tactical Assault Description')

INSERT INTO GameModeTeams
                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
VALUES        ('12CA0B06-A137-4A10-A47C-922931E0C40B', '33BB8723-C7F5-4E9D-9CD6-068091F35D75', 'Targets', 0, 2, 1000, 0)

INSERT INTO GameModeTeamRoles
                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
VALUES        ('12BC7F50-1715-4576-B852-D98F7232BE4F', '12CA0B06-A137-4A10-A47C-922931E0C40B', 'Targets', 2, 1000, 0, 1536, 1, 0, - 1, 0, 0, 1)

INSERT INTO GameModes
                         (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
VALUES        ('CEAC31EF-8FD1-4EB5-AA72-F6A5CA352E64', 'Tactical Course', 0, 0, 0, 5, 0, 5, 28, 0, 'Tactical Course Description')

INSERT INTO GameModeTeams
                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
VALUES        ('2C02FA69-10FB-4B34-AAAE-BD1A305B4E6A', 'CEAC31EF-8FD1-4EB5-AA72-F6A5CA352E64', 'Targets', 0, 2, 1000, 0)

INSERT INTO GameModeTeamRoles
                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
VALUES        ('8C3AD255-FD67-4091-9DE0-2175BA7B9D4F', '2C02FA69-10FB-4B34-AAAE-BD1A305B4E6A', 'Targets', 2, 1000, 0, 1536, 1, 0, - 1, 0, 0, 1)

INSERT INTO GameModes
                         (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
VALUES        ('CA9B4A35-FED8-4887-A944-165B4304BAA0', 'Shooting Gallery', 0, 0, 0, 5, 0, 5, 30, 0, 'Shooting Gallery Description')

INSERT INTO GameModeTeams
                         (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
VALUES        ('81099846-ECAE-4FEA-8708-C3C81CD71701', 'CA9B4A35-FED8-4887-A944-165B4304BAA0', 'Targets', 0, 2, 1000, 0)

INSERT INTO GameModeTeamRoles
                         (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
VALUES        ('C39B71D5-DE08-4F00-8AA8-87BE1F54A884', '81099846-ECAE-4FEA-8708-C3C81CD71701', 'Targets', 2, 1000, 0, 1536, 1, 0, - 1, 0, 0, 1)";
            Sql(sql);

            sql = @"
UPDATE GameModes SET Name = 'High Volume', CanEdit = 0 WHERE Id = 'C9957B78-C61F-4178-B7EF-B6343A06D485'

UPDATE GameModeTeamRoles SET Health = 100 WHERE (Id = '214AEBDE-7814-480C-A216-8052273D733A') OR (Id = '041665DD-D55D-47D2-B15E-F9D06E1F9468')";
            Sql(sql);

            sql = @"UPDATE GameModeTeamRoles SET Health = 500 WHERE (Id = '5950AC25-A348-4D8A-9683-F50127A36AD3')";
            Sql(sql);
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201604201559275_Migration21"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration21));
    }
}
