/*
 * Sets HostDeviceTypes to 2053 on two role rows picked by Id, with no schema change.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration64 : DbMigration
    {
        public override void Up()
        {
            var script = @"
                UPDATE GameModeTeamRoles set HostDeviceTypes = 2053 where Id = '214AEBDE-7814-480C-A216-8052273D733A'
                UPDATE GameModeTeamRoles set HostDeviceTypes = 2053 where Id = '041665DD-D55D-47D2-B15E-F9D06E1F9468'
                ";
            Sql(script);
        }

        /// <summary>
        /// Rollback is empty, so the earlier HostDeviceTypes values are not restored.
        /// </summary>
        public override void Down()
        {
        }
    }
}
