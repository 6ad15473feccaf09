/*
 * Adds printer settings to SystemInformations: two nullable string printer names whose default is
 * "-- None --", and a non-null integer paper size whose default is 0.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration75 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "AutoMissionSummaryPrinterName", c => c.String(nullable: true, defaultValue: "-- None --"));
            AddColumn("dbo.SystemInformations", "AutoMissionSummaryPaperSize", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("dbo.SystemInformations", "AutoTradTagPrinterName", c => c.String(nullable: true, defaultValue: "-- None --"));
        }
        
        public override void Down()
        {
            // Drops the three columns in the reverse of the order in which Up added them.
            DropColumn("dbo.SystemInformations", "AutoTradTagPrinterName");
            DropColumn("dbo.SystemInformations", "AutoMissionSummaryPaperSize");
            DropColumn("dbo.SystemInformations", "AutoMissionSummaryPrinterName");
        }
    }
}
