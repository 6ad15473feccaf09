using System;

namespace PelbeNo.Common.Updater
{
    /// <summary>
    /// Provides an interface for database operations including version retrieval and executing non-query commands.
    /// </summary>
    public interface IDatabaseUtility
    {
        /// <summary>
        /// Retrieves the version of the database schema.
        /// </summary>
        /// <returns>The version of the database schema as a <see cref="Version"/> object.</returns>
        Version GetSchemaVersion();

        /// <summary>
        /// Executes a non-query SQL command on the database.
        /// </summary>
        /// <param name="query">The SQL query string to execute.</param>
        /// <returns>True if the query was executed successfully; otherwise, false.</returns>
        /// <remarks>A non-query SQL command changes the state of the database without returning any data.</remarks>
        bool ExecuteNonQuery(string query);
    }
}
