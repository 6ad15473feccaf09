/*
 * Sets LastMatchSetupMode, LastGameModeCategory and LastGameModeType to 1 on every
 * SystemInformations row, since the update has no where clause; Down restores nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration8 : DbMigration
    {
        private const string UpdateSystemInformation = @"update systeminformations set LastMatchSetupMode = 1, LastGameModeCategory = 1, LastGameModeType = 1";

        public override void Up()
        {
            Sql(UpdateSystemInformation);
        }
        
        public override void Down()
        {
        }
    }
}
