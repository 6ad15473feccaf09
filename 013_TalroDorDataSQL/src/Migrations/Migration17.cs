namespace TalroDor.Data.SQL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Migration17 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            string sql = "UPDATE GameModes SET Type = 0 WHERE(Id IN('13256D39-387E-4AF6-8184-685F93C9EBA0', '7CF0BC94-BBCA-4B43-BAD6-01B1022E8A8A', 'E45E3C77-1670-4DED-9C2A-2072A84CA643', '952BB970-3305-41CC-BE5C-DC2181D43AF6', '89201788-0334-447F-BD10-70BD762427BD', '639ED4AA-9A44-4EB4-ABE4-F9F43A11983F', '22B9816F-B637-4F04-8F35-4033D3D8EE77', '862A49B8-3C40-4972-9F9D-29EF66EAF69A'))";;
            Sql(sql);
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201604062117411_Migration17"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Migration17));
    }
}
