/*
 * Adds seven rule texts to the game mode with Id E58DE64F-A318-4842-A5DA-8733B9A7EECE, which
 * Migration39 inserted as Platoon. Down does nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration42 : DbMigration
    {
        public override void Up()
        {
            // ParentGameModeRuleId is left out, so each row takes that column's default.
            // OrderIndex runs from 0 to 6 in the order the statements are written. A rule added
            // between two of them would need the later indexes shifted to keep the sequence.
            Sql(@"
INSERT INTO GameModeRules (Id, GameModeId, [Rule], OrderIndex) VALUES ('09EE06E2-A175-4047-A5D7-DB2608B6A9CD', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'All players have 100 health and unlimited respawns', 0)
INSERT INTO GameModeRules (Id, GameModeId, [Rule], OrderIndex) VALUES ('3020C9B2-B0D3-43BF-BBD0-CF8733BC8450', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'When 2/3rds of a team shoots one dom tube, you will automatically move onto the next round in 30 seconds', 1)
INSERT INTO GameModeRules (Id, GameModeId, [Rule], OrderIndex) VALUES ('7C61E055-D374-43D6-BC17-4B6034ED734D', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'If your entire team captures a dom tube during any given round, you will gain bonus points and move on to the next round instantly', 2)
INSERT INTO GameModeRules (Id, GameModeId, [Rule], OrderIndex) VALUES ('F7B2E41C-5B7B-47CF-9303-CE3ECC0E7694', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Players gain 50 points for each capture of the dominator. Each player can only capture one dom tube per round', 3)
INSERT INTO GameModeRules (Id, GameModeId, [Rule], OrderIndex) VALUES ('A941883A-A605-4053-A130-F062E8866314', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Every round your team completes is worth more and more points', 4)
INSERT INTO GameModeRules (Id, GameModeId, [Rule], OrderIndex) VALUES ('B448EE24-46A0-435A-B6D2-25FDAB57E82E', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Players will gain a Domination Tube icon when they have captured a dominator during that round', 5)
INSERT INTO GameModeRules (Id, GameModeId, [Rule], OrderIndex) VALUES ('F9A95DA9-23FC-4A0C-AF48-D9873021AB08', 'E58DE64F-A318-4842-A5DA-8733B9A7EECE', 'Team with the most points after 5 minutes wins', 6)");
        }
        
        public override void Down()
        {
        }
    }
}
