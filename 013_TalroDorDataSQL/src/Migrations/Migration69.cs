/*
 * Replaces the boolean IsAccessory column on ArmoryDeviceGroups with an integer Type column:
 * accessory rows become Type 1 and all others keep 0.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration69 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ArmoryDeviceGroups", "Type", c => c.Int(nullable: false, defaultValue: 0));
            // This must run between adding Type and dropping IsAccessory, because it reads the old
            // column to fill the new one.
            Sql(string.Format("UPDATE ArmoryDeviceGroups set Type = {0} where IsAccessory = 1", 1));
            DropColumn("dbo.ArmoryDeviceGroups", "IsAccessory");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ArmoryDeviceGroups", "IsAccessory", c => c.Boolean(nullable: false, defaultValue: false));
            // Any Type other than 1 comes back as IsAccessory false.
            Sql(string.Format("UPDATE ArmoryDeviceGroups set IsAccessory = 1 where Type = {0}", 1));
            DropColumn("dbo.ArmoryDeviceGroups", "Type");
        }
    }
}
