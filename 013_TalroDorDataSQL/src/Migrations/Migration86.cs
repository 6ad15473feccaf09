/*
 * Adds a required Countdown integer to mission cards, so existing rows get 300 from the column
 * default; Down removes the column again.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration86 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MissionCards", "Countdown", c => c.Int(nullable: false, defaultValue:300));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MissionCards", "Countdown");
        }
    }
}
