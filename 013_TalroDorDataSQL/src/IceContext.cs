/*
 * Entity Framework context that maps the application's tables and brings the schema to the latest
 * migration. InitializeDatabase registers the migration initializer and forces it to run, and it
 * should precede any other construction of the context. One-to-many cascade delete is turned off,
 * so dependent rows have to be deleted explicitly.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using TalroDor.Data.SQL.Migrations;
using ArmoryDevice = TalroDor.Data.ArmoryDevice;


namespace TalroDor.Data.SQL
{
	internal class IceContext : DbContext
	{
		// Make sure InitializeDatabase has been called before constructing an instance
		public IceContext() : base("DefaultConnection")
		{
			// Don't want the OData Web Api hanging if the SQL Server instance is temporarily busy.
			Database.CommandTimeout = 45; // seconds
		}


		public DbSet<ArmoryDeviceGroup> ArmoryDeviceGroups { get; set; }
		public DbSet<ArmoryDevice> ArmoryDevices { get; set; }
		public DbSet<ArmoryTask> ArmoryTasks { get; set; }
		public DbSet<GameModeRule> GameModeRules { get; set; }
		public DbSet<GameMode> GameModes { get; set; }
		public DbSet<GameModeTeamRole> GameModeTeamRoles { get; set; }
		public DbSet<GameModeTeam> GameModeTeams { get; set; }
		public DbSet<InventoryCategory> InventoryCategories { get; set; }
		public DbSet<InventoryItem> InventoryItems { get; set; }
		public DbSet<Match> Matches { get; set; }
		public DbSet<MatchEvent> MatchEvents { get; set; }
		public DbSet<MatchHostDevice> MatchHostDevices { get; set; }
		public DbSet<MatchSlaveDevice> MatchSlaveDevices { get; set; }
		public DbSet<MatchTeamRole> MatchTeamRoles { get; set; }
		public DbSet<MatchTeam> MatchTeams { get; set; }
		public DbSet<MissionCard> MissionCards { get; set; }
		public DbSet<MissionCardGroup> MissionCardGroups { get; set; }
		public DbSet<MissionCardGroupMission> MissionCardGroupMissions { get; set; }
		public DbSet<MissionCardFacilityField> MissionCardFacilityFields { get; set; }
		public DbSet<MobileDevice> MobileDevices { get; set; }
		public DbSet<FacilityField> FacilityFields { get; set; }
		public DbSet<SystemInformation> SystemInformations { get; set; }
		public DbSet<TargetMatch> TargetMatches { get; set; }
		public DbSet<Discount> Discounts { get; set; }
		public DbSet<InventoryItemFacility> InventoryItemFacilities { get; set; }
		public DbSet<DiscountInventoryCategory> DiscountInventoryCategories { get; set; }
		public DbSet<DiscountFacility> DiscountFacilities { get; set; }
		public DbSet<DiscountInventoryItem> DiscountInventoryItems { get; set; }
		public DbSet<Show> Shows { get; set; }
		public DbSet<ShowEvent> ShowEvents { get; set; }
		public DbSet<ShowCard> ShowCards { get; set; }
		public DbSet<ShowCardShow> ShowCardShows { get; set; }
		public DbSet<ShowFacilityField> ShowFacilityFields { get; set; }
		public DbSet<ShowPreviewDefault> ShowPreviewDefaults { get; set; }
		
		public static void InitializeDatabase()
		{
			// The static lock keeps concurrent callers from registering and running the
			// initializer at the same time.
			lock (SyncObj)
			{
				// Sets the process-wide initializer for IceContext so that pending migrations from
				// Configuration are applied when the database is first initialized.
				System.Data.Entity.Database.SetInitializer<IceContext>(new MigrateDatabaseToLatestVersion<IceContext, Configuration>());
				using (var context = new IceContext())
				{
					// Passing false runs the initializer only if it has not already run for this
					// context type in the app domain, so repeated calls don't migrate again.
					context.Database.Initialize(false);
				}
			}
		}

		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			base.OnModelCreating(modelBuilder);
			// Removing this convention stops required one-to-many relationships from cascading
			// deletes, so dependents such as team roles must be removed before their parent.
			modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
		}

		/// <summary>
		/// Shared by all instances; it guards only InitializeDatabase.
		/// </summary>
		private static readonly object SyncObj = new object();
	}
}
