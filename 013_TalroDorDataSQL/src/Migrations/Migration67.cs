/*
 * Adds a required IsMember flag to MatchHostDevices on upgrade and removes it on rollback.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration67 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MatchHostDevices", "IsMember", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column loses every stored IsMember value on rollback.
            DropColumn("dbo.MatchHostDevices", "IsMember");
        }
    }
}
