/*
 * Removes the shooting-gallery pairing schema: the ShootingGalleryPairs table and three
 * shooting-gallery columns on ArmoryDevices, including the self-reference from
 * PairedArmoryDeviceId to ArmoryDevices.Id. Down rebuilds the same table, columns, indexes and
 * foreign keys in reverse order, but the data dropped by Up is not brought back.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration79 : DbMigration
    {
        public override void Up()
        {
            // Foreign keys go first and their indexes next, because SQL Server will not drop a
            // column that a constraint or index still depends on. The table itself is dropped
            // last, once nothing references it.
            DropForeignKey("dbo.ArmoryDevices", "PairedArmoryDeviceId", "dbo.ArmoryDevices");
            DropForeignKey("dbo.ShootingGalleryPairs", "ShootingGalleryClientId", "dbo.ArmoryDevices");
            DropForeignKey("dbo.ShootingGalleryPairs", "ShootingGalleryEquipmentId", "dbo.ArmoryDevices");
            DropIndex("dbo.ArmoryDevices", new[] { "PairedArmoryDeviceId" });
            DropIndex("dbo.ShootingGalleryPairs", new[] { "ShootingGalleryClientId" });
            DropIndex("dbo.ShootingGalleryPairs", new[] { "ShootingGalleryEquipmentId" });
            DropColumn("dbo.ArmoryDevices", "IsShootingGalleryEquipment");
            DropColumn("dbo.ArmoryDevices", "PairedArmoryDeviceId");
            DropColumn("dbo.ArmoryDevices", "ShootingGalleryTeamColorId");
            DropTable("dbo.ShootingGalleryPairs");
        }
        
        public override void Down()
        {
            // The table is rebuilt without its foreign keys, which are added only at the end,
            // after the indexes exist.
            CreateTable(
                "dbo.ShootingGalleryPairs",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ShootingGalleryClientId = c.Guid(),
                        ShootingGalleryEquipmentId = c.Guid(),
                        ShootingGalleryTeamColorId = c.Short(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.ArmoryDevices", "ShootingGalleryTeamColorId", c => c.Short(nullable: false));
            AddColumn("dbo.ArmoryDevices", "PairedArmoryDeviceId", c => c.Guid());
            AddColumn("dbo.ArmoryDevices", "IsShootingGalleryEquipment", c => c.Boolean(nullable: false));
            CreateIndex("dbo.ShootingGalleryPairs", "ShootingGalleryEquipmentId");
            CreateIndex("dbo.ShootingGalleryPairs", "ShootingGalleryClientId");
            CreateIndex("dbo.ArmoryDevices", "PairedArmoryDeviceId");
            // Foreign keys come last because each one needs its column already in place; all three
            // reference ArmoryDevices.Id.
            AddForeignKey("dbo.ShootingGalleryPairs", "ShootingGalleryEquipmentId", "dbo.ArmoryDevices", "Id");
            AddForeignKey("dbo.ShootingGalleryPairs", "ShootingGalleryClientId", "dbo.ArmoryDevices", "Id");
            AddForeignKey("dbo.ArmoryDevices", "PairedArmoryDeviceId", "dbo.ArmoryDevices", "Id");
        }
    }
}
