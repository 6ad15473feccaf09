/*
 * Adds a required FacilityId Guid column to both mission cards and show cards; Down drops the two
 * columns in the opposite order, leaving both tables as they were before.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration87 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MissionCards", "FacilityId", c => c.Guid(nullable: false));
            AddColumn("dbo.ShowCards", "FacilityId", c => c.Guid(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ShowCards", "FacilityId");
            DropColumn("dbo.MissionCards", "FacilityId");
        }
    }
}
