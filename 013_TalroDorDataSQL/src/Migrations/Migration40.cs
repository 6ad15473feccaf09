/*
 * Rewrites the text of one game mode's Description and of one rule, each picked by Id. Only
 * display text changes. Down does nothing, so the earlier wording is not restored.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration40 : DbMigration
    {
        public override void Up()
        {
            // Both UPDATE statements run in one batch. A single quote inside either text would
            // have to be doubled as '' to keep the SQL string valid.
            Sql(@"
UPDATE       GameModes
SET                Description = 'Time to mix your team up. A small group of players will be chosen to be the terminators while everyone else will play as the resistance. Terminators will have to take on the rest of the players with their extreme power of 1 shot, 1 kill. The terminators also have great strength as it will take 5 hits to kill them. Both teams will have unlimited respawns. Whichever team has the most kills at the end of the 5 minutes will win. Adapting your strategy to work with your new teammates will bring the best chances of coming out on top.'
WHERE        (Id = '9B73A03F-9C1E-4E12-BACA-8BDECC27C693')

UPDATE       GameModeRules
SET                [Rule] = 'Will have 150 health instead of 50'
WHERE        (Id = '7EEC12CC-8370-4576-BAFD-6CBB4DC7105C')");
        }
        
        public override void Down()
        {
        }
    }
}
