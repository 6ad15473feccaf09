/*
 * Sets UploadState to 2 on completed matches of types 1 and 2 that are still at 0, then adds a
 * non-nullable IsUploaded flag to dbo.TargetMatches.
 */
namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Migration49 : DbMigration
    {
        public override void Up()
        {
            Sql("update matches set UploadState = 2 where matchtype in (1, 2) and UploadState = 0 and completed is not null");
            AddColumn("dbo.TargetMatches", "IsUploaded", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Only the column is dropped; the UploadState update is not reversed.
            DropColumn("dbo.TargetMatches", "IsUploaded");
        }
    }
}
