namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class MigrationControllingSubject : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(MigrationControllingSubject));

        public override void Up()
        {
            CreateTable(
                "ic.ControllingSubject",
                c => new
                    {
                        ControllingSubjectID = c.Guid(nullable: false),
                        TargetSubjectID = c.Guid(nullable: false),
                        Sequence = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.ControllingSubjectID, t.TargetSubjectID }, clustered: false)
                .ForeignKey("ic.TargetSubject", t => t.TargetSubjectID)
                .ForeignKey("ic.Element", t => t.ControllingSubjectID)
                .Index(t => t.ControllingSubjectID)
                .Index(t => t.TargetSubjectID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("ic.ControllingSubject", "ControllingSubjectID", "ic.Element");
            DropForeignKey("ic.ControllingSubject", "TargetSubjectID", "ic.TargetSubject");
            DropIndex("ic.ControllingSubject", new[] { "TargetSubjectID" });
            DropIndex("ic.ControllingSubject", new[] { "ControllingSubjectID" });
            DropTable("ic.ControllingSubject");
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
            return "202508182254079_MigrationControllingSubject";
          }
        }
    }
}
