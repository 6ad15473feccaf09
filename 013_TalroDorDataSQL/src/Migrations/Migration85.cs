/*
 * Moves facility field names out of the show and mission card link tables into a new
 * FacilityFields table, which both link tables reference through FacilityFieldId. Each direction
 * orders its steps so that keys and constraints are removed before the columns or tables they
 * cover, and the new table exists before anything points at it.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration85 : DbMigration
    {
        public override void Up()
        {
            // The Id-based keys must go first, because Up drops both Id columns at the end.
            DropPrimaryKey("dbo.ShowFacilityFields");
            DropPrimaryKey("dbo.MissionCardFacilityFields");
            CreateTable(
                "dbo.FacilityFields",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        FacilityId = c.Guid(nullable: false),
                        FacilityFieldName = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // The pair becomes the key, so each show or mission card can link a given facility
            // field only once; existing duplicate pairs would make this step fail.
            AddPrimaryKey("dbo.ShowFacilityFields", new[] { "ShowId", "FacilityFieldId" });
            AddPrimaryKey("dbo.MissionCardFacilityFields", new[] { "MissionCardId", "FacilityFieldId" });
            CreateIndex("dbo.ShowFacilityFields", "FacilityFieldId");
            CreateIndex("dbo.MissionCardFacilityFields", "FacilityFieldId");
            AddForeignKey("dbo.ShowFacilityFields", "FacilityFieldId", "dbo.FacilityFields", "Id");
            AddForeignKey("dbo.MissionCardFacilityFields", "FacilityFieldId", "dbo.FacilityFields", "Id");
            DropColumn("dbo.ShowFacilityFields", "Id");
            DropColumn("dbo.ShowFacilityFields", "FacilityFieldName");
            DropColumn("dbo.MissionCardFacilityFields", "Id");
            DropColumn("dbo.MissionCardFacilityFields", "FacilityFieldName");
        }
        
        public override void Down()
        {
            // These columns come back empty, since no step copies names back from FacilityFields
            // before that table is dropped.
            AddColumn("dbo.MissionCardFacilityFields", "FacilityFieldName", c => c.String());
            AddColumn("dbo.MissionCardFacilityFields", "Id", c => c.Guid(nullable: false));
            AddColumn("dbo.ShowFacilityFields", "FacilityFieldName", c => c.String());
            AddColumn("dbo.ShowFacilityFields", "Id", c => c.Guid(nullable: false));
            DropForeignKey("dbo.MissionCardFacilityFields", "FacilityFieldId", "dbo.FacilityFields");
            DropForeignKey("dbo.ShowFacilityFields", "FacilityFieldId", "dbo.FacilityFields");
            DropIndex("dbo.MissionCardFacilityFields", new[] { "FacilityFieldId" });
            DropIndex("dbo.ShowFacilityFields", new[] { "FacilityFieldId" });
            DropPrimaryKey("dbo.MissionCardFacilityFields");
            DropPrimaryKey("dbo.ShowFacilityFields");
            DropTable("dbo.FacilityFields");
            AddPrimaryKey("dbo.MissionCardFacilityFields", "Id");
            AddPrimaryKey("dbo.ShowFacilityFields", "Id");
        }
    }
}
