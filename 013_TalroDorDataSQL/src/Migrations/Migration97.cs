/*
 * Sets MinimumDevices to 1 for one team role, matched by its Id, during upgrade. Down leaves the
 * value unchanged.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration97 : DbMigration
    {
        private const string UpdateRushDominator1 = "UPDATE GameModeTeamRoles set MinimumDevices = 1 WHERE Id = '88A7344A-D5E6-4934-8B7E-6FCA10E26605'";

        public override void Up()
        {
            // If no row has that Id, the update affects nothing and the migration still completes.
            Sql(UpdateRushDominator1);
        }
        
        public override void Down()
        {
        }
    }
}
