/*
 * Adds a required LastUpdated timestamp and IsDeleted flag to both Shows and ShowEvents, and
 * removes them again on rollback.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration50 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Shows", "LastUpdated", c => c.DateTime(nullable: false));
            AddColumn("dbo.Shows", "IsDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.ShowEvents", "LastUpdated", c => c.DateTime(nullable: false));
            AddColumn("dbo.ShowEvents", "IsDeleted", c => c.Boolean(nullable: false));
        }
        
        /// <summary>
        /// Drops the four columns in the reverse of the order Up added them, which returns both
        /// tables to their earlier shape.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.ShowEvents", "IsDeleted");
            DropColumn("dbo.ShowEvents", "LastUpdated");
            DropColumn("dbo.Shows", "IsDeleted");
            DropColumn("dbo.Shows", "LastUpdated");
        }
    }
}
