/*
 * Adds a required int column, OwnerId, to ChangeFunds, the table Migration59 creates, so this
 * migration must run after that one; Down drops the column.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration60 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ChangeFunds", "OwnerId", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ChangeFunds", "OwnerId");
        }
    }
}
