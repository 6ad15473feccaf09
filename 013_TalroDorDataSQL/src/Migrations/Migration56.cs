/*
 * Adds a non-nullable short column, ZigbeeMyAddress, to SystemInformations; Down drops it again,
 * discarding any stored values.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration56 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "ZigbeeMyAddress", c => c.Short(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "ZigbeeMyAddress");
        }
    }
}
