/*
 * Adds a non-null integer LocalIdRange column to SystemInformations, where existing rows get 1
 * rather than 0; Down drops it.
 */
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration74 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "LocalIdRange", c => c.Int(nullable: false, defaultValue: 1));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "LocalIdRange");
        }
    }
}
