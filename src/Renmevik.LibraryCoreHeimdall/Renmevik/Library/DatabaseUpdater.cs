using System; 
using System.Collections.Generic; 
using System.Text.RegularExpressions;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
#if ANDROID
#endif

namespace Renmevik.Library
{
    internal class DatabaseUpdater
    {
        //- this represents an update step in the database. It can be either a sql statement, or a Pre-action corresponding to a Delegate (eg file system update) or both that are executed in this order
        private class DatabaseUpdaterStep
        {
            public System.Action PreAction { get; set; }

            public string SQLStatement { get; set; }

            public DatabaseUpdaterStep(string sqlStatement)
            {
                this.PreAction = null;
                this.SQLStatement = sqlStatement;
            }
        }

        /// <summary>
        /// Database Update from 2.0 to 4.0
        /// </summary>
        public static readonly string[] DATABASE_UPDATE_FROM_2_0__TO_4_0 =
        {
                "\n" + 
                "CREATE TABLE TagTemplate ( \n" + 
                "    id              INTEGER         NOT NULL\n" + 
                "                                    PRIMARY KEY AUTOINCREMENT,\n" +
                "    guid            VARCHAR( 36 )   NOT NULL\n" + 
                "                                    DEFAULT ( '00000000-0000-0000-0000-000000000000' ),\n" + 
                "    Name            VARCHAR( 128 )  NOT NULL\n" + 
                "                                    DEFAULT ( '' ) \n" + 
                "                                    COLLATE 'NOCASE',\n" + 
                "    Name_NA         VARCHAR( 128 )  NOT NULL\n" + 
                "                                    DEFAULT ( '' ) \n" + 
                "                                    COLLATE 'NOCASE',\n" + 
                "    Description     TEXT            COLLATE 'NOCASE',\n" + 
                "    Date            DATETIME        NOT NULL\n" + 
                "                                    DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
                "    ModifiedDate    DATETIME        DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
                "    Keywords        TEXT            NOT NULL\n" + 
                "                                    DEFAULT ( '' ) \n" + 
                "                                    COLLATE NOCASE,\n" + 
                "    Keywords_NA     TEXT            NOT NULL\n" + 
                "                                    DEFAULT ( '' ) \n" + 
                "                                    COLLATE NOCASE,\n" + 
                "    Thumbnail       VARCHAR( 256 ),\n" + 
                "    PersistencyPath VARCHAR( 256 ),\n" + 
                "    IsInternal      INTEGER         NOT NULL\n" + 
                "                                    DEFAULT ( 1 ),\n" + 
                "    Kind            INTEGER         NOT NULL\n" + 
                "                                    DEFAULT (1)\n" +
                ");",
                "CREATE UNIQUE INDEX UQ__TagTemplate__id ON TagTemplate (id ASC);",
                "UPDATE Settings SET Value = '4.0' WHERE Name = 'Version';", 
        };

        /// <summary>
        /// Database Update from 3.0 to 4.0
        /// </summary>
        public static readonly string[] DATABASE_UPDATE_FROM_3_0__TO_4_0 =
        {
                "ALTER TABLE TagTemplate ADD COLUMN Kind INTEGER NOT NULL DEFAULT(1);", 
                "UPDATE Settings SET Value = '4.0' WHERE Name = 'Version';", 
        };

        /// <summary>
        /// Database Update from 4.0 to 5.2
        /// </summary>
        public static readonly string[] DATABASE_UPDATE_FROM_4_0__TO_5_2 =
        {
                "ALTER TABLE Document ADD COLUMN ThumbnailRemote VARCHAR(256);",
                "ALTER TABLE Document ADD Column BoolFlags INT NOT NULL DEFAULT (0);",
                "ALTER TABLE Segment ADD COLUMN ThumbnailRemote VARCHAR(256);",
                "ALTER TABLE Document ADD Column LastSynchTSRemote datetime;", 
                "ALTER TABLE Document ADD Column  ModifiedDateRemote datetime;", 
                "CREATE TABLE Account ( \n" + 
                "    CBSId                    INTEGER PRIMARY KEY ASC\n" + 
                "                                     UNIQUE,\n" + 
                "    DocLastSynchTSRemote     TEXT,\n" + 
                "    CollDocLastSynchTSRemote TEXT \n" + 
                ");", 
                "CREATE TABLE Collection ( \n" + 
                "    id                 INTEGER          PRIMARY KEY ASC AUTOINCREMENT\n" +
                "                                        NOT NULL\n" + 
                "                                        UNIQUE,\n" + 
                "    CBSId              INTEGER          UNIQUE,\n" + 
                "    CBSAccountId       INTEGER          NOT NULL,\n" + 
                "    Name               VARCHAR( 50 )    NOT NULL DEFAULT ( '' ) COLLATE 'NOCASE',\n" + 
                "    Name_NA            VARCHAR( 50 )    NOT NULL DEFAULT ( '' ) COLLATE 'NOCASE',\n" + 
                "    Description        VARCHAR( 1024 )  COLLATE 'NOCASE',\n" + 
                "    Description_NA     VARCHAR( 1024 )  COLLATE 'NOCASE',\n" + 
                "    LongDescription    VARCHAR COLLATE 'NOCASE',\n" + 
                "    LongDescription_NA VARCHAR COLLATE 'NOCASE',\n" + 
                "    CreationDate       DATETIME         NOT NULL\n" + 
                "                                        DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
                "    ModifiedDate       DATETIME         NOT NULL\n" + 
                "                                        DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
                "    ModifiedDateRemote DATETIME,\n" + 
                "    Keywords           VARCHAR( 4000 ) COLLATE 'NOCASE',\n" + 
                "    Keywords_NA        VARCHAR( 4000 ) COLLATE 'NOCASE',\n" + 
                "    LogoURL            VARCHAR( 256 ),\n" + 
                "    LogoURLRemote      VARCHAR( 256 ) \n" +
                ");\n", 
                "CREATE TABLE CollDoc ( \n" + 
                "    Collection         INTEGER  NOT NULL\n" + 
                "                                REFERENCES Collection ( id ),\n" + 
                "    Document           INTEGER  NOT NULL\n" + 
                "                                REFERENCES Document ( id ) ON DELETE CASCADE,\n" + 
                "    CreationDate       DATETIME NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
                "    ModifiedDateRemote DATETIME \n" +
                ");", 
                "CREATE INDEX idx_CollDoc_doc ON CollDoc ( \n" + 
                "    Document ASC \n" + 
                ");", 
                "CREATE INDEX idx_CollDoc_coll ON CollDoc ( \n" + 
                "    Collection ASC \n" + 
                ");", 
                "ALTER TABLE Document ADD COLUMN CBSId INTEGER;", 
                "ALTER TABLE document ADD COLUMN Lock INTEGER( 0, 1 )  NOT NULL DEFAULT ( 0 );",
        "UPDATE Settings SET Value = '5.2' WHERE Name = 'Version';", 
        };

