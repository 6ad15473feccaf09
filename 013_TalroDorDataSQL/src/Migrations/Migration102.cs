/*
 * Adds two required short damage columns to SystemInformations and drops them again on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration102 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "ValkyrieDamage", c => c.Short(nullable: false, defaultValue: (short)(50)));
            // Existing rows get 50 in the first column and -50 in this one, because short is
            // signed.
            AddColumn("dbo.SystemInformations", "ValkyrieMedicDamage", c => c.Short(nullable: false, defaultValue: (short)(-50)));

        }
        
        public override void Down()
        {
            // The drops run in the reverse order of the adds in Up.
            DropColumn("dbo.SystemInformations", "ValkyrieMedicDamage");
            DropColumn("dbo.SystemInformations", "ValkyrieDamage");

        }
    }
}
