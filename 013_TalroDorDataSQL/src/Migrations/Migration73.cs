/*
 * Sets Health on seven GameModeTeamRoles rows chosen by fixed Id, six of them to 1 and the
 * JailBreakGuards row to 25. Down is empty, so rolling back leaves the new Health values in place.
 */
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration73 : DbMigration
    {
        private const string SniperTeam1Update = "Update GameModeTeamRoles set Health = 1 where Id = '38164C67-E289-4F2E-8A84-7875AC7C22D0'";

        private const string SniperTeam2Update = "Update GameModeTeamRoles set Health = 1 where Id = '843EE97D-D6BC-4E5B-93D3-CAC374D588D8'";

        private const string CustomSniperTeam1Update = "Update GameModeTeamRoles set Health = 1 where Id = '712697E9-B396-4B13-AC72-1D0D529175E4'";

        private const string CustomSniperTeam2Update = "Update GameModeTeamRoles set Health = 1 where Id = 'FF322220-C8FA-44C2-854B-D94A547DEF2B'";

        private const string BlackHawkDownTangos = "Update GameModeTeamRoles set Health = 1 where Id = 'FD716524-609E-4319-9695-D51683185669'";

        private const string JailBreakGuards = "Update GameModeTeamRoles set Health = 25 where Id = 'AB29688D-EEC4-44A8-9E5E-0D222709659C'";

        private const string TerminatorResistance = "Update GameModeTeamRoles set Health = 1 where Id = '8C4358A6-6C4A-4372-8905-A020D7A47814'";

        /// <summary>
        /// Each update touches only rows with its Id. If no such row exists, it changes nothing and
        /// raises no error, and none of the updates depends on another.
        /// </summary>
        public override void Up()
        {
            Sql(SniperTeam1Update);
            Sql(SniperTeam2Update);
            Sql(CustomSniperTeam1Update);
            Sql(CustomSniperTeam2Update);
            Sql(BlackHawkDownTangos);
            Sql(JailBreakGuards);
            Sql(TerminatorResistance);
        }
        
        public override void Down()
        {
        }
    }
}
