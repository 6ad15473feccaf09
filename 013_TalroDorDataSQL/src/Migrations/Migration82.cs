namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Migration82 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "SmgMagazineSize", c => c.Short(nullable: false, defaultValue: (short)30));
            AddColumn("dbo.SystemInformations", "InvictusMagazineSize", c => c.Short(nullable: false, defaultValue: (short)30));
            AddColumn("dbo.SystemInformations", "InvictusShieldEnabled", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("dbo.SystemInformations", "InvictusFlashlightEnabled", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("dbo.SystemInformations", "InvictusHalfTriggerEffectMode", c => c.Int(nullable: false, defaultValue: 1));
            AddColumn("dbo.SystemInformations", "InvictusGripTriggerEffectMode", c => c.Int(nullable: false, defaultValue: 3));
            AddColumn("dbo.SystemInformations", "IrShotgunMagazineSize", c => c.Short(nullable: false, defaultValue: (short)5));
            AddColumn("dbo.SystemInformations", "RespawnProtectionEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.SystemInformations", "LedModeType", c => c.Int(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "LedModeType");
            DropColumn("dbo.SystemInformations", "RespawnProtectionEnabled");
            DropColumn("dbo.SystemInformations", "IrShotgunMagazineSize");
            DropColumn("dbo.SystemInformations", "InvictusGripTriggerEffectMode");
            DropColumn("dbo.SystemInformations", "InvictusHalfTriggerEffectMode");
            DropColumn("dbo.SystemInformations", "InvictusFlashlightEnabled");
            DropColumn("dbo.SystemInformations", "InvictusShieldEnabled");
            DropColumn("dbo.SystemInformations", "InvictusMagazineSize");
            DropColumn("dbo.SystemInformations", "SmgMagazineSize");
        }
    }
}
