/*
 * Drops the FacilityId column from dbo.InventoryItems on upgrade and adds it back as a
 * non-nullable Guid on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration45 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.InventoryItems", "FacilityId");
        }
        
        public override void Down()
        {
            // Only the column comes back; the values it held before the upgrade are not restored.
            AddColumn("dbo.InventoryItems", "FacilityId", c => c.Guid(nullable: false));
        }
    }
}
