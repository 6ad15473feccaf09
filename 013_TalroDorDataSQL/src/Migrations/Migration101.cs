/*
 * Adds a required short IrSawDamage column to SystemInformations and drops it on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration101 : DbMigration
    {
        public override void Up()
        {
            // The default of 20 gives existing rows a value, since the column is not nullable.
            AddColumn("dbo.SystemInformations", "IrSawDamage", c => c.Short(nullable: false, defaultValue: (short)20));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "IrSawDamage");
        }
    }
}
