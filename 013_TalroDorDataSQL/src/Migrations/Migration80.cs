/*
 * Adds a required boolean EnableTwentyFourHours column to SystemInformations on Up, and drops it
 * along with its stored values on Down.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration80 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "EnableTwentyFourHours", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "EnableTwentyFourHours");
        }
    }
}
