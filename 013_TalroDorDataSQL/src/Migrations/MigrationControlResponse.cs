namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class MigrationControlResponse : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(MigrationControlResponse));

        public override void Up()
        {
            CreateTable(
                "ic.ControlResponse",
                c => new
                    {
                        ControlResponseID = c.Guid(nullable: false),
                        TargetSubjectID = c.Guid(nullable: false),
                        Sequence = c.Int(nullable: false),
                        ReconciledResponseID = c.Guid(),
                    })
                .PrimaryKey(t => new { t.ControlResponseID, t.TargetSubjectID }, clustered: false)
                .ForeignKey("ic.ControlSubject", t => t.ReconciledResponseID)
                .ForeignKey("ic.TargetSubject", t => t.TargetSubjectID)
                .ForeignKey("ic.Element", t => t.ControlResponseID)
                .Index(t => t.ControlResponseID)
                .Index(t => t.TargetSubjectID)
                .Index(t => t.ReconciledResponseID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("ic.ControlResponse", "ControlResponseID", "ic.Element");
            DropForeignKey("ic.ControlResponse", "TargetSubjectID", "ic.TargetSubject");
            DropForeignKey("ic.ControlResponse", "ReconciledResponseID", "ic.ControlSubject");
            DropIndex("ic.ControlResponse", new[] { "ReconciledResponseID" });
            DropIndex("ic.ControlResponse", new[] { "TargetSubjectID" });
            DropIndex("ic.ControlResponse", new[] { "ControlResponseID" });
            DropTable("ic.ControlResponse");
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
          get
          {
            return Resources.GetString("Target");
          }
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
          get
          {
            return null;
          }
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
          get
          {
            return "202508182331108_MigrationControlResponse";
          }
        }
    }
}
