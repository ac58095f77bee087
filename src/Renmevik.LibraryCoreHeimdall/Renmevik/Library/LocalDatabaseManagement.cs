using System; 
using System.Collections.Generic; 
using System.IO; 
using System.Text.RegularExpressions; 
using System.Data;

namespace Renmevik.Library
{
	internal class LocalDatabaseManagement
    {
        private const string CONNECTION_BASE_STRING = @"Data Source={0}{1};Foreign Keys=True";
        private const string DB_FILE_EXTENSION = ".db";

		public LocalDatabaseManagement(string databaseBaseDir, string databaseName)
		{
			m_databaseRootDir = databaseBaseDir;
			m_databaseName = databaseName;

            // Example: base dir "/data/lib" and name "videos" give "Data
            // Source=/data/lib/videos.db;Foreign Keys=True"; foreign keys are on so that the
            // schema's ON DELETE CASCADE runs.
            string databasePath = System.IO.Path.Combine(m_databaseRootDir, m_databaseName); 

            this.CONNECTION_STRING = string.Format(CONNECTION_BASE_STRING, databasePath, DB_FILE_EXTENSION ); 
		}

        /// <summary>
        /// Check the existence of the database and create / update it if not existing.
        /// </summary>
        public void CheckAndOrCreateDatabase()
		{
            //- if the database has already been checked , exit 
            if(this.m_databaseIsChecked)
            {
                return; 
            }

			//- check database existence
			int versionNbr = this.CheckDBExistAndReturnVersion();
			// The target for every update is this constant, so the update steps must be able to
			// reach it from every stored version.
			int toVersion = DatabaseDefinition.DATABASE_CURRENT_VERSION_NBR;

			// database does not exist, create it 
			//---------------------------------
			if (versionNbr == 0)
			{
				// Version 0 covers both a missing file and a file with no readable Version
				// setting. In the second case, CREATE TABLE fails on the tables that already
				// exist.
				CreateDB();
			}
			// database exists and version is not the current expected version number => attempt update of the local database
			//---------------------------------
			else if (!DBSettings.IsVersionNbrCompatibleWithCurrent(versionNbr, toVersion)) 
			{
				//- obsolete database version detected => update the DB TO the current version
				DatabaseUpdater updater = DatabaseUpdater.Create(versionNbr, toVersion);

				DatabaseConnection connection = null;
				try
				{
					// The update runs on its own connection, which is closed even when a step
					// throws. The steps run in one transaction, so a failing step rolls back the
					// ones already run.
					connection = this.CreateDBConnection();
					connection.OpenConnection();

					updater.UpdateDatabase(connection.Connection); 
				}
				finally
				{
					if (connection != null)
					{
						connection.CloseConnection();
					}

				}
			}

            //- the database has been checked
            this.m_databaseIsChecked = true; 
		}

        /// <summary>
        /// abstract Factory to build a DatabaseConnection that can be used to access the content of the database.
        /// </summary>
        /// <returns>the built DatabaseConnection.</returns>
        public DatabaseConnection CreateDBConnection()
        {
            // Each call returns a new, unopened connection, and the caller owns opening and
            // closing it.
            return new DatabaseConnection(new Microsoft.Data.Sqlite.SqliteConnection(CONNECTION_STRING));
        }

        /// <summary>
        /// Retrieves the last inserted auto-incremented id statement for the current database system. <br/>
        /// Used along with ExecuteScalar to retrieve the generated id for inserted rows with autoincremented.
        /// </summary>
        internal static string LAST_INSERTED_ID_SQL_STATEMENT
        {
            get
            {
                // last_insert_rowid is per connection, so it must run on the same connection as
                // the INSERT.
                return "select last_insert_rowid();";
            }
        }

        /// <summary>
        /// Check if a copy of the object database file exists in the file system and returns the version read in the settings. <br/>
        /// Does not update or verify the settings read.
        /// </summary>
        /// <returns>the version read in the database.</returns>
        private int CheckDBExistAndReturnVersion()
		{
            // Must build the same path as the connection string, or the existence check and the
            // opened file would differ.
            string file = System.IO.Path.Combine(m_databaseRootDir, m_databaseName) + DB_FILE_EXTENSION;
            if (File.Exists(file) == false)
            {
                return 0;
            }

            IDbConnection connection = null;
			try
			{
                connection = new Microsoft.Data.Sqlite.SqliteConnection(CONNECTION_STRING);


				DBSettings settings = new DBSettings();
				// Opening a SQLite file that does not exist would create an empty one, which is
				// why the File.Exists check comes first.
				connection.Open();
				settings.Create(connection);
				return settings.Version;
			}
			finally
			{
				if (connection != null)
				{
					connection.Close();
				}
			}
		}

        /// <summary>
        /// Create the database and ALL the associated tables.
        /// </summary>
        private bool CreateDB()
        {
            // The folder must exist before SQLite can create the file in it. Any failure to create
            // it is reported as a library error carrying the path.
            if (!Directory.Exists(m_databaseRootDir))
            {
                try
                {
                    Directory.CreateDirectory(m_databaseRootDir);
                }
                catch (Exception)
                {
                    throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_POOL_BAD_ROOT_PATH, m_databaseRootDir);
                }
            }

            CreateTables(null);

            return true;
        }

        /// <summary>
        /// Create all the tables .
        /// </summary>
        private void CreateTables(IDbConnection connection)
		{
			// With no connection passed in, a private one is opened here and closed afterwards. A
			// connection passed in is left open for its owner.
			bool mustClose = connection == null;

			if (mustClose)
			{
                connection = new Microsoft.Data.Sqlite.SqliteConnection(CONNECTION_STRING);
                connection.Open(); 
			}

			ExecuteSQLStatementList(connection, DatabaseDefinition.GetTableCreationCommands());


			if (mustClose)
			{
				connection.Close();
			}
		}

        /// <summary>
        /// A statement whose first non-blank characters are "--" is skipped as a whole, even if SQL
        /// follows on later lines.
        /// </summary>
        private static readonly Regex SqlCommentRegexp = new Regex(@"^\s*--");


        /// <summary>
        /// Executes each statement of the list that is neither empty nor a comment.
        /// </summary>
        private static void ExecuteSQLStatementList(IDbConnection connection, IEnumerable<string> statementList)
        {
            foreach (var statement in statementList)
            {
                // Empty pieces from splitting are skipped so that no command runs with empty text.
                if (!SqlCommentRegexp.IsMatch(statement) && !string.IsNullOrEmpty(statement))
                {
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = statement;
                        cmd.CommandType = CommandType.Text; 
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

		#region constants & attributes
        //- locals attributes
        //- the structural strings 
        private readonly string m_databaseName;

        private readonly string m_databaseRootDir;

        //- this variable gives the databaseConnection URL 
        //- (built from m_databaseRootDir and m_databaseName)
        private readonly string CONNECTION_STRING;
        
        //- internal tracking of the state of the database
        private bool m_databaseIsChecked; 
		#endregion
	}
}
