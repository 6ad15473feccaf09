namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration4 : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201510062044292_Migration4"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Migration4));

        public override void Up()
        {
            DropColumn("dbo.SystemInformations", "ManualDeviceSync");
        }
        
        public override void Down()
        {
            AddColumn("dbo.SystemInformations", "ManualDeviceSync", c => c.Boolean(nullable: false));
        }
    }
}
