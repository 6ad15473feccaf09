/*
 * Adds a required Guid column, FacilityId, to Shows without any foreign key or index; Down removes
 * the column and its values.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration58 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Shows", "FacilityId", c => c.Guid(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Shows", "FacilityId");
        }
    }
}
