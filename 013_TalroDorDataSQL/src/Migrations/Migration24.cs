/*
 * Adds two required smallint columns, SetLocalId and BarracksLocalId, to the ArmoryDevices table,
 * and drops them again on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration24 : DbMigration
    {
        public override void Up()
        {
            // Short maps to smallint, so the stored values range from -32768 to 32767. nullable:
            // false makes the column NOT NULL.
            AddColumn("dbo.ArmoryDevices", "SetLocalId", c => c.Short(nullable: false));
            AddColumn("dbo.ArmoryDevices", "BarracksLocalId", c => c.Short(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.ArmoryDevices", "BarracksLocalId");
            DropColumn("dbo.ArmoryDevices", "SetLocalId");
        }
    }
}
