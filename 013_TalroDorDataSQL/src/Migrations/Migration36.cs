/*
 * Changes the device types of two team roles, sets one role's health to zero, and deletes every
 * match of MatchType 7 together with everything that hangs off it. The three steps run as raw SQL
 * in the order written. Down does nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration36 : DbMigration
    {
        public override void Up()
        {
            // Both listed roles get HostDeviceTypes 5. The second role also gets Health 0 in the
            // next statement.
            Sql(@"UPDATE       GameModeTeamRoles
                  SET          HostDeviceTypes = 5
                  FROM         GameModeTeamRoles
                  WHERE        GameModeTeamRoles.Id = '041665DD-D55D-47D2-B15E-F9D06E1F9468' or GameModeTeamRoles.Id = '214AEBDE-7814-480C-A216-8052273D733A'");
            Sql(@"UPDATE       GameModeTeamRoles
                  SET          Health = 0
                  FROM         GameModeTeamRoles
                  WHERE        GameModeTeamRoles.Id = '214AEBDE-7814-480C-A216-8052273D733A'");
            // Each subquery finds its rows by joining down from Matches, so the deletes must go
            // deepest first. If host devices were deleted first, their slave devices could no
            // longer be reached from a type-7 match and would stay behind. The order is slave
            // devices, host devices, roles, teams, then matches.
            Sql(@"delete from MatchSlaveDevices where Id in
                (
                    select sd.Id from matches m
                    inner join MatchTeams t on m.id = t.MatchId
                    inner join MatchTeamRoles r on t.id = r.MatchTeamId
                    inner join MatchHostDevices hd on r.id = hd.MatchTeamRoleId
	                inner join MatchSlaveDevices sd on hd.id = sd.MatchHostDeviceId
                    where m.MatchType = 7
                )
                  delete from MatchHostDevices where Id in
                  (
                      select hd.Id from matches m
                      inner join MatchTeams t on m.id = t.MatchId
                      inner join MatchTeamRoles r on t.id = r.MatchTeamId
                      inner join MatchHostDevices hd on r.id = hd.MatchTeamRoleId
                      where m.MatchType = 7
                  )

                  delete from MatchTeamRoles where Id in
                  (
                      select r.Id from matches m
                      inner join MatchTeams t on m.id = t.MatchId
                      inner join MatchTeamRoles r on t.id = r.MatchTeamId
                      where m.MatchType = 7
                  )

                  delete from MatchTeams where Id in
                  (
                      select t.Id from matches m
                      inner join MatchTeams t on m.id = t.MatchId
                      where m.MatchType = 7
                  )

                  delete from Matches where MatchType = 7");
        }
        
        public override void Down()
        {
        }
    }
}
