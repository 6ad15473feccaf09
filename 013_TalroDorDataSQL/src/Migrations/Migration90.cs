/*
 * Adds a required IrShotgunSlamFireEnabled flag to the system information table; Down drops the
 * column, so its stored values are lost on rollback.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration90 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "IrShotgunSlamFireEnabled", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "IrShotgunSlamFireEnabled");
        }
    }
}
