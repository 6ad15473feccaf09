namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class M2 : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(M2));

        public override void Up()
        {
            CreateTable(
                "ic.TargetSubject",
                c => new
                    {
                        TargetSubjectID = c.Guid(nullable: false),
                        GroupingSubjectID = c.Guid(nullable: false),
                        Similarity = c.Int(nullable: false),
                        Salience = c.Short(nullable: false),
                        Fidelity = c.Short(nullable: false),
                    })
                .PrimaryKey(t => t.TargetSubjectID, clustered: false)
                .ForeignKey("ic.GroupingSubject", t => t.GroupingSubjectID)
                .ForeignKey("ic.Element", t => t.TargetSubjectID)
                .Index(t => t.TargetSubjectID)
                .Index(t => t.GroupingSubjectID);
            
            CreateTable(
                "ic.GroupingSubject",
                c => new
                    {
                        GroupingSubjectID = c.Guid(nullable: false),
                        Number = c.Int(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        DataObjectID = c.Guid(nullable: false),
                        UserProfileID = c.Guid(nullable: false),
                        Threat = c.String(maxLength: 100),
                        StateID = c.Int(nullable: false),
                        MemberPath = c.String(maxLength: 100),
                        EvaluateWithoutLearning = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.GroupingSubjectID, clustered: false)
                .ForeignKey("ic.Element", t => t.GroupingSubjectID)
                .Index(t => t.GroupingSubjectID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("ic.TargetSubject", "TargetSubjectID", "ic.Element");
            DropForeignKey("ic.GroupingSubject", "GroupingSubjectID", "ic.Element");
            DropForeignKey("ic.TargetSubject", "GroupingSubjectID", "ic.GroupingSubject");
            DropIndex("ic.GroupingSubject", new[] { "GroupingSubjectID" });
            DropIndex("ic.TargetSubject", new[] { "GroupingSubjectID" });
            DropIndex("ic.TargetSubject", new[] { "TargetSubjectID" });
            DropTable("ic.GroupingSubject");
            DropTable("ic.TargetSubject");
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
            return "202508182143356_M2";
          }
        }
    }
}
