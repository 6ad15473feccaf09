/*
 * Adds two non-null short damage columns to SystemInformations, both 0 for existing rows, and
 * changes team roles whose HostDeviceTypes is 6279 to 14471.
 */
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration71 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "IrShotgunLEDDamage", c => c.Short(nullable: false, defaultValue: 0));
            AddColumn("dbo.SystemInformations", "IrShotgunLaserDamage", c => c.Short(nullable: false, defaultValue: 0));

            string command = @"Update gamemodeteamroles set HostDeviceTypes = 14471 where HostDeviceTypes = 6279";
            Sql(command);
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "IrShotgunLaserDamage");
            DropColumn("dbo.SystemInformations", "IrShotgunLEDDamage");

            // This reverses the Up update, but it also turns any row that held 14471 before Up
            // into 6279.
            string command = @"Update gamemodeteamroles set HostDeviceTypes = 6279 where HostDeviceTypes = 14471";
            Sql(command);
        }
    }
}
