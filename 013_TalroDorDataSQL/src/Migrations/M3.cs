namespace TalroDor.Data.SQL.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class M3 : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(M3));

        public override void Up()
        {
            AddColumn("ic.GroupingSubject", "SimilarityThreshold", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("ic.GroupingSubject", "SimilarityThreshold");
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
            return "202508182148274_M3";
          }
        }
    }
}
