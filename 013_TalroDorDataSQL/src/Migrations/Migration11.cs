/*
 * Makes GameModeTeamRoles.GameModeTeamId nullable on upgrade and required again on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration11 : DbMigration
    {
        public override void Up()
        {
            // The index on the column is dropped before the alter and rebuilt after it, since SQL
            // Server won't alter a column an index depends on.
            DropIndex("dbo.GameModeTeamRoles", new[] { "GameModeTeamId" });
            AlterColumn("dbo.GameModeTeamRoles", "GameModeTeamId", c => c.Guid());
            CreateIndex("dbo.GameModeTeamRoles", "GameModeTeamId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.GameModeTeamRoles", new[] { "GameModeTeamId" });
            AlterColumn("dbo.GameModeTeamRoles", "GameModeTeamId", c => c.Guid(nullable: false));
            CreateIndex("dbo.GameModeTeamRoles", "GameModeTeamId");
        }
    }
}
