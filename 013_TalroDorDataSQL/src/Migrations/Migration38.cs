/*
 * Replaces HostDeviceTypes 135 with 2183 on every team role that holds exactly 135, whatever its
 * game mode. Roles with any other value are untouched.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration38 : DbMigration
    {
        private const String SqlAssignPersonalDefenseWeaponToRoles = "update gamemodeteamroles set HostDeviceTypes = 2183 where HostDeviceTypes = 135";
        
        public override void Up()
        {
            Sql(SqlAssignPersonalDefenseWeaponToRoles);
        }
        
        public override void Down()
        {
        }
    }
}
