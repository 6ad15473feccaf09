/*
 * Sets Color to 0 on every GameModeTeams row whose DisplayType is 0.
 */
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration72 : DbMigration
    {
        private const string Sql = "Update GameModeTeams Set Color = 0 where DisplayType = 0";

        public override void Up()
        {
            // The base prefix is needed because the constant named Sql hides the inherited method.
            base.Sql(Sql);
        }
        
        /// <summary>
        /// Left empty, so rolling back keeps the reset colours.
        /// </summary>
        public override void Down()
        {
            
        }
    }
}
