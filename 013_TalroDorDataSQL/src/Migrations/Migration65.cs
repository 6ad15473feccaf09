/*
 * Adjusts the two roles seeded by Migration63 and adds a third role to its zombies team, all in
 * one SQL batch.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration65 : DbMigration
    {
        public override void Up()
        {
            // Both seeded roles move to HostDeviceTypes 2183, and the zombies role's
            // MinimumDevices drops from 1 to 0. The new row reuses the zombies role name but has
            // RoleType 8. If the Migration63 rows are absent, the updates match nothing.
            var script = @"
                UPDATE GameModeTeamRoles set MinimumDevices = 0, HostDeviceTypes = 2183 where Id = 'CA9E686A-77FF-4299-8A11-E59F98DAEA07'
                UPDATE GameModeTeamRoles set HostDeviceTypes = 2183 where Id = '4DE9FF29-9D83-4D5B-AB42-06ED9895E976'
                INSERT[dbo].[GameModeTeamRoles]
                    ([Id], [GameModeTeamId], [Name], [MinimumDevices], [MaximumDevices], [AutoFill], [HostDeviceTypes], [Health], [AutoRespawnDuration], [MaximumRespawns], [Ammo], [PlayerMode], [RoleType])
                    VALUES(N'08E0D639-0A44-4805-976A-B859B4C9039E', N'CA9E686A-77FF-4299-8A11-E59F98DAEA07', 'GameModeTeamRole_Zombies', 0, 1000, 0, 2183, 1000, 0, 0, 0, 1, 8)
                ";
            Sql(script);
        }

        public override void Down()
        {
        }
    }
}
