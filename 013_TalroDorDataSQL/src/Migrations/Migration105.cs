/*
 * Sets Health to 1 on the two GameModeTeamRoles rows whose fixed Ids appear in BorgHumans and
 * BorgHeroes. If an Id is absent, its update changes nothing. Down is empty.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class Migration105 : DbMigration
    {
        private const string BorgHumans = "Update GameModeTeamRoles set Health = 1 where Id = 'ebd53c9e-323e-4279-93c8-0de6fbedabe6'";

        private const string BorgHeroes = "Update GameModeTeamRoles set Health = 1 where Id = '315cb18a-51b3-4f7a-9ada-d805faf20422'";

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
