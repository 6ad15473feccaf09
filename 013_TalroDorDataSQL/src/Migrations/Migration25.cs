/*
 * Adds a required money-style Bonus column to MatchHostDevices, and removes it on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration25 : DbMigration
    {
        public override void Up()
        {
            // precision 18 with scale 2 gives decimal(18,2): up to 16 digits before the point and
            // 2 after. For example, SQL Server stores 12.345 as 12.35.
            AddColumn("dbo.MatchHostDevices", "Bonus", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            // Dropping the column also discards every Bonus value stored in it.
            DropColumn("dbo.MatchHostDevices", "Bonus");
        }
    }
}
