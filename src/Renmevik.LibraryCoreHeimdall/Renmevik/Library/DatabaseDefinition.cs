/*
 * Holds the SQL text for the local SQLite library database and the schema version number that code
 * elsewhere compares against. The creation script is one long string with statements separated by
 * blank lines, and GetTableCreationCommands cuts it at those blank lines into single statements
 * for the caller to run one by one. The version constant, the Version row that the script inserts,
 * and the target used by the update steps all describe the same schema, so they have to change
 * together. The class keeps no state of its own: all its data is constant text or a constant
 * number.
 */
using System;
using System.Text.RegularExpressions;

namespace Renmevik.Library
{
    /// <summary>
    /// Only blank lines mark where one statement ends and the next begins. A blank line added
    /// inside a CREATE TABLE would cut that statement in two, and both halves would then fail to
    /// execute. Lines inside a statement can be wrapped freely, as long as no wrapped line is empty
    /// or holds only spaces.
    /// </summary>
    internal static class DatabaseDefinition
    {

        /// <summary>
        /// Drop order runs from child tables to parents: CollDoc before Collection and Document,
        /// Segment before Scene, Scene and MediaUnit before Media and Document. This keeps each
        /// DROP from tripping a foreign key that still points at a table being removed. Every DROP
        /// has no IF EXISTS, so it fails when its table is absent.
        /// </summary>
        public static readonly string DATABASE_DROP_TABLES_COMMANDS = 
            "DROP TABLE [Account];\n" + 
            "\n" + 
            "DROP TABLE [CollDoc];\n" + 
            "\n" + 
            "DROP TABLE [Collection];\n" + 
            "\n" + 
            "DROP TABLE [Segment];\n" + 
            "\n" + 
            "DROP TABLE [Scene];\n" + 
            "\n" + 
            "DROP TABLE [MediaUnit];\n" + 
            "\n" + 
            "DROP TABLE [Media];\n" + 
            "\n" + 
            "DROP TABLE [Document];\n" + 
            "\n" + 
            "DROP TABLE [TagTemplate];\n" + 
            "\n" + 
            "DROP TABLE [Settings];";
        
