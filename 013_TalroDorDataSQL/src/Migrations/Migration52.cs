/*
 * Rewrites display names in the game-mode tables into prefixed keys with spaces, hyphens and
 * exclamation marks removed, and builds description and rule keys from them.
 */
using System.Data.Entity.Migrations;

namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration52 : DbMigration
    {
        public override void Up()
        {
            // Order matters: Description and Rule read the already-renamed Name, so 'Rush Mode!'
            // in Category 1 gives 'GameMode_RushMode_1_Description', and a child rule with
            // OrderIndex 3 under a parent with index 2 gives 'GameMode_RushMode_1_Rule_2_3'.
            Sql(@"
                UPDATE GameModes SET [Name] = CONCAT('GameMode_', REPLACE(REPLACE(REPLACE([Name], ' ', ''),'-',''), '!',''));
                UPDATE GameModes SET [Description] = CONCAT([Name], '_', Category, '_', 'Description');
                

                UPDATE gmr SET gmr.[Rule] = CONCAT(gm.[Name], '_', gm.Category, '_',
                    (SELECT
                    CASE WHEN ParentGameModeRuleId IS NULL THEN
	                    CONCAT('Rule_', gmr.OrderIndex)
                    ELSE 
	                    CONCAT('Rule_', CAST((Select gmr2.OrderIndex from GameModeRules gmr2 where gmr2.Id = gmr.ParentGameModeRuleId) as VARCHAR(max)), '_', gmr.OrderIndex)
                    END))
                FROM GameModeRules gmr
                JOIN GameModes gm on gm.id = gmr.GameModeId;

                UPDATE GameModeTeams set [Name] = CONCAT('GameModeTeam_', REPLACE(REPLACE(REPLACE(GameModeTeams.[Name], ' ', ''),'-',''), '!',''));

                UPDATE GameModeTeamRoles set [Name] = CONCAT('GameModeTeamRole_', REPLACE(REPLACE(REPLACE([Name], ' ', ''), '-',''), '!',''));
                ");
        }

        /// <summary>
        /// Reverses nothing, so rolled-back data keeps its new keys.
        /// </summary>
        public override void Down()
        {
        }
    }
}
