/*
 * Sets Health to 25 on the same two GameModeTeamRoles Ids that Migration105 set to 1, so applying
 * both in order leaves 25. Other rows are untouched, and Down is empty.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class Migration106 : DbMigration
    {
        private const string BorgHumans = "Update GameModeTeamRoles set Health = 25 where Id = 'ebd53c9e-323e-4279-93c8-0de6fbedabe6'";

        private const string BorgHeroes = "Update GameModeTeamRoles set Health = 25 where Id = '315cb18a-51b3-4f7a-9ada-d805faf20422'";

        public override void Up()
        {
            Sql(BorgHumans);
            Sql(BorgHeroes);
        }       

        public override void Down()
        {
          
        }

    }
}
