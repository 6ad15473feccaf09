/*
 * Adds a nullable Guid column PairedArmoryDeviceId to ArmoryDevices, indexed and made a foreign
 * key to the same table's Id, so one device row can point at another.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration13 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ArmoryDevices", "PairedArmoryDeviceId", c => c.Guid());
            CreateIndex("dbo.ArmoryDevices", "PairedArmoryDeviceId");
            AddForeignKey("dbo.ArmoryDevices", "PairedArmoryDeviceId", "dbo.ArmoryDevices", "Id");
        }
        
        public override void Down()
        {
            // Undoes Up in reverse order, dropping the constraint before the column it depends on.
            DropForeignKey("dbo.ArmoryDevices", "PairedArmoryDeviceId", "dbo.ArmoryDevices");
            DropIndex("dbo.ArmoryDevices", new[] { "PairedArmoryDeviceId" });
            DropColumn("dbo.ArmoryDevices", "PairedArmoryDeviceId");
        }
    }
}
