/*
 * Sets HostDeviceTypes to 135 on team roles whose game mode is in category 0, 1, 3 or 4. Each role
 * is reached through its team and then its game mode.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration31 : DbMigration
    {
        public override void Up()
        {
            // Roles that already hold 8 or 16 keep their value. A NULL HostDeviceTypes also fails
            // the NOT IN test, so it is left unchanged.
            Sql(@"
UPDATE       GameModeTeamRoles
SET                HostDeviceTypes = 135
FROM            GameModes INNER JOIN
                         GameModeTeams ON GameModeTeams.GameModeId = GameModes.Id INNER JOIN
                         GameModeTeamRoles ON GameModeTeamRoles.GameModeTeamId = GameModeTeams.Id
WHERE(GameModes.Category IN(0, 1, 3, 4)) AND(GameModeTeamRoles.HostDeviceTypes NOT IN(8, 16))");
        }
        
        public override void Down()
        {
        }
    }
}
