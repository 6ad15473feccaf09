/*
 * Deletes duplicate game mode rules when upgrading. Down is empty, so removed rows are not
 * restored.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration100 : DbMigration
    {
        /// <summary>
        /// Numbers the rows of each GameModeId and rule pair by OrderIndex and deletes every row
        /// after the first through the CTE, so rows with OrderIndex 2, 5 and 7 keep only the row
        /// with 2.
        /// </summary>
        private const string RemoveDuplicateRules = @"
        WITH gmr AS (
        SELECT
            id,
            GameModeId,
        [rule],
        ROW_NUMBER() OVER(
            PARTITION BY
        gamemodeid,
        [rule]
        ORDER BY
        gamemodeid,
        orderindex
        ) row_num
            FROM
        GameModeRules
        )
        DELETE FROM gmr
            WHERE row_num > 1";

        public override void Up()
        {
            Sql(RemoveDuplicateRules);
        }
        
        public override void Down()
        {
        }
    }
}
