/*
 * Entity Framework migration whose Up and Down steps leave the schema unchanged.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration0 : DbMigration
    {
        public override void Up()
        {
            
        }
        
        public override void Down()
        {
            
        }
    }
}
