/*
 * Adds a required RepeatMission flag to MissionCardGroups on upgrade and removes it on downgrade.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration95 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MissionCardGroups", "RepeatMission", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored RepeatMission value.
            DropColumn("dbo.MissionCardGroups", "RepeatMission");
        }
    }
}
