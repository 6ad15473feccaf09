/*
 * Renames the one game mode with this fixed Id to GameMode_SWAT. No other row changes, and Down
 * leaves the name as it is.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration110 : DbMigration
    {
        public override void Up()
        {
            Sql("update gamemodes set Name='GameMode_SWAT' where id = 'EE559365-E01F-44C3-9EE1-81BC1E15E6A8'");
        }
        
        public override void Down()
        {
        }
    }
}
