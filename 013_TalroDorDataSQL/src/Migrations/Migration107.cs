namespace TalroDor.Data.SQL.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class Migration107 : DbMigration
    {
        /// <summary>
        /// Update the value used for Valkyrie damage as this new functionality was added.
        /// </summary>
        private const string UpdateValkyrieDamage = "update dbo.SystemInformations set ValkyrieDamage = 50 where ValkyrieDamage = 0";

        /// <summary>
        /// Update the value used for Valkyrie HostDeviceMedic as this new functionality was added.
        /// </summary>
        private const string UpdateValkyrieMedicDamage = "update dbo.SystemInformations set ValkyrieMedicDamage = -50 where ValkyrieMedicDamage = 0";

        /// <summary>
        /// Both updates touch only rows still at 0, so nonzero values already set by users are
        /// kept.
        /// </summary>
        public override void Up()
        {
            Sql(UpdateValkyrieDamage);
            Sql(UpdateValkyrieMedicDamage);
        }       

        /// <summary>
        /// Empty, so stepping down keeps the filled-in damage values.
        /// </summary>
        public override void Down()
        {
          
        }

    }
}
