/*
 * Up and Down change no schema or data, so applying or reverting this migration only records the
 * step.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration94 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
