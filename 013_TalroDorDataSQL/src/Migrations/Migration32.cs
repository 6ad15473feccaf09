/*
 * Adds a required long Countdown column to Matches. Down drops the column again, and any stored
 * values are lost with it.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration32 : DbMigration
    {
        public override void Up()
        {
            this.AddColumn("dbo.Matches", "Countdown", c => c.Long(nullable: false));
        }
        
        public override void Down()
        {
            this.DropColumn("dbo.Matches", "Countdown");
        }
    }
}
