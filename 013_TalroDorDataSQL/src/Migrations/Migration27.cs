/*
 * Inserts two 'Players' role rows under two different GameModeTeam Ids, each with fixed settings.
 * Down removes nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration27 : DbMigration
    {
        public override void Up()
        {
            // The VALUES follow the column list in order. Both rows get MinimumDevices 1,
            // MaximumDevices 1000, HostDeviceTypes 135, Health 100 and RoleType 1. "- 1" parses as
            // unary minus, so MaximumRespawns is stored as -1. The Ids are literals, so the rows
            // have the same keys on every database.
            Sql(@"
INSERT INTO GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType) VALUES ('C3783C7F-8011-4404-B54C-B9209B9C331D', 'F88DE709-E755-4D9B-85A5-BFB1AE85D3AB', 'Players', 1, 1000, 0, 135, 100, 0, - 1, 0, 0, 1) 
INSERT INTO GameModeTeamRoles (Id, GameModeTeamId, Name, MinimumDevices, MaximumDevices, AutoFill, HostDeviceTypes, Health, AutoRespawnDuration, MaximumRespawns, Ammo, PlayerMode, RoleType) VALUES ('05298F93-F05F-4B0F-83AB-2C96141CBF16', 'D2705861-9527-4CAB-928F-DDB6D4046270', 'Players', 1, 1000, 0, 135, 100, 0, - 1, 0, 0, 1)", false);
        }
        
        /// <summary>
        /// Left empty, so both inserted roles stay in place after a downgrade.
        /// </summary>
        public override void Down()
        {
        }
    }
}
