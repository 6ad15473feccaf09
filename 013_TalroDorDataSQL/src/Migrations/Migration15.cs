namespace TalroDor.Data.SQL.Migrations {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration15 : DbMigration, IMigrationMetadata {
        public override void Down() {

        }
        
        public override void Up() {
            string sql = @"
                INSERT INTO GameModes
                    (Id, Name, CanEdit, FriendlyFire, MatchDuration, MatchCountDown, WinningMode, Category, Type, ShowTeamName, Description)
                VALUES('342FCBC6-68AF-4FF1-8801-8F4BFE5E7DB8', 'Shooting Gallery Classic', 0, 0, 300, 5, 20, 6, 26, 1, 'Shooting Gallery Classic')

                INSERT INTO GameModeTeams
                    (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES('2DB4D837-126B-4D17-BAD6-68530D7520C9', '342FCBC6-68AF-4FF1-8801-8F4BFE5E7DB8', 'Shooting Gallery Devices', 0, 1, 1000, 1)

                INSERT INTO GameModeTeams
                    (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color)
                VALUES('7702F26A-3435-409F-8976-2EDD1F01D781', '342FCBC6-68AF-4FF1-8801-8F4BFE5E7DB8', 'Players', 0, 1, 1000, 2)

                INSERT INTO GameModeTeamRoles
                    (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES('5C26B340-8A43-4893-910B-5B44670199E9', '2DB4D837-126B-4D17-BAD6-68530D7520C9', 'Shooting Gallery Devices', 1, 1000, 0, 256, 50, 0, -1, 0, 0, 1)

                INSERT INTO GameModeTeamRoles
                    (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType)
                VALUES('403C2BA9-C52A-449B-8092-5B30809EC1D6', '7702F26A-3435-409F-8976-2EDD1F01D781', 'Players', 1, 1000, 0, 135, 50, 0, -1, 0, 0, 1)";

            Sql(sql);
        }
        
        string IMigrationMetadata.Id {
            get { return "201603241840445_Migration15"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration15));
    }
}
