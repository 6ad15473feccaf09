/*
 * Moves the integer Type column from inventory items to inventory categories and adds an
 * AllowCustomPrice flag to items, with Down undoing each step in reverse order.
 */
using System;
using System.Data.Entity.Migrations;

namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration43 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.InventoryCategories", "Type", c => c.Int(nullable: false));
            AddColumn("dbo.InventoryItems", "AllowCustomPrice", c => c.Boolean(nullable: false));
            DropColumn("dbo.InventoryItems", "Type");
        }
        
        public override void Down()
        {
            // Type comes back empty, since the values dropped by Up are not kept.
            AddColumn("dbo.InventoryItems", "Type", c => c.Int(nullable: false));
            DropColumn("dbo.InventoryItems", "AllowCustomPrice");
            DropColumn("dbo.InventoryCategories", "Type");
        }
    }
}
