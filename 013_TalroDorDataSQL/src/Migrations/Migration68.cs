/*
 * Adds a required integer MainPageBackgroundType to SystemInformations; rollback drops it again.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration68 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "MainPageBackgroundType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Rollback discards every stored background type value.
            DropColumn("dbo.SystemInformations", "MainPageBackgroundType");
        }
    }
}
