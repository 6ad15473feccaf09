/*
 * Gives game modes an optional default show through a nullable DefaultShowId column on
 * dbo.GameModes, indexed and keyed to dbo.Shows.Id, and undoes the three steps in reverse order on
 * downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration47 : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing rows stay valid with no show assigned.
            AddColumn("dbo.GameModes", "DefaultShowId", c => c.Guid());
            CreateIndex("dbo.GameModes", "DefaultShowId");
            AddForeignKey("dbo.GameModes", "DefaultShowId", "dbo.Shows", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.GameModes", "DefaultShowId", "dbo.Shows");
            DropIndex("dbo.GameModes", new[] { "DefaultShowId" });
            DropColumn("dbo.GameModes", "DefaultShowId");
        }
    }
}
