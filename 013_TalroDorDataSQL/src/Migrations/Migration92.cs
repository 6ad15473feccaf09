/*
 * Renames two team roles and turns on friendly fire for one game mode during upgrade. Down is
 * empty, so none of these updates is reverted.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration92 : DbMigration
    {
        private const string EnableFriendlyFireOnTraditionalTestGame = "UPDATE GameModes SET [FriendlyFire] = 1 where id = '2BD35F5F-9018-4296-907D-241D365F57F7'";
        
        /// <summary>
        /// Holds two UPDATE statements in one batch, each matching a single role by Id. An Id with
        /// no row updates nothing.
        /// </summary>
        private string _sql = @"
            UPDATE GameModeTeamRoles SET Name = 'GameModeTeamRole_Zombies_Accessories' WHERE Id = '08E0D639-0A44-4805-976A-B859B4C9039E'
            UPDATE GameModeTeamRoles SET Name = 'GameModeTeamRole_Zombies_Players' WHERE Id = 'CA9E686A-77FF-4299-8A11-E59F98DAEA07'
        ";
        public override void Up()
        {
            Sql(_sql);
            Sql(EnableFriendlyFireOnTraditionalTestGame);
        }        

        public override void Down()
        {
        }
    }
}
