/*
 * Removes the LastUpdated and IsDeleted columns from ShowEvents again, keeping the ones
 * Migration50 added to Shows.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration51 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.ShowEvents", "LastUpdated");
            DropColumn("dbo.ShowEvents", "IsDeleted");
        }
        
        /// <summary>
        /// Re-creates both ShowEvents columns as required, matching their Migration50 definitions.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.ShowEvents", "IsDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.ShowEvents", "LastUpdated", c => c.DateTime(nullable: false));
        }
    }
}
