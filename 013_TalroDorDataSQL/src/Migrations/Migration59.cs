/*
 * Creates the ChangeFunds table with Id as its primary key, and Down drops the table along with
 * all its rows.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration59 : DbMigration
    {
        public override void Up()
        {
            // ChangeAmount is decimal(18,2), allowing up to 16 digits before the point and two
            // after, for example 1234.56. ChangeFundCarrierUsername is the only column that
            // accepts null.
            CreateTable(
                "dbo.ChangeFunds",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ChangeFundCarrierId = c.Guid(nullable: false),
                        ChangeAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Timestamp = c.DateTime(nullable: false),
                        ChangeFundCarrierUsername = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.ChangeFunds");
        }
    }
}
