/*
 * Adds a non-null integer ExtraDeviceLoadCount column to SystemInformations, with existing rows
 * set to 0; Down drops it.
 */
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration70 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "ExtraDeviceLoadCount", c => c.Int(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "ExtraDeviceLoadCount");
        }
    }
}
