using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using PelbeNo.Common.Updater;

namespace PelbeNo.Common.Database
{
    /// <summary>
    /// Database utility class handling LocalDb action.
    /// </summary>
    public class LocalDbDatabaseUtility : IDatabaseUtility
    {
        /// <summary>
        /// Used when no instance is named; it becomes the part after "(LocalDb)\" in each
        /// connection string.
        /// </summary>
        private const string DefaultInstance = "mssqllocaldb";

        public LocalDbDatabaseUtility(string filePath, string databaseName)
            : this(filePath, databaseName, DefaultInstance)
        {
        }

        public LocalDbDatabaseUtility(string filePath, string databaseName, string instanceName)
        {
            FilePath = filePath;
            DatabaseName = databaseName;
            InstanceName = instanceName;
            // Expects a single row with ID 0 whose Version column holds text such as "1.2";
            // callers may replace it through the public setter.
            SelectVersionQuery = "SELECT Version FROM SystemInformation WHERE ID = 0";
        }

        /// <summary>
        /// File path of the Database file.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Name of the local database.
        /// </summary>
        public string DatabaseName { get; private set; }

        /// <summary>
        /// Name of the local database instance (optional).
        /// </summary>
        public string InstanceName { get; private set; }

        /// <summary>
        /// Query that selects the current schema version.
        /// </summary>
        public string SelectVersionQuery { get; set; }

        /// <summary>
        /// Method that returns the current schema version of the file.
        /// </summary>
        /// <returns>Latest schema version</returns>
        public Version GetSchemaVersion()
        {
            // Opening the connection creates the database file first when it does not exist.
            using (SqlConnection localDb = GetLocalDb(FilePath, DatabaseName, InstanceName))
            {
                SqlCommand command = localDb.CreateCommand();
                command.CommandText = SelectVersionQuery;
                try
                {
                    // The scalar must be a string Version can parse; a null, missing table,
                    // non-string value or bad format all fall to the catch.
                    return new Version((string)command.ExecuteScalar());
                }
                catch (Exception)
                {
                    // Schema version could not be retrieved
                    return new Version(0, 0);
                }
            }
        }

        /// <summary>
        /// Method that executes a query on a SQL instance database.
        /// </summary>
        /// <param name="query">Query to execute</param>
        /// <returns>Status if execution succeeded</returns>
        public bool ExecuteNonQuery(string query)
        {
            // The connection is disposed after the script, so each call opens and closes its own
            // connection.
            using (SqlConnection localDb = GetLocalDb(FilePath, DatabaseName, InstanceName))
            {
                return ExecuteNonQuery(localDb, query);
            }
        }

        /// <summary>
        /// Gets and opens a local database connection.
        /// If the database does not exist it will be created.
        /// </summary>
        /// <param name="databaseFilePath">File path of the Database</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>Open database connection</returns>
        public static SqlConnection GetLocalDb(string databaseFilePath, string databaseName)
        {
            return GetLocalDb(databaseFilePath, databaseName, DefaultInstance);
        }

