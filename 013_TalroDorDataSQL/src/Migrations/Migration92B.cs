namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    public partial class Migration92B : DbMigration
    {
        public override void Up()
        {
            // Adds a required int DeviceHealthLoadingMode column to SystemInformations.
            AddColumn("dbo.SystemInformations", "DeviceHealthLoadingMode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every value stored in it.
            DropColumn("dbo.SystemInformations", "DeviceHealthLoadingMode");
        }
    }
}
