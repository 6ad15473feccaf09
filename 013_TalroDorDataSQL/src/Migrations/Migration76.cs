/*
 * Adds a non-null boolean HighVisibilityMode column to SystemInformations, false for existing
 * rows; Down drops it again.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration76 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "HighVisibilityMode", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "HighVisibilityMode");
        }
    }
}
