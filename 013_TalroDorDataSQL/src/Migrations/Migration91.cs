/*
 * Sets DisplayType on one game mode team and creates a MobileDevices table with a GUID key and
 * optional size columns. It also adds two optional GUID columns to Matches. Down removes the
 * schema changes but leaves DisplayType as it was set.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration91 : DbMigration
    {
        /// <summary>
        /// This field named Sql hides the inherited Sql method, so Up must call base.Sql to run it.
        /// </summary>
        private static string Sql = "update gamemodeteams set DisplayType = 1 where id = 'BB02A565-C623-4E78-89CD-46AD5149C0CC'";

        public override void Up()
        {
            base.Sql(Sql);
            CreateTable(
                "dbo.MobileDevices",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Height = c.Int(),
                        Width = c.Int(),
                        Dpi = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Both columns are nullable, so existing matches get NULL without needing a default.
            AddColumn("dbo.Matches", "MissionCardId", c => c.Guid());
            AddColumn("dbo.Matches", "MissionCardGroupId", c => c.Guid());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Matches", "MissionCardGroupId");
            DropColumn("dbo.Matches", "MissionCardId");
            DropTable("dbo.MobileDevices");
        }
    }
}
