/*
 * Adds a required AutomaticRespawnPodEnabled flag to SystemInformations on upgrade and drops it on
 * downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration99 : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable but states no default, unlike the damage columns in later
            // migrations.
            AddColumn("dbo.SystemInformations", "AutomaticRespawnPodEnabled", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "AutomaticRespawnPodEnabled");
        }
    }
}