        /// <summary>
        /// Creation method.
        /// </summary>
        /// <param name="currentVersionNbr">The current resolved version number of the database .</param>
        /// <param name="targetVersionNbr">The version number towards which the databse must be updated towards..</param>
        /// <returns>The created Updater class.</returns>
        
        public static DatabaseUpdater Create(int currentVersionNbr, int targetVersionNbr) {
            DatabaseUpdater theDatabaseUpdater = new DatabaseUpdater();

            theDatabaseUpdater.m_updateSteps = GenerateUpdateSteps(currentVersionNbr, targetVersionNbr);

            return theDatabaseUpdater; 

        }

        public void UpdateDatabase(IDbConnection connection)
        {
            //- if there are no update steps to process, skip the update process
            if ((this.m_updateSteps == null) || (this.m_updateSteps.Count == 0))
            {
                return; 
            }

            //- process the update steps
            using (IDbTransaction transaction = connection.BeginTransaction())
            {
                foreach (var updateStep in this.m_updateSteps)
                {
                    //- process planned pre-action if it exists
                    if (updateStep.PreAction != null)
                    {
                        updateStep.PreAction(); 
                    }

                    //- process planned sql statement if it exists
                    if (updateStep.SQLStatement != null)
                    {
                        using (IDbCommand cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = updateStep.SQLStatement;

                            cmd.ExecuteNonQuery(); 
                        }
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// list of SQLStatements to execute for the update to happen.
        /// </summary>
        private List<DatabaseUpdaterStep> m_updateSteps;
        
        /// <summary>
        /// default private constructor.
        /// </summary>
        private DatabaseUpdater()
        {
        }

        private const string SPLIT_REGEXP_PATTERN = @"\r\n[ ]*\r\n";

        /// <summary>
        /// static method thzt generates the update steps from the current to the target version
        /// </summary>
        /// <param name="currentVersionNbr"></param>
        /// <param name="targetVersionNbr"></param>
        /// <returns></returns>
        private static List<DatabaseUpdaterStep> GenerateUpdateSteps(int currentVersionNbr, int targetVersionNbr)
        {
            List<DatabaseUpdaterStep> updateSteps = new List<DatabaseUpdaterStep>(); 

            int currentStateVersionNbr = currentVersionNbr;

            //- 2.0 version => 4.0 version
            if (currentStateVersionNbr == 2000)
            {
                //- add the list of sqlStatements to update from v 2.0 to v4.0
                foreach (string step in DATABASE_UPDATE_FROM_2_0__TO_4_0)
                {
                    updateSteps.Add(new DatabaseUpdaterStep(step)); 
                }

                //- set the current state to 4.0
                currentStateVersionNbr = 4000;
            }

            //- 3.0 version => 4.0 version
            if (currentStateVersionNbr == 3000)
            {
                //add the list of sql statements to update from v3.0 to v4.0
                foreach (string step in DATABASE_UPDATE_FROM_3_0__TO_4_0)
                {
                    updateSteps.Add(new DatabaseUpdaterStep(step));
                }

                //- set current state to 4.0
                currentStateVersionNbr = 4000;
            }

            if (currentStateVersionNbr == 4000)
            {
                foreach (string step in DATABASE_UPDATE_FROM_4_0__TO_5_2)
                {
                    updateSteps.Add(new DatabaseUpdaterStep(step));
                }

                currentStateVersionNbr = 5002;
            }



            return updateSteps; 
        }

        private static string[] SplitSQLStatements(string input)
        {
            Regex re = new Regex(SPLIT_REGEXP_PATTERN);

            return re.Split(input);
        }
    }
}
