/*
 * Rewrites two HostDeviceTypes values in GameModeTeamRoles to 63623. Down is empty, so the change
 * is not undone.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration103 : DbMigration
    {
        private const string UpdateDeviceTypePlayerDevices = "update GameModeTeamRoles set HostDeviceTypes = 63623 where HostDeviceTypes = 6279"; 
        private const string UpdateDeviceTypeAll = "update GameModeTeamRoles set HostDeviceTypes = 63623 where HostDeviceTypes = 30855"; 
        public override void Up()
        {
            // Neither statement matches 63623, so running them in either order gives the same
            // rows.
            Sql(UpdateDeviceTypeAll);
            Sql(UpdateDeviceTypePlayerDevices);
        }
        
        public override void Down()
        {
        }
    }
}
