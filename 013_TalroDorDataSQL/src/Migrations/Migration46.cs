/*
 * Creates the Shows, ShowEvents and ShowPreviewDefaults tables on upgrade and drops them on
 * downgrade. ShowEvents points at Shows through an indexed ShowId foreign key, so the downgrade
 * removes that key and index before it drops any table.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration46 : DbMigration
    {
        public override void Up()
        {
            // ShowId is non-nullable and keyed to dbo.Shows, so every ShowEvents row must name an
            // existing show; the index on ShowId serves lookups of a show's events.
            CreateTable(
                "dbo.ShowEvents",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ShowId = c.Guid(nullable: false),
                        ElapsedTime = c.Int(nullable: false),
                        CueId = c.String(),
                        DmxFrame = c.String(),
                        ControlId = c.String(),
                        HandledByLightingApp = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Shows", t => t.ShowId)
                .Index(t => t.ShowId);
            
            CreateTable(
                "dbo.Shows",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // ShowPreviewDefaults has no foreign keys: its stand, grid, region and cue ids are
            // plain nullable strings.
            CreateTable(
                "dbo.ShowPreviewDefaults",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        StandId = c.String(),
                        GridId = c.String(),
                        RegionId = c.String(),
                        CueId = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // SQL Server will not drop a table that a foreign key still references, so this key
            // goes first.
            DropForeignKey("dbo.ShowEvents", "ShowId", "dbo.Shows");
            DropIndex("dbo.ShowEvents", new[] { "ShowId" });
            DropTable("dbo.ShowPreviewDefaults");
            DropTable("dbo.Shows");
            DropTable("dbo.ShowEvents");
        }
    }
}
