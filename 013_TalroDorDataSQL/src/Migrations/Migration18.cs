namespace TalroDor.Data.SQL.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration18 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            string sql = @"INSERT INTO GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType) VALUES ('041665DD-D55D-47D2-B15E-F9D06E1F9468', '02231AF8-216D-419F-87F6-50F28AEDAFD8', 'Non-Reservable Equipment', 0, 1000, 0, 7, 1, 0, - 1, 0, 1, 0)
                  INSERT INTO GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType) VALUES ('214AEBDE-7814-480C-A216-8052273D733A', '50236EB1-4745-4882-825F-E82052D09966', 'Reservable Equipment', 0, 1000, 0, 7, 1, 0, - 1, 0, 0, 1)";
            Sql(sql);
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201604071824359_Migration18"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration18));
    }
}
