/*
 * Adds a required HideMissionRules flag to the system information table; Down removes it, dropping
 * whatever values were stored in it.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration89 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "HideMissionRules", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "HideMissionRules");
        }
    }
}
