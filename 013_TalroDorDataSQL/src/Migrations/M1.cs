namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class M1 : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(M1));

        public override void Up()
        {
            AlterColumn("ic.Element", "SystemTypeID", c => c.Guid(nullable: false));
            AlterColumn("ic.Element", "RemoteTypeID", c => c.Guid(nullable: false));
            AlterColumn("ic.Element", "ServiceID", c => c.Guid(nullable: false));
            AlterColumn("ic.Element", "ObjectID", c => c.Guid(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("ic.Element", "ObjectID", c => c.Guid());
            AlterColumn("ic.Element", "ServiceID", c => c.Guid());
            AlterColumn("ic.Element", "RemoteTypeID", c => c.Guid());
            AlterColumn("ic.Element", "SystemTypeID", c => c.Guid());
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
            return "202408261839553_M1";
          }
        }
    }
}