        /// <summary>
        /// Gets and opens a local database connection.
        /// If the database does not exist it will be created.
        /// </summary>
        /// <param name="databaseFilePath">File path of the Database</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="instanceName">Name of the local database instance. Default instance name is used if null</param>
        /// <returns>Open database connection</returns>
        public static SqlConnection GetLocalDb(string databaseFilePath, string databaseName, string instanceName)
        {
            // check if this database already exists
            if (!File.Exists(databaseFilePath))
            {
                // attempt to create the database
                if (!CreateDatabase(databaseFilePath, databaseName, instanceName, true))
                {
                    // creation of the database failed
                    throw new Exception("Database could not be created");
                }
            }

            // The 90 second timeout allows for LocalDb starting the instance on first use.
            SqlConnection connection = new SqlConnection(string.Format("Data Source=(LocalDb)\\{0};AttachDbFileName={1};Integrated Security=True;Connection Timeout=90", instanceName, databaseFilePath));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Attaches a database to a specific local database instance.
        /// </summary>
        /// <param name="databaseFilePath">File path of the Database</param>
        /// <param name="databaseName">Name of the local database.</param>
        /// <param name="instanceName">Name of the local database instance</param>
        private static void AttachDatabase(string databaseFilePath, string databaseName, string instanceName)
        {
            // The name and file are passed as parameters, so they need no quoting here.
            using (SqlConnection masterConnection = new SqlConnection(string.Format("Data Source=(LocalDb)\\{0};Initial Catalog=master;Integrated Security=True", instanceName)))
            {
                masterConnection.Open();
                SqlCommand command = masterConnection.CreateCommand();
                command.CommandText = "exec sp_attach_db @dbname, @filename1";
                command.Parameters.AddWithValue("@dbname", (object)databaseName ?? DBNull.Value);
                command.Parameters.AddWithValue("@filename1", (object)databaseFilePath ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates a database.
        /// </summary>
        /// <param name="databaseFilePath">File path of the Database</param>
        /// <param name="databaseName">Name of the local database.</param>
        /// <param name="instanceName">Name of the local database instance</param>
        /// <param name="detachDatabase">Whether to detach the database afterwards or not</param>
        /// <returns>Whether the database file exists afterwards</returns>
        private static bool CreateDatabase(string databaseFilePath, string databaseName, string instanceName, bool detachDatabase)
        {
            // the first time a least one connection is made to the server it failed to open the database. Doing this detach seem to solve the issue
            DetachDatabase(databaseName, instanceName);

            // CREATE DATABASE fails when the target folder is missing, so it is created first.
            FileInfo databaseFile = new FileInfo(databaseFilePath);
            if (databaseFile.Directory != null && !databaseFile.Directory.Exists)
            {
                databaseFile.Directory.Create();
            }

            using (SqlConnection masterConnection = new SqlConnection(string.Format("Data Source=(LocalDb)\\{0};Initial Catalog=master;Integrated Security=True", instanceName)))
            {
                masterConnection.Open();
                SqlCommand command = masterConnection.CreateCommand();
                // Names cannot be parameters in CREATE DATABASE: the database name is
                // bracket-quoted and the logical name and path have single quotes doubled, e.g.
                // O'Brien becomes O''Brien.
                command.CommandText = string.Format("CREATE DATABASE {0} ON (NAME = N'{1}', FILENAME = '{2}')", QuoteIdentifier(databaseName), EscapeLiteral(databaseName), EscapeLiteral(databaseFilePath));
                command.ExecuteNonQuery();

                // Detaching frees the file so the next connection can attach it by path through
                // AttachDbFileName.
                if (detachDatabase)
                {
                    command.CommandText = "exec sp_detach_db @dbname";
                    // The command is reused, so the parameter is added only after CREATE DATABASE
                    // has run without it.
                    command.Parameters.AddWithValue("@dbname", (object)databaseName ?? DBNull.Value);
                    command.ExecuteNonQuery();
                }
            }
            // Success is judged only by the file existing, not by the result of the detach.
            return File.Exists(databaseFilePath);
        }

        /// <summary>
        /// Method that detaches a database if it exists in the default instance.
        /// </summary>
        /// <param name="databaseName">Name of the database</param>
        /// <returns>Execution status</returns>
        public static bool DetachDatabase(string databaseName)
        {
            return DetachDatabase(databaseName, DefaultInstance);
        }

        /// <summary>
        /// Method that detaches a database if it exists in a specific instance.
        /// </summary>
        /// <param name="databaseName">Name of the database</param>
        /// <param name="instanceName">Name of the local database instance</param>
        /// <returns>Execution status</returns>
        public static bool DetachDatabase(string databaseName, string instanceName)
        {
            // Any failure returns false, including the usual case where the database is not
            // attached, so callers can call this without checking first.
            try
            {
                using (SqlConnection masterConnection = new SqlConnection(string.Format("Data Source=(LocalDb)\\{0};Initial Catalog=master;Integrated Security=True", instanceName)))
                {
                    masterConnection.Open();
                    SqlCommand command = masterConnection.CreateCommand();
                    command.CommandText = "exec sp_detach_db @dbname";
                    command.Parameters.AddWithValue("@dbname", (object)databaseName ?? DBNull.Value);
                    command.ExecuteNonQuery();

                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Executes the query on a SQL connection.
        /// </summary>
        /// <remarks>DO NOT USER USER INPUT IN WITH THESE FUNCTIONS!</remarks>
        /// <param name="connection">SQL connection to use.</param>
        /// <param name="script">Query to execute</param>
        /// <returns>Execution status</returns>
        public static bool ExecuteNonQuery(SqlConnection connection, string script)
        {
            // A null connection or empty script returns false without touching the database.
            if (connection == null || string.IsNullOrEmpty(script))
            {
                return false;
            }

            try
            {
                // A closed connection is opened here but never closed; the caller keeps ownership
                // of it.
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                }
                SqlCommand command = connection.CreateCommand();

                //GO is not recognized by ADO.NET so any commands that were separated by go, split them so they are executed separately here
                foreach (string queryCommand in GetQueryCommands(script))
                {
                    command.CommandText = queryCommand;
                    // Batches run in order and stop at the first error; earlier batches stay
                    // applied because there is no transaction.
                    command.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception)
            {
                // Errors are swallowed and reported only as false, so the cause is lost to the
                // caller.
                return false;
            }
        }

        private static IEnumerable<string> GetQueryCommands(string script)
        {
            // Splits only on "GO" followed by CRLF, case-sensitive; "go", a GO before LF-only line
            // ends or a final GO with no line break stay in the text.
            return new List<string>(script.Split(new[] {"GO\r\n"}, StringSplitOptions.RemoveEmptyEntries));
        }

        private static string QuoteIdentifier(string name)
        {
            // A closing bracket is doubled, e.g. a]b becomes [a]]b]; null gives the empty name [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
