namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class Migration108 : DbMigration
    {
        /// <summary>
        /// Update the value used for Valkyrie damage as this new functionality was added, redundant update.
        /// </summary>
        private const string UpdateValkyrieDamage2 = "update dbo.SystemInformations set ValkyrieDamage = 50 where ValkyrieDamage = 0";

        /// <summary>
        /// Update the value used for Valkyrie HostDeviceMedic as this new functionality was added, redundant update.
        /// </summary>
        private const string UpdateValkyrieMedicDamage2 = "update dbo.SystemInformations set ValkyrieMedicDamage = -50 where ValkyrieMedicDamage = 0";

        /// <summary>
        /// Repeats the Migration107 statements; because each one only matches rows still at 0, rows
        /// already updated are left unchanged.
        /// </summary>
        public override void Up()
        {
            Sql(UpdateValkyrieDamage2);
            Sql(UpdateValkyrieMedicDamage2);
        }       

        /// <summary>
        /// Empty, so stepping down leaves the damage values as they are.
        /// </summary>
        public override void Down()
        {
          
        }

    }
}
