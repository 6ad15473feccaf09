/*
 * Entity Framework migration that adds a non-null IsEnabled flag to dbo.ArmoryDevices and drops it
 * again on rollback.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration1 : DbMigration
    {
        public override void Up()
        {
            // Existing rows get the default true, so every device remains enabled.
            AddColumn("dbo.ArmoryDevices", "IsEnabled", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ArmoryDevices", "IsEnabled");
        }
    }
}
