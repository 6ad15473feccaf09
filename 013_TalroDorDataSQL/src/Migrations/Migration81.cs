/*
 * Adds a nullable string PhoneConnectionPassword column to SystemInformations on Up; Down drops it
 * and any values stored in it.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration81 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SystemInformations", "PhoneConnectionPassword", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "PhoneConnectionPassword");
        }
    }
}
