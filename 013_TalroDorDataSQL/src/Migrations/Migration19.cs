namespace TalroDor.Data.SQL.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration19 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            string sql = "UPDATE GameModeTeamRoles SET MinimumDevices = 1, MaximumDevices = 1 WHERE (Id = '6717EEFB-A0ED-4086-8409-3A5AE1133194') OR (Id = '9EFEEE93-90E5-4626-833C-6998E18E5BE5')";
            Sql(sql);
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201604082255362_Migration19"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration19));
    }
}
