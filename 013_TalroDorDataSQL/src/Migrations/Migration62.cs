/*
 * Moves the Taxable flag from InventoryItems down to every InventoryItemFacilities row on upgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration62 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.InventoryItemFacilities", "Taxable", c => c.Boolean(nullable: false));
            // Must run after the AddColumn and before the DropColumn. The update has no WHERE, so
            // each facility row takes Taxable from the item its InventoryItemId points to. A row
            // with no matching item would get NULL, which the non-null column rejects.
            Sql(@"
                  UPDATE InventoryItemFacilities set Taxable = 
                    (SELECT Taxable from InventoryItems where InventoryItems.Id = InventoryItemFacilities.InventoryItemId)
                ");
            DropColumn("dbo.InventoryItems", "Taxable");
        }
        
        public override void Down()
        {
            // Rollback re-adds the item column but copies no values back.
            AddColumn("dbo.InventoryItems", "Taxable", c => c.Boolean(nullable: false));
            DropColumn("dbo.InventoryItemFacilities", "Taxable");
        }
    }
}
