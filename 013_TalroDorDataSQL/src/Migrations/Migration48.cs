/*
 * Adds two nullable string columns, LightingControllerMacAddress and SoundOutputDeviceId, to
 * dbo.SystemInformations and drops them on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration48 : DbMigration
    {
        public override void Up()
        {
            // Both columns are nullable strings, so existing rows get NULL and no default value is
            // needed.
            AddColumn("dbo.SystemInformations", "LightingControllerMacAddress", c => c.String());
            AddColumn("dbo.SystemInformations", "SoundOutputDeviceId", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "SoundOutputDeviceId");
            DropColumn("dbo.SystemInformations", "LightingControllerMacAddress");
        }
    }
}
