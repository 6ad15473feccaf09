namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration3 : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201510052021394_Migration3"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Migration3));

        public override void Up()
        {
            DropForeignKey("dbo.ArmoryDevices", "CustomGameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropForeignKey("dbo.ArmoryDevices", "GameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropForeignKey("dbo.ArmoryDevices", "HighVolumeGameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropIndex("dbo.ArmoryDevices", new[] { "CustomGameModeTeamRoleId" });
            DropIndex("dbo.ArmoryDevices", new[] { "GameModeTeamRoleId" });
            DropIndex("dbo.ArmoryDevices", new[] { "HighVolumeGameModeTeamRoleId" });
            AddColumn("dbo.Matches", "UploadState", c => c.Int(nullable: false));
            AddColumn("dbo.MatchHostDevices", "GameModeTeamRoleId", c => c.Guid(nullable: false));
            AddColumn("dbo.MatchTeams", "GameModeTeamId", c => c.Guid(nullable: false));
            CreateIndex("dbo.MatchHostDevices", "GameModeTeamRoleId");
            CreateIndex("dbo.MatchTeams", "GameModeTeamId");
            AddForeignKey("dbo.MatchHostDevices", "GameModeTeamRoleId", "dbo.GameModeTeamRoles", "Id", cascadeDelete: true);
            AddForeignKey("dbo.MatchTeams", "GameModeTeamId", "dbo.GameModeTeams", "Id", cascadeDelete: true);
            DropColumn("dbo.ArmoryDevices", "CustomGameModeTeamRoleId");
            DropColumn("dbo.ArmoryDevices", "GameModeTeamRoleId");
            DropColumn("dbo.ArmoryDevices", "HighVolumeGameModeTeamRoleId");
            DropColumn("dbo.Matches", "Uploaded");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Matches", "Uploaded", c => c.Boolean(nullable: false));
            AddColumn("dbo.ArmoryDevices", "HighVolumeGameModeTeamRoleId", c => c.Guid(nullable: false));
            AddColumn("dbo.ArmoryDevices", "GameModeTeamRoleId", c => c.Guid(nullable: false));
            AddColumn("dbo.ArmoryDevices", "CustomGameModeTeamRoleId", c => c.Guid(nullable: false));
            DropForeignKey("dbo.MatchTeams", "GameModeTeamId", "dbo.GameModeTeams");
            DropForeignKey("dbo.MatchHostDevices", "GameModeTeamRoleId", "dbo.GameModeTeamRoles");
            DropIndex("dbo.MatchTeams", new[] { "GameModeTeamId" });
            DropIndex("dbo.MatchHostDevices", new[] { "GameModeTeamRoleId" });
            DropColumn("dbo.MatchTeams", "GameModeTeamId");
            DropColumn("dbo.MatchHostDevices", "GameModeTeamRoleId");
            DropColumn("dbo.Matches", "UploadState");
            CreateIndex("dbo.ArmoryDevices", "HighVolumeGameModeTeamRoleId");
            CreateIndex("dbo.ArmoryDevices", "GameModeTeamRoleId");
            CreateIndex("dbo.ArmoryDevices", "CustomGameModeTeamRoleId");
            AddForeignKey("dbo.ArmoryDevices", "HighVolumeGameModeTeamRoleId", "dbo.GameModeTeamRoles", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ArmoryDevices", "GameModeTeamRoleId", "dbo.GameModeTeamRoles", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ArmoryDevices", "CustomGameModeTeamRoleId", "dbo.GameModeTeamRoles", "Id", cascadeDelete: true);
        }
    }
}
