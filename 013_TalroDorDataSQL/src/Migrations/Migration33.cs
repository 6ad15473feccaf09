/*
 * Adds two required short columns to SystemInformations: ServerHealAmount defaults to -50 and
 * ServerDamageAmount to 50. Existing rows receive these values.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration33 : DbMigration
    {
        public override void Up()
        {
            this.AddColumn("dbo.SystemInformations", "ServerHealAmount", c => c.Short(nullable: false, defaultValue: (short)-50));
            this.AddColumn("dbo.SystemInformations", "ServerDamageAmount", c => c.Short(nullable: false, defaultValue: (short)50));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse order from Up.
            this.DropColumn("dbo.SystemInformations", "ServerDamageAmount");
            this.DropColumn("dbo.SystemInformations", "ServerHealAmount");
        }
    }
}
