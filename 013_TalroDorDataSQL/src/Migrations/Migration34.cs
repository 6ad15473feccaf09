/*
 * Makes GameModes.Description nullable.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration34 : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.GameModes", "Description", c => c.String());
        }
        
        public override void Down()
        {
            // Restoring NOT NULL fails while any row holds a null Description, so those rows must
            // be filled first.
            AlterColumn("dbo.GameModes", "Description", c => c.String(nullable: false));
        }
    }
}
