/*
 * Remaps one HostDeviceTypes value in GameModeTeamRoles to 30855 on upgrade. Down is empty.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration96 : DbMigration
    {
        /// <summary>
        /// Migration103 later rewrites rows that hold 30855 to 63623.
        /// </summary>
        private const string UpdateDeviceType = "update GameModeTeamRoles set HostDeviceTypes = 30855 where HostDeviceTypes = 14471";
        public override void Up()
        {
            Sql(UpdateDeviceType);
        }
        
        public override void Down()
        {
        }
    }
}
