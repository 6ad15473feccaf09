/*
 * Adds a required integer SmgReloadMode setting, with no explicit default, to the system
 * information table; Down drops that column again.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration88 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "SmgReloadMode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "SmgReloadMode");
        }
    }
}
