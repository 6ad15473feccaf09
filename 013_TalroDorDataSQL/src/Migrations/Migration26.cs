/*
 * Raises the Health of one GameModeTeamRoles row, picked by Id, to 250. Down leaves the value
 * unchanged.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration26 : DbMigration
    {
        public override void Up()
        {
            // Only the row with this exact Id changes; if no row has that Id, nothing is updated.
            Sql(@"UPDATE GameModeTeamRoles SET Health = 250 WHERE (Id = '6B8C0015-B014-4F3C-B394-A9696FFDA948')");
        }
        
        public override void Down()
        {
        }
    }
}
