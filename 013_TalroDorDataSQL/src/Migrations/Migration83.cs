namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public sealed partial class Migration83 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "GunAnnouncerEnabled", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "GunAnnouncerEnabled");
        }
    }
}
