namespace TalroDor.Data.SQL.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration20 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            string sql = @"
INSERT INTO GameModeTeams (Id, GameModeId, Name, DisplayType, MinimumDevices, MaximumDevices, Color) VALUES ('1E09FB67-FF7C-47BC-8B08-105C4D015E75', 'AFF34329-0ADC-4D12-AC7B-187BA476D368', 'Infected', 0, 0, 1000, 2)

INSERT INTO GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType) VALUES ('68F480C2-895D-4402-B94F-2F1316FAC978', '1E09FB67-FF7C-47BC-8B08-105C4D015E75', 'Infected', 0, 1000, 0, 255, 100, 5, - 1, 0, 0, 9)
";
            Sql(sql);
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201604121853282_Migration20"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration20));
    }
}
