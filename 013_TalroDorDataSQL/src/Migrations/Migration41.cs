/*
 * Turns off FriendlyFire for one game mode and sets HostDeviceTypes to 0 for one team role, each
 * selected by Id. Down does nothing.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration41 : DbMigration
    {
        public override void Up()
        {
            Sql(@"
UPDATE       GameModes
SET                FriendlyFire = 0
WHERE        (Id = 'AFF34329-0ADC-4D12-AC7B-187BA476D368')

UPDATE       GameModeTeamRoles
SET                HostDeviceTypes = 0
WHERE        (Id = '68F480C2-895D-4402-B94F-2F1316FAC978')
");
        }
        
        public override void Down()
        {
        }
    }
}
