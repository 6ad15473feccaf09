namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class Migration0 : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration0));

        public override void Up()
        {
            CreateTable(
                "ic.Element",
                c => new
                    {
                        ElementID = c.Guid(nullable: false),
                        ParentID = c.Guid(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        SystemTypeID = c.Guid(nullable: false),
                        Reference = c.String(maxLength: 100),
                        RemoteTypeID = c.Guid(nullable: false),
                        Price = c.String(maxLength: 100),
                        ServiceID = c.Guid(nullable: false),
                        Title = c.String(maxLength: 100),
                        Frequency = c.String(maxLength: 100),
                        Damage = c.Short(nullable: false),
                        ObjectID = c.Guid(nullable: false),
                        UserName = c.String(maxLength: 100),
                        Password = c.String(maxLength: 100),
                        ElementMetaData = c.String(),
                    })
                .PrimaryKey(t => t.ElementID, clustered: false)
                .Index(t => t.ParentID, name: "IDX_Element_ParentID");
        }
        
        public override void Down()
        {
            DropIndex("ic.Element", "IDX_Element_ParentID");
            DropTable("ic.Element");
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
            return "202408261750469_Migration0";
          }
        }
    }
}