       /// <summary>
       /// Full schema for a fresh database. The final INSERT stores Version '5.2', which DBSettings
       /// reads back as 5002. It must stay equal to DATABASE_CURRENT_VERSION_NBR, or a freshly
       /// created database is treated as outdated on the next check. Any column added here also
       /// needs a matching step in DatabaseUpdater, so that upgraded databases end up with the same
       /// shape. Scene.MediaId is nullable and its foreign key takes no action on delete, while
       /// Segment, Scene and MediaUnit rows cascade from their parents.
       /// </summary>
       public static readonly string DATABASE_CREATION_COMMANDS =
            "CREATE TABLE Document ( \n" + 
            "    id                         INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,\n" + 
            "    guid                       VARCHAR( 36 )   NOT NULL\n" + 
            "                                               DEFAULT ( '00000000-0000-0000-0000-000000000000' ),\n" + 
            "    Name                       VARCHAR( 128 )  NOT NULL\n" + 
            "                                               DEFAULT ( '' ) collate nocase,\n" + 
            "    Name_NA                    VARCHAR( 128 )  NOT NULL\n" + 
            "                                               DEFAULT ( '' ) collate nocase,\n" + 
            "    Description                TEXT            DEFAULT ( '' ) collate nocase,\n" + 
            "    Date                       datetime NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "    ModifiedDate               datetime NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "    Keywords                   TEXT            DEFAULT ( '' ) collate nocase,\n" + 
            "    Keywords_NA                TEXT            DEFAULT ( '' ) collate nocase,\n" + 
            "    Thumbnail                  VARCHAR( 256 ),\n" + 
            "    CachedOverallVideoDuration INT             NOT NULL\n" + 
            "                                               DEFAULT ( 0 ),\n" + 
            "    OverallMediaSizeInBytes    INT             NOT NULL\n" + 
            "                                               DEFAULT ( 0 ),\n" + 
            "    PersistencyPath            VARCHAR( 256 ),\n" + 
            "    IsInternal                 INT             NOT NULL\n" + 
            "                                               DEFAULT ( 1 ),\n" + 
            "    ThumbnailRemote            VARCHAR( 256 ),\n" + 
            "    BoolFlags                  INT NOT NULL DEFAULT ( 0 ),\n" + 
            "    LastSynchTSRemote          datetime,\n" + 
            "    ModifiedDateRemote         datetime,\n" + 
            "    CBSId                      INTEGER,\n" + 
            "    Lock                       INTEGER( 0, 1 )  NOT NULL DEFAULT ( 0 ) \n" +
            ");\n" + 
            "\n" + 
            "CREATE UNIQUE INDEX [UQ__Document__id] ON [Document] ([id] ASC);\n" + 
            "\n" + 
            "CREATE TABLE Media ( \n" + 
            "    id                INTEGER          NOT NULL PRIMARY KEY AUTOINCREMENT\n" +
            "                                       NOT NULL,\n" +
            "    Date              DATETIME         NOT NULL\n" + 
            "                                       DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "    ModifiedDate      DATETIME         NOT NULL\n" + 
            "                                       DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "    Keywords          TEXT             DEFAULT ( '' ) collate nocase,\n" + 
            "    Keywords_NA       TEXT             DEFAULT ( '' ) collate nocase,\n" + 
            "    Thumbnail         VARCHAR( 256 ),\n" + 
            "    ThumbnailPosition BIGINT           NOT NULL\n" + 
            "                                       DEFAULT ( 0 ),\n" + 
            "    PersistencyPath   NVARCHAR( 256 ),\n" + 
            "    IsInternal        BIT              NOT NULL\n" + 
            "                                       DEFAULT ( 1 ) \n" +
            ");\n" + 
            "\n" + 
            "CREATE UNIQUE INDEX [UQ__Media__id] ON [Media] ([id] ASC);\n" + 
            "\n" + 
            "CREATE TABLE MediaUnit ( \n" + 
            "    id               INTEGER         NOT NULL PRIMARY KEY AUTOINCREMENT\n" +
            "                                     NOT NULL,\n" +
            "    MediaId          INT             NOT NULL,\n" + 
            "    Date             DATETIME        NOT NULL\n" + 
            "                                     DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "    MediaUsageKind   INT             NOT NULL\n" + 
            "                                     DEFAULT ( 1 ),\n" + 
            "    Path             VARCHAR( 256 ),\n" + 
            "    Thumbnail        VARCHAR( 256 ),\n" + 
            "    OriginalFilename VARCHAR( 256 ),\n" + 
            "    MediaProperties  IMAGE ,\n" + 
            "    CONSTRAINT [MediaIdToMedia] FOREIGN KEY ([MediaId]) REFERENCES [Media]([id]) ON DELETE CASCADE ON UPDATE CASCADE\n" +
            ");\n" + 
            "\n" + 
            "CREATE UNIQUE INDEX [UQ__MediaUnit__id] ON [MediaUnit] ([id] ASC);\n" + 
            "\n" + 
            "CREATE TABLE [Scene] (\n" + 
            "  [id] integer not null PRIMARY KEY AUTOINCREMENT,\n" + 
            "  [ReferenceId] int NOT NULL,\n" + 
            "  [DocumentId] int NOT NULL,\n" + 
            "  [MediaId] int NULL,\n" + 
            "  [Name] varchar(128) NOT NULL DEFAULT '' collate nocase,\n" + 
            "  [Name_NA] varchar(128) NOT NULL DEFAULT '' collate nocase,\n" + 
            "  [Date] datetime NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "  [ModifiedDate] datetime NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "  [Keywords] text NULL DEFAULT '' collate nocase,\n" + 
            "  [Keywords_NA] text NULL DEFAULT '' collate nocase,\n" + 
            "  CONSTRAINT [MediaToScene] FOREIGN KEY ([MediaId]) REFERENCES [Media]([id]) ON DELETE NO ACTION ON UPDATE NO ACTION,\n" +
            "  CONSTRAINT [SceneToDocumentId] FOREIGN KEY ([DocumentId]) REFERENCES [Document]([id]) ON DELETE CASCADE ON UPDATE CASCADE\n" +
            ");\n" + 
            "\n" + 
            "CREATE UNIQUE INDEX [UQ__Scene__id] ON [Scene] ([id] ASC);\n" +
            "\n" + 
            "CREATE TABLE [Segment] (\n" + 
            "  [id] integer not null PRIMARY KEY AUTOINCREMENT,\n" + 
            "  [ReferenceId] int NOT NULL,\n" + 
            "  [Name] nvarchar(128) NOT NULL DEFAULT '' collate nocase,\n" + 
            "  [Name_NA] nvarchar(128) NOT NULL DEFAULT '' collate nocase,\n" + 
            "  [Description] ntext NULL DEFAULT '' collate nocase,\n" + 
            "  [CreationDate] datetime NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "  [ModifiedDate] datetime NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "  [Thumbnail] varchar(256) NULL,\n" +
            "  [SceneId] int NOT NULL,\n" + 
            "  [Keywords] text NULL DEFAULT '' collate nocase,\n" + 
            "  [Keywords_NA] text NULL DEFAULT '' collate nocase,\n" + 
            "  [ThumbnailRemote] VARCHAR( 256 ),\n" + 
            "  CONSTRAINT [SegmentToScene] FOREIGN KEY ([SceneId]) REFERENCES [Scene]([id]) ON DELETE CASCADE ON UPDATE CASCADE\n" +
            ");\n" + 
            "\n" + 
            "CREATE UNIQUE INDEX [UQ__Segment__id] ON [Segment] ([id] ASC);\n" + 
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
            "    Keywords        TEXT            DEFAULT ( '' ) \n" + 
            "                                    COLLATE NOCASE,\n" + 
            "    Keywords_NA     TEXT            DEFAULT ( '' ) \n" + 
            "                                    COLLATE NOCASE,\n" + 
            "    Thumbnail       VARCHAR( 256 ),\n" + 
            "    PersistencyPath VARCHAR( 256 ),\n" + 
            "    IsInternal      INTEGER         NOT NULL\n" + 
            "                                    DEFAULT ( 1 ),\n" + 
            "    Kind            INTEGER         NOT NULL\n" + 
            "                                    DEFAULT (1)\n" +
            ");\n" + 
            "\n" + 
            "CREATE UNIQUE INDEX UQ__TagTemplate__id ON TagTemplate (id ASC);\n" + 
            "\n" + 
            "CREATE TABLE Account ( \n" + 
            "    CBSId                    INTEGER PRIMARY KEY ASC\n" + 
            "                                     UNIQUE,\n" + 
            "    DocLastSynchTSRemote     TEXT,\n" + 
            "    CollDocLastSynchTSRemote TEXT \n" + 
            ");\n" + 
            "\n" + 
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
            ");\n" + 
            "\n" + 
            "CREATE TABLE CollDoc ( \n" + 
            "    Collection         INTEGER  NOT NULL\n" + 
            "                                REFERENCES Collection ( id ),\n" + 
            "    Document           INTEGER  NOT NULL\n" + 
            "                                REFERENCES Document ( id ) ON DELETE CASCADE,\n" + 
            "    CreationDate       DATETIME NOT NULL DEFAULT ( CURRENT_TIMESTAMP ),\n" + 
            "    ModifiedDateRemote DATETIME \n" +
            ");\n" + 
            "\n" + 
            "CREATE INDEX idx_CollDoc_doc ON CollDoc ( \n" + 
            "    Document ASC \n" + 
            ");\n" + 
            "\n" + 
            "CREATE INDEX idx_CollDoc_coll ON CollDoc ( \n" + 
            "    Collection ASC \n" + 
            ");\n" + 
            "\n" + 
            "CREATE TABLE Settings ( \n" + 
            "    Name  NVARCHAR( 50 )   NOT NULL,\n" + 
            "    Value NVARCHAR( 128 )  NOT NULL \n" + 
            ");\n" + 
            "\n" +
            "INSERT INTO Settings(Name, Value) VALUES('Version','5.2');\n";

