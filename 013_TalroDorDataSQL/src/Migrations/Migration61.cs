/*
 * Removes the ChangeFunds table on upgrade and rebuilds its schema on rollback.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration61 : DbMigration
    {
        public override void Up()
        {
            // Dropping the table discards every row in it.
            DropTable("dbo.ChangeFunds");
        }
        
        public override void Down()
        {
            // Rollback restores only the six columns and the primary key on Id, so the table comes
            // back empty; Amount allows 18 digits with 2 after the point.
            CreateTable(
                "dbo.ChangeFunds",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        StorefrontId = c.Guid(nullable: false),
                        UserId = c.Guid(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DateStamp = c.DateTime(nullable: false),
                        Comment = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
    }
}
