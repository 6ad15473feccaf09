/*
 * Public entry point that runs the database context's initialization and migrations.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data.Services;

namespace TalroDor.Data.SQL
{
	public static class DatabaseAdminService
	{
		public static void InitializeDatabase()
		{
			IceContext.InitializeDatabase();
		}
	}
}
