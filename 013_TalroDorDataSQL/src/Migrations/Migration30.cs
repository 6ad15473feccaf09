/*
 * Empties all match data, then changes three pieces of game-mode seed data: one game mode's name,
 * one role's respawn delay and one rule's text. Up runs the statements in the order listed. Down
 * does nothing, so rolling back keeps both the deletions and the updates.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration30 : DbMigration
    {
        private const String DeleteMatchEvents = "delete from MatchEvents";

        private const String DeleteMatchSlaveDevices = "delete from MatchSlaveDevices";

        private const String DeleteMatchHostDevices = "delete from MatchHostDevices";

        private const String DeleteMatchTeamRoles = "delete from MatchTeamRoles";

        private const String DeleteMatchTeams = "delete from MatchTeams";

        private const String DeleteMatches = "delete from Matches";

        private const String RenameHighVolumeMission = "update gamemodes set name = 'Apocalypse' where id = 'C9957B78-C61F-4178-B7EF-B6343A06D485'";

        /// <summary>
        /// The filter is on role name only, so every role called 'Non-Reservable Equipment' in any
        /// game mode gets AutoRespawnDuration 5.
        /// </summary>
        private const String DefaultApocalypseZombieTeamAutoRespawn = "update gamemodeteamroles set AutoRespawnDuration = 5 where name = 'Non-Reservable Equipment'";

        private const String UpdateTerminatorRule = "update gamemoderules set [Rule] = '250 Health, Unlimited Respawns' where id = '90D14352-BBE9-41EF-94D8-EC89503475B2'";
        
        public override void Up()
        {
            // The tables are emptied from the most dependent one down to Matches, so each table is
            // cleared before the table its rows refer to.
            Sql(DeleteMatchEvents);
            Sql(DeleteMatchSlaveDevices);
            Sql(DeleteMatchHostDevices);
            Sql(DeleteMatchTeamRoles);
            Sql(DeleteMatchTeams);
            Sql(DeleteMatches);
            Sql(RenameHighVolumeMission);
            Sql(DefaultApocalypseZombieTeamAutoRespawn);
            Sql(UpdateTerminatorRule);
        }
        
        public override void Down()
        {
        }
    }
}
