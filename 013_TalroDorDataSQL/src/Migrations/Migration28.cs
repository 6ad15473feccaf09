/*
 * Adds a required EnableDeathStreak flag to the SystemInformations table, and drops it on
 * downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration28 : DbMigration
    {
        public override void Up()
        {
            // Boolean maps to a SQL Server bit column. nullable: false makes it NOT NULL.
            AddColumn("dbo.SystemInformations", "EnableDeathStreak", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "EnableDeathStreak");
        }
    }
}
