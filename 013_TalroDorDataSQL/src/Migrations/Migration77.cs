/*
 * Resets UploadState to 0 on matches of type 1, 2 or 8, then adds a non-null short
 * LastEquipmentAssignmentDeviceTypeFilter column with default 0.
 */
using System.Data.Entity.Migrations;
 
namespace TalroDor.Data.SQL.Migrations
{
    public partial class Migration77 : DbMigration
    {
        const string resetUnrankedUploadState = @"update matches set UploadState = 0 where matchtype = 1 or matchtype = 2 or matchtype = 8";


        public override void Up()
        {
            Sql(resetUnrankedUploadState);
            AddColumn("dbo.SystemInformations", "LastEquipmentAssignmentDeviceTypeFilter", c => c.Short(nullable: false, defaultValue: 0));
        }
        
        /// <summary>
        /// Only the column is dropped; the UploadState values overwritten in Up are not restored.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.SystemInformations", "LastEquipmentAssignmentDeviceTypeFilter");
        }
    }
}
