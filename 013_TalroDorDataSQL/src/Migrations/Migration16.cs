namespace TalroDor.Data.SQL.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration16 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            string sql = "UPDATE GameModeTeamRoles SET HostDeviceTypes = 16 WHERE Id = 'E206AE08-F3D8-420C-A5B5-1CD006C1D60D' OR Id = '35920E7F-3F40-428D-A564-F2A80C11D94B'";
            Sql(sql);
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201603311714418_Migration16"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration16));
    }
}
