/*
 * Adds a non-nullable short column, SmgStandardDamage, to SystemInformations with a default of 50,
 * so existing rows get 50; Down drops the column.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration57 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "SmgStandardDamage", c => c.Short(nullable: false, defaultValue: 50));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "SmgStandardDamage");
        }
    }
}
