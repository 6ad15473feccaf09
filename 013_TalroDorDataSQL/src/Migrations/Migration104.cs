/*
 * Runs one SQL update that gives every GameModeTeamRoles row with HostDeviceTypes equal to 65535
 * the value 63623. Other rows are unchanged, and Down does nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration104 : DbMigration
    {
        private const string FixSolrotraHostDeviceTypes = "update GameModeTeamRoles set HostDeviceTypes = 63623 where HostDeviceTypes = 65535";

        public override void Up()
        {
            Sql(FixSolrotraHostDeviceTypes);
        }       

        public override void Down()
        {
          
        }

    }
}
