/*
 * Adds an optional Guid LicensedFacilityId to Matches, and existing matches get null. Down removes
 * the column along with its values.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration35 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Matches", "LicensedFacilityId", c => c.Guid(nullable: true));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Matches", "LicensedFacilityId");
        }
    }
}
