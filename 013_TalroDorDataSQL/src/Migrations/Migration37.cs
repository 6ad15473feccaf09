/*
 * Sets the type of one game mode, chosen by Id, to 14. Down leaves the change in place.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration37 : DbMigration
    {
        public override void Up()
        {
            Sql(@"update gamemodes set [type] = 14 where id = 'EE559365-E01F-44C3-9EE1-81BC1E15E6A8'");
        }
        
        public override void Down()
        {
        }
    }
}
