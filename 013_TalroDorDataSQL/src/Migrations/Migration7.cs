/*
 * Links matches to game modes and adds three settings columns to SystemInformations, with Down
 * removing everything in reverse order.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration7 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Matches", "GameModeId", c => c.Guid());
            AddColumn("dbo.Matches", "Completed", c => c.DateTime());
            // These three columns are non-nullable, so defaultValue 1 gives every existing
            // SystemInformations row a value when the column is added.
            AddColumn("dbo.SystemInformations", "LastMatchSetupMode", c => c.Int(nullable: false, defaultValue: 1));
            AddColumn("dbo.SystemInformations", "LastGameModeCategory", c => c.Int(nullable: false, defaultValue: 1));
            AddColumn("dbo.SystemInformations", "LastGameModeType", c => c.Int(nullable: false, defaultValue: 1));
            // Index and foreign key come after the GameModeId column they cover; being nullable,
            // it lets a match have no game mode.
            CreateIndex("dbo.Matches", "GameModeId");
            AddForeignKey("dbo.Matches", "GameModeId", "dbo.GameModes", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Matches", "GameModeId", "dbo.GameModes");
            DropIndex("dbo.Matches", new[] { "GameModeId" });
            DropColumn("dbo.SystemInformations", "LastGameModeType");
            DropColumn("dbo.SystemInformations", "LastGameModeCategory");
            DropColumn("dbo.SystemInformations", "LastMatchSetupMode");
            DropColumn("dbo.Matches", "Completed");
            DropColumn("dbo.Matches", "GameModeId");
        }
    }
}
