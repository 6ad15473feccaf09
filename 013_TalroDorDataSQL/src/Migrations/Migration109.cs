/*
 * Adds a nullable string column, LightingControllerManualIpAddress, to dbo.SystemInformations, and
 * existing rows get null. Down drops the column along with its data.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration109 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "LightingControllerManualIpAddress", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "LightingControllerManualIpAddress");
        }
    }
}
