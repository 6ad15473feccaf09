/*
 * Adds a required integer Order column to the Matches table on upgrade and drops it again on
 * downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration10 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Matches", "Order", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Matches", "Order");
        }
    }
}
