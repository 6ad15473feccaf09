/*
 * Adds four Invictus damage settings to SystemInformations and renumbers HostDeviceTypes 2183 to
 * 6279; Down reverses both.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Migration66 : DbMigration
    {
        public override void Up()
        {
            // The columns are non-null with defaults, so rows already in SystemInformations get
            // 25, 100, 20 and -20. The short type holds the negative medic value.
            AddColumn("dbo.SystemInformations", "InvictusStandardDamage", c => c.Short(nullable: false, defaultValue: 25));
            AddColumn("dbo.SystemInformations", "InvictusTitanDamage", c => c.Short(nullable: false, defaultValue: 100));
            AddColumn("dbo.SystemInformations", "InvictusCommandoDamage", c => c.Short(nullable: false, defaultValue: 20));
            AddColumn("dbo.SystemInformations", "InvictusMedicDamage", c => c.Short(nullable: false, defaultValue: -20));
            // Matches by value rather than by Id, so every role holding 2183, including those set
            // in Migration65, becomes 6279.
            Sql("UPDATE GamemodeTeamRoles SET HostDeviceTypes = 6279 WHERE HostDeviceTypes = 2183;");
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order they were added.
            DropColumn("dbo.SystemInformations", "InvictusMedicDamage");
            DropColumn("dbo.SystemInformations", "InvictusCommandoDamage");
            DropColumn("dbo.SystemInformations", "InvictusTitanDamage");
            DropColumn("dbo.SystemInformations", "InvictusStandardDamage");
            Sql("UPDATE GamemodeTeamRoles SET HostDeviceTypes = 2183 WHERE HostDeviceTypes = 6279;");
        }
    }
}
