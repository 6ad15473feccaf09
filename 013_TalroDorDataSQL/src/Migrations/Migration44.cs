/*
 * Applies one schema change to the SQL database and reverses it. Up adds a Discounts table and
 * three link tables that tie a discount to facilities, inventory categories or inventory items. It
 * also adds an item-per-facility price table and drops the single Price column from
 * InventoryItems. Down undoes each step in an order that removes foreign keys before the indexes
 * and tables they depend on.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration44 : DbMigration
    {
        /// <summary>
        /// Tables are created before the columns on existing tables change, and each link table's
        /// foreign keys are declared with it.
        /// </summary>
        public override void Up()
        {
            // The composite key allows each discount–facility pair only once; only DiscountId gets
            // a foreign key, so FacilityId is not checked against any table.
            CreateTable(
                "dbo.DiscountFacilities",
                c => new
                    {
                        DiscountId = c.Guid(nullable: false),
                        FacilityId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.DiscountId, t.FacilityId })
                .ForeignKey("dbo.Discounts", t => t.DiscountId)
                .Index(t => t.DiscountId);
            
            // Discounts is created after DiscountFacilities in the same call sequence; EF emits
            // foreign keys after the tables they join, so the forward reference is allowed.
            CreateTable(
                "dbo.Discounts",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Title = c.String(),
                        Value = c.Double(nullable: false),
                        UnitId = c.Int(nullable: false),
                        OwnerId = c.Guid(nullable: false),
                        OrganizationId = c.Int(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        DiscountType = c.Int(nullable: false),
                        ExpirationDate = c.DateTime(),
                        BeginDate = c.DateTime(),
                        DueDate = c.DateTime(),
                        IsShared = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Rows here need both an existing discount and an existing inventory category, and
            // each pairing can appear once.
            CreateTable(
                "dbo.DiscountInventoryCategories",
                c => new
                    {
                        InventoryCategoryId = c.Guid(nullable: false),
                        DiscountId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.InventoryCategoryId, t.DiscountId })
                .ForeignKey("dbo.Discounts", t => t.DiscountId)
                .ForeignKey("dbo.InventoryCategories", t => t.InventoryCategoryId)
                .Index(t => t.InventoryCategoryId)
                .Index(t => t.DiscountId);
            
            // Same shape as the category link, with InventoryItems as the second foreign key
            // target.
            CreateTable(
                "dbo.DiscountInventoryItems",
                c => new
                    {
                        InventoryItemId = c.Guid(nullable: false),
                        DiscountId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.InventoryItemId, t.DiscountId })
                .ForeignKey("dbo.Discounts", t => t.DiscountId)
                .ForeignKey("dbo.InventoryItems", t => t.InventoryItemId)
                .Index(t => t.InventoryItemId)
                .Index(t => t.DiscountId);
            
            // Price is stored per item and facility pair as decimal(18,2), and it is the only item
            // price column left after Up; FacilityId has no foreign key.
            CreateTable(
                "dbo.InventoryItemFacilities",
                c => new
                    {
                        InventoryItemId = c.Guid(nullable: false),
                        FacilityId = c.Guid(nullable: false),
                        Price = c.Decimal(nullable: false, precision: 18, scale: 2),
                    })
                .PrimaryKey(t => new { t.InventoryItemId, t.FacilityId })
                .ForeignKey("dbo.InventoryItems", t => t.InventoryItemId)
                .Index(t => t.InventoryItemId);
            
            // These new columns are non-nullable with no default given in this code.
            AddColumn("dbo.InventoryCategories", "IsDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.InventoryItems", "OwnerId", c => c.Int(nullable: false));
            AddColumn("dbo.InventoryItems", "IsDeleted", c => c.Boolean(nullable: false));
            // Omitting nullable lets Name accept nulls; Down puts the NOT NULL rule back.
            AlterColumn("dbo.InventoryCategories", "Name", c => c.String());
            // Dropping the column deletes its stored values, and nothing in Up copies them
            // elsewhere.
            DropColumn("dbo.InventoryItems", "Price");
        }
        
        /// <summary>
        /// Reverses Up: foreign keys are dropped first so that the later index and table drops are
        /// not blocked by references.
        /// </summary>
        public override void Down()
        {
            // The restored Price column comes back empty of the earlier values.
            AddColumn("dbo.InventoryItems", "Price", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Every foreign key that Up declared is dropped here, one per referencing column.
            DropForeignKey("dbo.DiscountFacilities", "DiscountId", "dbo.Discounts");
            DropForeignKey("dbo.DiscountInventoryItems", "InventoryItemId", "dbo.InventoryItems");
            DropForeignKey("dbo.InventoryItemFacilities", "InventoryItemId", "dbo.InventoryItems");
            DropForeignKey("dbo.DiscountInventoryItems", "DiscountId", "dbo.Discounts");
            DropForeignKey("dbo.DiscountInventoryCategories", "InventoryCategoryId", "dbo.InventoryCategories");
            DropForeignKey("dbo.DiscountInventoryCategories", "DiscountId", "dbo.Discounts");
            // Indexes are dropped after their foreign keys and before their tables.
            DropIndex("dbo.InventoryItemFacilities", new[] { "InventoryItemId" });
            DropIndex("dbo.DiscountInventoryItems", new[] { "DiscountId" });
            DropIndex("dbo.DiscountInventoryItems", new[] { "InventoryItemId" });
            DropIndex("dbo.DiscountInventoryCategories", new[] { "DiscountId" });
            DropIndex("dbo.DiscountInventoryCategories", new[] { "InventoryCategoryId" });
            DropIndex("dbo.DiscountFacilities", new[] { "DiscountId" });
            // SQL Server rejects this while any row holds a null Name.
            AlterColumn("dbo.InventoryCategories", "Name", c => c.String(nullable: false));
            DropColumn("dbo.InventoryItems", "IsDeleted");
            DropColumn("dbo.InventoryItems", "OwnerId");
            DropColumn("dbo.InventoryCategories", "IsDeleted");
            // Dropping tables deletes all discount and facility price data, and the drops run only
            // after every foreign key on them has been removed.
            DropTable("dbo.InventoryItemFacilities");
            DropTable("dbo.DiscountInventoryItems");
            DropTable("dbo.DiscountInventoryCategories");
            DropTable("dbo.Discounts");
            DropTable("dbo.DiscountFacilities");
        }
    }
}
