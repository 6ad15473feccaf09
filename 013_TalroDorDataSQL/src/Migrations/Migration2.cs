namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration2 : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201509222040363_Migration2"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Migration2));

        public override void Up()
        {
            AddColumn("dbo.ArmoryDevices", "RfidMode", c => c.Int(nullable: false));
            AddColumn("dbo.ArmoryDevices", "SyncMode", c => c.Int(nullable: false));
            AddColumn("dbo.ArmoryDevices", "AntennaPower", c => c.Double(nullable: false));
            DropColumn("dbo.SystemInformations", "EntryRfidHostname");
            DropColumn("dbo.SystemInformations", "ExitRfidHostname");
            DropColumn("dbo.SystemInformations", "EnterAntennaPower");
            DropColumn("dbo.SystemInformations", "ExitAntennaPower");
        }
        
        public override void Down()
        {
            AddColumn("dbo.SystemInformations", "ExitAntennaPower", c => c.Double(nullable: false));
            AddColumn("dbo.SystemInformations", "EnterAntennaPower", c => c.Double(nullable: false));
            AddColumn("dbo.SystemInformations", "ExitRfidHostname", c => c.String());
            AddColumn("dbo.SystemInformations", "EntryRfidHostname", c => c.String());
            DropColumn("dbo.ArmoryDevices", "AntennaPower");
            DropColumn("dbo.ArmoryDevices", "SyncMode");
            DropColumn("dbo.ArmoryDevices", "RfidMode");
        }
    }
}