        /// <summary>
        /// The result is run statement by statement, and empty or comment-only pieces are skipped
        /// by the caller.
        /// </summary>
        public static string[] GetTableCreationCommands()
        {
            // Each call splits the script again and returns a new array. With the current script
            // this gives 19 statements: five tables that each have a unique id index, then
            // TagTemplate with its index, then Account, Collection, CollDoc and its two indexes,
            // Settings, and the Version INSERT. Each piece keeps its inner newlines and ends with
            // its semicolon, apart from the last one, which also keeps the closing newline. Parent
            // tables come before the tables that point to them.
            return SplitSQLStatements(DATABASE_CREATION_COMMANDS); 
        }

        /// <summary>
        /// version number of the current database schema : major * 1000 + minor, so 5002 => version 5.2
        /// </summary>
        public const int DATABASE_CURRENT_VERSION_NBR = 5002;
        
        /// <summary>
        /// Matches a line break (CRLF or LF), optional spaces, then another line break, i.e. a
        /// blank line in either Windows or LF line endings. For example, "A;\r\n  \r\nB;" and
        /// "A;\n  \nB;" both split into "A;" and "B;".
        /// </summary>
        private const string SPLIT_REGEXP_PATTERN = @"\r?\n[ ]*\r?\n";
        
        /// <summary>
        /// Regex.Split never returns an empty array: input with no separator yields a one-element
        /// array holding the whole input.
        /// </summary>
        private static string[] SplitSQLStatements(string input)
        {
            // A new Regex is built on every call, which is fine here because the method only runs
            // when the database is created.
            Regex re = new Regex(SPLIT_REGEXP_PATTERN);

            // The matched line breaks are removed from the output. Text before the first separator
            // and after the last one becomes the first and last piece. So input that starts or
            // ends with a blank line yields an empty first or last piece, which the caller skips.
            // Only space characters count as blank: a line holding a tab does not match, so the
            // statements on either side of it stay joined.
            return re.Split(input); 
        }
    }
}
