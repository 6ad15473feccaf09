/*
 * Reverses this migration's schema by removing the tables for armory devices, game modes,
 * inventory, matches and shooting galleries from the dbo schema. It runs in three phases: foreign
 * key constraints first, then the indexes on the foreign key columns, then the tables. Entity
 * Framework migrations call Down when the database is rolled back past this migration.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration0 : DbMigration
    {
        /// <summary>
        /// Each step names its table with the dbo schema prefix and its columns exactly as they
        /// appear in the database, so renaming a table or column elsewhere means updating these
        /// strings to match.
        /// </summary>
        public override void Down()
        {
            // Constraints go first because SQL Server will not drop a table that a foreign key
            // constraint still references.
            DropForeignKey("dbo.ShootingGalleryPairs", "ShootingGalleryEquipmentId", "dbo.ArmoryDevices");
            DropForeignKey("dbo.ShootingGalleryPairs", "ShootingGalleryClientId", "dbo.ArmoryDevices");
            // MatchEvents points at MatchHostDevices through four separate columns, each with its
            // own constraint, so each one is dropped by its own call.
            DropForeignKey("dbo.MatchEvents", "ShooterMatchHostDeviceId2", "dbo.MatchHostDevices");
            DropForeignKey("dbo.MatchEvents", "ShooterMatchHostDeviceId1", "dbo.MatchHostDevices");
            DropForeignKey("dbo.MatchEvents", "ShooterMatchHostDeviceId", "dbo.MatchHostDevices");
            DropForeignKey("dbo.MatchEvents", "MatchHostDeviceId", "dbo.MatchHostDevices");
            DropForeignKey("dbo.MatchHostDevices", "MatchTeamId", "dbo.MatchTeams");
            DropForeignKey("dbo.MatchTeams", "MatchId", "dbo.Matches");
            DropForeignKey("dbo.MatchSlaveDevices", "MatchHostDeviceId", "dbo.MatchHostDevices");
            DropForeignKey("dbo.MatchEvents", "MatchId", "dbo.Matches");
            DropForeignKey("dbo.InventoryItems", "InventoryCategoryId", "dbo.InventoryCategories");
            DropForeignKey("dbo.ArmoryDevices", "HighVolumeGameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropForeignKey("dbo.ArmoryDevices", "GameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropForeignKey("dbo.ArmoryDevices", "CustomGameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropForeignKey("dbo.GameModeTeamRoles", "GameModeTeamId", "dbo.GameModeTeams");
            DropForeignKey("dbo.GameModeTeams", "GameModeId", "dbo.GameModes");
            // GameModeRules references itself through ParentGameModeRuleId to form a parent and
            // child hierarchy of rules.
            DropForeignKey("dbo.GameModeRules", "ParentGameModeRuleId", "dbo.GameModeRules");
            DropForeignKey("dbo.GameModeRules", "GameModeId", "dbo.GameModes");
            DropForeignKey("dbo.ArmoryDevices", "ArmoryDeviceGroupId", "dbo.ArmoryDeviceGroups");
            // No index name is given, so Entity Framework derives the conventional IX_ name from
            // the listed columns; an index created under any other name would not be found.
            DropIndex("dbo.ShootingGalleryPairs", new[] { "ShootingGalleryEquipmentId" });
            DropIndex("dbo.ShootingGalleryPairs", new[] { "ShootingGalleryClientId" });
            DropIndex("dbo.MatchTeams", new[] { "MatchId" });
            DropIndex("dbo.MatchSlaveDevices", new[] { "MatchHostDeviceId" });
            DropIndex("dbo.MatchHostDevices", new[] { "MatchTeamId" });
            DropIndex("dbo.MatchEvents", new[] { "ShooterMatchHostDeviceId2" });
            DropIndex("dbo.MatchEvents", new[] { "ShooterMatchHostDeviceId1" });
            DropIndex("dbo.MatchEvents", new[] { "ShooterMatchHostDeviceId" });
            DropIndex("dbo.MatchEvents", new[] { "MatchId" });
            DropIndex("dbo.MatchEvents", new[] { "MatchHostDeviceId" });
            DropIndex("dbo.InventoryItems", new[] { "InventoryCategoryId" });
            DropIndex("dbo.GameModeRules", new[] { "ParentGameModeRuleId" });
            DropIndex("dbo.GameModeRules", new[] { "GameModeId" });
            DropIndex("dbo.GameModeTeams", new[] { "GameModeId" });
            DropIndex("dbo.GameModeTeamRoles", new[] { "GameModeTeamId" });
            DropIndex("dbo.ArmoryDevices", new[] { "HighVolumeGameModeTeamRoleId" });
            DropIndex("dbo.ArmoryDevices", new[] { "GameModeTeamRoleId" });
            DropIndex("dbo.ArmoryDevices", new[] { "CustomGameModeTeamRoleId" });
            DropIndex("dbo.ArmoryDevices", new[] { "ArmoryDeviceGroupId" });
            // TargetMatches, SystemInformations and ArmoryTasks have no constraints or indexes
            // dropped above, so here they only need their tables removed.
            DropTable("dbo.TargetMatches");
            DropTable("dbo.SystemInformations");
            DropTable("dbo.ShootingGalleryPairs");
            DropTable("dbo.MatchTeams");
            DropTable("dbo.MatchSlaveDevices");
            DropTable("dbo.MatchHostDevices");
            DropTable("dbo.MatchEvents");
            DropTable("dbo.Matches");
            DropTable("dbo.InventoryItems");
            DropTable("dbo.InventoryCategories");
            DropTable("dbo.ArmoryTasks");
            DropTable("dbo.GameModeRules");
            DropTable("dbo.GameModes");
            DropTable("dbo.GameModeTeams");
            DropTable("dbo.GameModeTeamRoles");
            // ArmoryDevices goes before ArmoryDeviceGroups, keeping each referencing table ahead
            // of the table it referenced.
            DropTable("dbo.ArmoryDevices");
            DropTable("dbo.ArmoryDeviceGroups");
        }
    }
}
