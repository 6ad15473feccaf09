namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration84 : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201901242042594_Migration84"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Migration84));
        
        public override void Up()
        {
            CreateTable(
                "dbo.ShowFacilityFields",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        FacilityFieldId = c.Guid(nullable: false),
                        ShowId = c.Guid(nullable: false),
                        DisplayValue = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Shows", t => t.ShowId)
                .Index(t => t.ShowId);
            
            CreateTable(
                "dbo.MissionCardFacilityFields",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        FacilityFieldId = c.Guid(nullable: false),
                        MissionCardId = c.Guid(nullable: false),
                        DisplayValue = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.MissionCards", t => t.MissionCardId)
                .Index(t => t.MissionCardId);
            
            CreateTable(
                "dbo.MissionCards",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Index = c.Int(nullable: false),
                        Type = c.Int(nullable: false),
                        Text = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.MissionCardGroups",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MissionCardId = c.Guid(nullable: false),
                        Index = c.Int(nullable: false),
                        IsRandom = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.MissionCards", t => t.MissionCardId)
                .Index(t => t.MissionCardId);
            
            CreateTable(
                "dbo.MissionCardGroupMissions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MissionCardGroupId = c.Guid(nullable: false),
                        Index = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.MissionCardGroups", t => t.MissionCardGroupId)
                .Index(t => t.MissionCardGroupId);
            
            CreateTable(
                "dbo.ShowCards",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Text = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ShowCardShows",
                c => new
                    {
                        ShowCardId = c.Guid(nullable: false),
                        ShowId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.ShowCardId, t.ShowId })
                .ForeignKey("dbo.Shows", t => t.ShowId)
                .ForeignKey("dbo.ShowCards", t => t.ShowCardId)
                .Index(t => t.ShowCardId)
                .Index(t => t.ShowId);
            
            AddColumn("dbo.Shows", "GameModeType", c => c.Int(nullable: false));
            AddColumn("dbo.Shows", "EnableAllGameModes", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ShowCardShows", "ShowCardId", "dbo.ShowCards");
            DropForeignKey("dbo.ShowCardShows", "ShowId", "dbo.Shows");
            DropForeignKey("dbo.MissionCardFacilityFields", "MissionCardId", "dbo.MissionCards");
            DropForeignKey("dbo.MissionCardGroupMissions", "MissionCardGroupId", "dbo.MissionCardGroups");
            DropForeignKey("dbo.MissionCardGroups", "MissionCardId", "dbo.MissionCards");
            DropForeignKey("dbo.ShowFacilityFields", "ShowId", "dbo.Shows");
            DropIndex("dbo.ShowCardShows", new[] { "ShowId" });
            DropIndex("dbo.ShowCardShows", new[] { "ShowCardId" });
            DropIndex("dbo.MissionCardGroupMissions", new[] { "MissionCardGroupId" });
            DropIndex("dbo.MissionCardGroups", new[] { "MissionCardId" });
            DropIndex("dbo.MissionCardFacilityFields", new[] { "MissionCardId" });
            DropIndex("dbo.ShowFacilityFields", new[] { "ShowId" });
            DropColumn("dbo.Shows", "EnableAllGameModes");
            DropColumn("dbo.Shows", "GameModeType");
            DropTable("dbo.ShowCardShows");
            DropTable("dbo.ShowCards");
            DropTable("dbo.MissionCardGroupMissions");
            DropTable("dbo.MissionCardGroups");
            DropTable("dbo.MissionCards");
            DropTable("dbo.MissionCardFacilityFields");
            DropTable("dbo.ShowFacilityFields");
        }
    }
}
