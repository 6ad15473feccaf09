/*
 * Moves per-role match settings off MatchHostDevices into a new MatchTeamRoles table, so that each
 * host device points at one role row through MatchTeamRoleId instead of holding MatchTeamId,
 * GameModeTeamRoleId and its own settings. Entity Framework runs Up to apply the change and Down
 * to reverse it. The Designer part of the class supplies the migration Id and reads the target
 * model snapshot from resources; its Source is null.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration12 : DbMigration
    {
        public override void Up()
        {
            // The foreign keys and indexes on the old link columns are removed first, because SQL
            // Server will not drop a column that an index or constraint still depends on.
            DropForeignKey("dbo.MatchHostDevices", "GameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropForeignKey("dbo.MatchHostDevices", "MatchTeamId", "dbo.MatchTeams");
            DropIndex("dbo.MatchHostDevices", new[] { "MatchTeamId" });
            DropIndex("dbo.MatchHostDevices", new[] { "GameModeTeamRoleId" });
            // GameModeTeamRoleId is nullable, so a role can exist without a game-mode template,
            // while MatchTeamId is required. Both columns get an index for joins.
            CreateTable(
                "dbo.MatchTeamRoles",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MatchTeamId = c.Guid(nullable: false),
                        GameModeTeamRoleId = c.Guid(),
                        FriendlyName = c.String(nullable: false),
                        RespawnTime = c.Short(nullable: false),
                        StartingHealth = c.Short(nullable: false),
                        MaxRounds = c.Boolean(nullable: false),
                        MaxRespawns = c.Int(nullable: false),
                        PlayerMode = c.Short(nullable: false),
                        RoleType = c.Short(nullable: false),
                        NumberRoundsToWin = c.Short(nullable: false),
                        TimeLimit = c.Short(),
                        CreatedStamp = c.Int(nullable: false),
                        ModifiedStamp = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.GameModeTeamRoles", t => t.GameModeTeamRoleId)
                .ForeignKey("dbo.MatchTeams", t => t.MatchTeamId)
                .Index(t => t.MatchTeamId)
                .Index(t => t.GameModeTeamRoleId);
            
            // The column, its index and its foreign key are added in that order. The key can only
            // be added because MatchTeamRoles was created above.
            AddColumn("dbo.MatchHostDevices", "MatchTeamRoleId", c => c.Guid(nullable: false));
            CreateIndex("dbo.MatchHostDevices", "MatchTeamRoleId");
            AddForeignKey("dbo.MatchHostDevices", "MatchTeamRoleId", "dbo.MatchTeamRoles", "Id");
            // No values from these columns are copied into MatchTeamRoles, so the data they hold
            // is discarded.
            DropColumn("dbo.MatchHostDevices", "MatchTeamId");
            DropColumn("dbo.MatchHostDevices", "GameModeTeamRoleId");
            DropColumn("dbo.MatchHostDevices", "RespawnTime");
            DropColumn("dbo.MatchHostDevices", "StartingHealth");
            DropColumn("dbo.MatchHostDevices", "MaxRespawns");
            DropColumn("dbo.MatchHostDevices", "PlayerMode");
            DropColumn("dbo.MatchHostDevices", "RoleType");
        }
        
        public override void Down()
        {
            // The old columns are re-added first and come back without their former values.
            AddColumn("dbo.MatchHostDevices", "RoleType", c => c.Int(nullable: false));
            AddColumn("dbo.MatchHostDevices", "PlayerMode", c => c.Int(nullable: false));
            AddColumn("dbo.MatchHostDevices", "MaxRespawns", c => c.Int(nullable: false));
            AddColumn("dbo.MatchHostDevices", "StartingHealth", c => c.Short(nullable: false));
            AddColumn("dbo.MatchHostDevices", "RespawnTime", c => c.Short(nullable: false));
            AddColumn("dbo.MatchHostDevices", "GameModeTeamRoleId", c => c.Guid());
            AddColumn("dbo.MatchHostDevices", "MatchTeamId", c => c.Guid(nullable: false));
            // Every constraint that references or belongs to MatchTeamRoles must be dropped before
            // DropTable, and each index must be dropped before its column.
            DropForeignKey("dbo.MatchHostDevices", "MatchTeamRoleId", "dbo.MatchTeamRoles");
            DropForeignKey("dbo.MatchTeamRoles", "MatchTeamId", "dbo.MatchTeams");
            DropForeignKey("dbo.MatchTeamRoles", "GameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropIndex("dbo.MatchTeamRoles", new[] { "GameModeTeamRoleId" });
            DropIndex("dbo.MatchTeamRoles", new[] { "MatchTeamId" });
            DropIndex("dbo.MatchHostDevices", new[] { "MatchTeamRoleId" });
            DropColumn("dbo.MatchHostDevices", "MatchTeamRoleId");
            DropTable("dbo.MatchTeamRoles");
            // The indexes are rebuilt before the foreign keys, the reverse of the order in which
            // Up removed them.
            CreateIndex("dbo.MatchHostDevices", "GameModeTeamRoleId");
            CreateIndex("dbo.MatchHostDevices", "MatchTeamId");
            AddForeignKey("dbo.MatchHostDevices", "MatchTeamId", "dbo.MatchTeams", "Id");
            AddForeignKey("dbo.MatchHostDevices", "GameModeTeamRoleId", "dbo.GameModeTeamRoles", "Id");
        }
    }
}
