/*
 * Stores tagging templates as rows of the TagTemplate table and exposes them through
 * ITaggingTemplate with property-change notification. Static methods delete rows and look them up
 * by integer id or by guid, which is stored as a hyphenated "D" string. A new instance must be
 * inserted once with SaveNewToDatabase, which takes its Id from the connection's last inserted id.
 * Only after that may UpdateInDatabase rewrite the editable columns. Name and keywords are written
 * twice, once as given and once into the paired _NA columns. XML helpers turn the template into a
 * string for web-service transfer and rebuild it from one.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.Data;

using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Library.Data;

namespace Renmevik.Library
{
    internal class TaggingTemplate : Renmevik.Library.Data.TaggingTemplate, ITaggingTemplate, INotifyPropertyChanged, IParentHood, IOwnership
    {
        /// <summary>
        /// The sole entry of the array returned by SupportedFileExtension.
        /// </summary>
        private const string FILE_EXTENSION = ".dfp";

        #region static methods

        /// <summary>
        /// Deletes by primary key; the affected-row count is not checked, so an id with no row ends
        /// without error.
        /// </summary>
        public static void DeleteFromId(IDatabaseConnection connection, int ttId)
        {
            using(IDbCommand deleteCmd = CreateTaggingTemplateDeleteFromIdCommand(connection.Connection, ttId))
            {
                int res = deleteCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Matches the guid as its "D" string, the same form the insert command writes, so a
        /// template inserted here is found by its Uuid.
        /// </summary>
        public static void DeleteFromUuid(IDatabaseConnection connection, Guid ttUuid)
        {
            using(IDbCommand deleteCmd = CreateDeleteTTFromUuidCmd(connection.Connection, ttUuid))
            {
                int res = deleteCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns -1 when no row matches, because ExecuteScalar then yields null.
        /// </summary>
        public static int GetIdFromPortableUuid(IDatabaseConnection connection, Guid ttUuid)
        {
            using(IDbCommand cmd = CreateGetIdForUuidCmd(connection.Connection, ttUuid))
            {
                object objResult = cmd.ExecuteScalar();
                if (objResult == null)
                    return -1;
                
                // The provider boxes the id as a 64-bit integer, and unboxing a boxed long
                // straight to int throws, so it is unboxed to long first and then narrowed.
                return (int)(long)objResult;
            }
        }

        /// <summary>
        /// Returns null with isInternal false when no row has this id, and also when onlyInternal
        /// is true and the row's IsInternal is not 1, since the SQL filter drops that row. Example:
        /// onlyInternal true on a row with IsInternal 0 returns null.
        /// </summary>
        public static string GetPersistencyFilePath(IDatabaseConnection connection, int ttId, bool onlyInternal, out bool isInternal)
        {
            string path = null;
            isInternal = false;

            using(IDbCommand cmd = CreateTaggingTemplateGetPersistencyFilePathCommand(connection.Connection, ttId, onlyInternal))
            using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
            {
                if (reader.Read())
                {
                    path = reader.GetString(0);
                    // IsInternal is read as an integer, and only the value 1 counts as internal.
                    isInternal = (reader.GetInt32(1) == 1);
                }
            }

            return path;
        }

        /// <summary>
        /// Same lookup as GetPersistencyFilePath, keyed by the guid's "D" string instead of the id.
        /// </summary>
        public static string GetPersistencyFilePathForUuid(IDatabaseConnection connection, Guid ttUuid, bool onlyInternal, out bool isInternal)
        {
            string path = null;
            isInternal = false;

            using (IDbCommand cmd = CreateGetPersistencyFilePathForUuidCmd(connection.Connection, ttUuid, onlyInternal))
            using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
            {
                if (reader.Read())
                {
                    path = reader.GetString(0);
                    isInternal = (reader.GetInt32(1) == 1);
                }
                return path;
            }
        }
        #endregion

        #region object creation
  
        /// <summary>
        /// Inserts this instance as a new row with the given persistency path and internal flag.
        /// The path must be non-empty and Id must still be 0.
        /// </summary>
        public void SaveNewToDatabase(IDatabaseConnection connection, string persistencyPath, bool isInternal)
        {
            if (String.IsNullOrEmpty(persistencyPath))
            {
                throw new ArgumentNullException("persistencyPath in TaggingTemplate.SaveNewToDatabase");
            }
            // A non-zero Id means the instance already has a row, so a second insert is refused.
            if (Id != 0)
            {
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to TaggingTemplate.SaveNewToDatabase while tagging template is already saved");
            }
            // Keywords is cast through object because IKeywordListList does not convert statically
            // to KeywordList. At runtime a null passes, but any object that is not a KeywordList
            // throws InvalidCastException.
            using (IDbCommand insertCmd = TaggingTemplate.CreateTaggingTemplateInsertCommand(connection.Connection, Uuid, Kind, Name, Description, Signature.CreationDate, Signature.ModifiedDate, (KeywordList)(object)Keywords, Thumbnail, persistencyPath, isInternal))
            {
                int res = insertCmd.ExecuteNonQuery();
            }
            // Must follow the insert on the same connection so that the last inserted id belongs
            // to this row; later updates and deletes key on it.
            SetId(connection.GetLastInsertedId());
        }

        /// <summary>
        /// Public entry point that goes straight to UpdateDatabaseValues.
        /// </summary>
        public void UpdateInDatabase(IDatabaseConnection connection)
        {
            UpdateDatabaseValues(connection);
        }

        /// <summary>
        /// Needs a non-zero Id, set either by SaveNewToDatabase or by the constructor taking
        /// localDBId. Guid, Date, PersistencyPath and IsInternal are never rewritten here.
        /// </summary>
        internal void UpdateDatabaseValues(IDatabaseConnection connection)
        {
            if (Id == 0)
            {
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to TaggingTemplate.UpdateDatabaseValues while tagging template intance id = 0");
            }
            using (IDbCommand updateCmd = TaggingTemplate.CreateTaggingTemplateUpdateCommand(connection.Connection, (int)Id, Name, Description, (KeywordList)(object)Keywords, Thumbnail, Kind))
            {
                int res = updateCmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region command factory
        
        /// <summary>
        /// Builds the parameterised insert. A null description is stored as "". An empty or null
        /// name gives a null Name_NA; otherwise Name_NA holds the name after RemoveDiacritics. Null
        /// keywords give "" in both keyword columns.
        /// </summary>
        private static IDbCommand CreateTaggingTemplateInsertCommand(IDbConnection connection, Guid docGuid, TaggingTemplateKindEnum kind, string name, string description, DateTime date, DateTime modifiedDate, KeywordList keywords, string thumbnail, string persistencyPath, bool isInternal)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = @"
INSERT INTO TagTemplate(Name, Name_NA, guid, Description, Date, ModifiedDate, Keywords, Keywords_NA, Thumbnail,
      PersistencyPath, IsInternal, Kind)
VALUES(@Name, @Name_NA, @guid, @Description, @Date, @ModifiedDate, @Keywords, @Keywords_NA, @Thumbnail,
      @PersistencyPath, @IsInternal, @Kind)";
            SQLQueryHelpers.AddValueParam(cmd, "@Name", name);
            SQLQueryHelpers.AddValueParam(cmd, "@Name_NA", String.IsNullOrEmpty(name)?null:Base.Keyword.RemoveDiacritics(name));
            SQLQueryHelpers.AddValueParam(cmd, "@Description", description == null ? "" : description);
            SQLQueryHelpers.AddValueParam(cmd, "@Date", date);
            SQLQueryHelpers.AddValueParam(cmd, "@ModifiedDate", modifiedDate);
            SQLQueryHelpers.AddValueParam(cmd, "@Kind", (int)kind);
            if (keywords == null)
            {
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords", "");
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords_NA", "");
            }
            else
            {
                // GenerateDBColumn(false) fills Keywords and GenerateDBColumn(true) fills
                // Keywords_NA. A null result from either is stored as "".
                string columnValue = keywords.GenerateDBColumn(false);
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords", columnValue == null ? "" : columnValue);
                columnValue = keywords.GenerateDBColumn(true);
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords_NA", columnValue == null ? "" : columnValue);
            }
            // The "D" format is 32 hex digits with hyphens, the form every guid lookup and delete
            // in this class binds.
            SQLQueryHelpers.AddValueParam(cmd, "@guid", docGuid.ToString("D"));
            SQLQueryHelpers.AddValueParam(cmd, "@Thumbnail", thumbnail);
            SQLQueryHelpers.AddValueParam(cmd, "@PersistencyPath", persistencyPath);
            SQLQueryHelpers.AddValueParam(cmd, "@IsInternal", isInternal);

            // Runs after every parameter is added, so it sees the whole set, including a possibly
            // null thumbnail or Name_NA.
            SQLQueryHelpers.ReplaceNullParameters(cmd);

            return cmd;
        }

        private static IDbCommand CreateTaggingTemplateDeleteFromIdCommand(IDbConnection connection, int ttId)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = "DELETE FROM TagTemplate WHERE TagTemplate.id = @TTId";
            SQLQueryHelpers.AddValueParam(cmd, "@TTId", ttId);

            return cmd;
        }

        private static IDbCommand CreateDeleteTTFromUuidCmd(IDbConnection connection, Guid ttUuid)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = "DELETE FROM TagTemplate WHERE TagTemplate.guid = @TTUuid";
            SQLQueryHelpers.AddValueParam(cmd, "@TTUuid", ttUuid.ToString("D"));

            return cmd;
        }
        
        private static IDbCommand CreateTaggingTemplateGetPersistencyFilePathCommand(IDbConnection connection, int ttId, bool onlyInternal)
        {
            IDbCommand cmd = connection.CreateCommand();

            // With @OnlyInternal = 0 the OR is always true and any row with the id passes. With 1,
            // only rows whose IsInternal is 1 pass.
            cmd.CommandText = "SELECT PersistencyPath, IsInternal FROM TagTemplate WHERE id = @TTId AND ((IsInternal = 1) OR (@OnlyInternal = 0))";
            SQLQueryHelpers.AddValueParam(cmd, "@TTId", ttId);
            SQLQueryHelpers.AddValueParam(cmd, "@OnlyInternal", onlyInternal ? 1 : 0);

            return cmd;
        }

        private static IDbCommand CreateGetPersistencyFilePathForUuidCmd(IDbConnection connection, Guid ttUuid, bool onlyInternal)
        {
            IDbCommand cmd = connection.CreateCommand();

            // Same filter as the id-based query, keyed on the guid string.
            cmd.CommandText = "SELECT PersistencyPath, IsInternal FROM TagTemplate WHERE TagTemplate.guid = @ttUuid AND ((TagTemplate.IsInternal = 1) OR (@OnlyInternal = 0))";
            SQLQueryHelpers.AddValueParam(cmd, "@ttUuid", ttUuid.ToString("D"));
            SQLQueryHelpers.AddValueParam(cmd, "@OnlyInternal", onlyInternal ? 1 : 0);

            return cmd;
        }

        private static IDbCommand CreateGetIdForUuidCmd(IDbConnection connection, Guid ttUuid)
        {
            IDbCommand cmd = connection.CreateCommand();

            cmd.CommandText = "SELECT id FROM TagTemplate WHERE TagTemplate.guid = @ttUuid";
            SQLQueryHelpers.AddValueParam(cmd, "@ttUuid", ttUuid.ToString("D"));

            return cmd;
        }

        /// <summary>
        /// Builds the update. ModifiedDate is stamped with DateTime.UtcNow here rather than taken
        /// from Signature, and Date is left unchanged. Unlike the insert, Name_NA is always
        /// computed with RemoveDiacritics, without an empty-name check.
        /// </summary>
        private static IDbCommand CreateTaggingTemplateUpdateCommand(IDbConnection connection, int ttId, string name, string description, KeywordList keywords, string thumbnail, TaggingTemplateKindEnum kind)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = @"update TagTemplate
  set Name = @Name, Name_NA = @Name_NA, Description = @Description, ModifiedDate = @ModifiedDate, Keywords = @Keywords,
             Keywords_NA = @Keywords_NA, Thumbnail = @Thumbnail, Kind = @Kind
  where TagTemplate.id = @TTId";
            SQLQueryHelpers.AddValueParam(cmd, "@Name", name);
            SQLQueryHelpers.AddValueParam(cmd, "@Name_NA", Base.Keyword.RemoveDiacritics(name));
            SQLQueryHelpers.AddValueParam(cmd, "@Description", description == null ? "" : description);
            SQLQueryHelpers.AddValueParam(cmd, "@ModifiedDate", DateTime.UtcNow);
            SQLQueryHelpers.AddValueParam(cmd, "@Kind", (int)kind);
            if (keywords == null)
            {
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords", "");
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords_NA", "");
            }
            else
            {
                // Unlike the insert, the GenerateDBColumn results are bound as returned, without
                // mapping null to "".
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords", keywords.GenerateDBColumn(false));
                SQLQueryHelpers.AddValueParam(cmd, "@Keywords_NA", keywords.GenerateDBColumn(true));
            }
            SQLQueryHelpers.AddValueParam(cmd, "@Thumbnail", thumbnail);
            SQLQueryHelpers.AddValueParam(cmd, "@TTId", ttId);

            // Called after the last parameter so every value bound above is covered.
            SQLQueryHelpers.ReplaceNullParameters(cmd);

            return cmd;
        }
        
        #endregion
        
        /// <summary>
        /// Defaults to the Normal kind through the kind constructor.
        /// </summary>
        public TaggingTemplate()
            : this(TaggingTemplateKindEnum.Normal)
        {
            m_lock = new object();
        }

        /// <summary>
        /// For a template whose row already exists. Id is set at once, so UpdateInDatabase works
        /// and SaveNewToDatabase throws.
        /// </summary>
        public TaggingTemplate(long localDBId)
            : base(DocumentFactory.Instance, TaggingTemplateKindEnum.Normal)
        {
            m_lock = new object();
            SetId(localDBId);
        }

        /// <summary>
        /// Passes the shared DocumentFactory instance and the kind to the base.
        /// </summary>
        public TaggingTemplate(TaggingTemplateKindEnum kind)
            : base(DocumentFactory.Instance, kind) 
        {
            m_lock = new object();
        }

        /// <summary>
        /// Hides the base method but only delegates to it, so both give the same output.
        /// </summary>
        public new void WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);
        }

        public new void ReadXml(System.Xml.XmlReader reader)
        {
            base.ReadXml(reader);
        }

        #region ITaggingTemplate Members

        public string[] SupportedFileExtension
        {
            // A fresh array is built on each call, so a caller changing it affects no other
            // caller.
            get { return new string[] { FILE_EXTENSION }; }
        }

        public IDocumentElementFactory Factory
        {
            get { return DocumentFactory.Instance; }
        }

        /// <summary>
        /// The same value bound to the guid column in every command above.
        /// </summary>
        public Guid Guid
        {
            get { return base.Uuid; }
        }

        public new Renmevik.Library.Base.AuthorSignature Signature
        {
            get
            {
                return base.Signature;
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public new string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                // A null description is refused here, while the database commands would turn null
                // into "".
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                base.Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        public new TaggingTemplateKindEnum Kind
        {
            get
            {
                return base.Kind;
            }
            set
            {
                // PropertyChanged is raised only when the kind really differs.
                bool changed = (base.Kind != value);
                if (base.Kind != value)
                {
                    // The panel is rebuilt for any change of kind except a switch between Normal
                    // and VideoZones, in either direction. Example: Normal to VideoZones keeps the
                    // panel, while Normal to any other kind rebuilds it. CreateTaggingPanel runs
                    // before base.Kind is assigned, so during that call base.Kind still holds the
                    // old kind.
                    if ((base.Kind != TaggingTemplateKindEnum.Normal || value != TaggingTemplateKindEnum.VideoZones) && 
                        (base.Kind != TaggingTemplateKindEnum.VideoZones || value != TaggingTemplateKindEnum.Normal))
                    {
                        CreateTaggingPanel(value);
                    }
                }
                base.Kind = value;
                if (changed)
                {
                    NotifyPropertyChanged("Kind");
                }
            }
        }

        public new string MediaRootDir
        {
            get
            {
                return base.MediaRootDir;
            }
            set
            {
                base.MediaRootDir = value;
                NotifyPropertyChanged("MediaRootDir");
            }
        }

        public new string Language
        {
            get
            {
                return base.Language;
            }
            set
            {
                base.Language = value;
                NotifyPropertyChanged("Language");
            }
        }

        public new string Thumbnail
        {
            get
            {
                return base.Thumbnail;
            }
            set
            {
                base.Thumbnail = value;
                NotifyPropertyChanged("Thumbnail");
            }
        }

        public new IKeywordListList Keywords
        {
            // Cast through object because the base keyword type does not convert statically to
            // IKeywordListList. A null passes; a non-matching object throws.
            get { return (IKeywordListList)(object)base.Keywords; }
        }

        public new ITaggingPanel TaggingPanel
        {
            get { return base.TaggingPanel; }
        }

        /// <summary>
        /// Writes the whole template with WriteXmlOnRoot into an in-memory string.
        /// </summary>
        public string GenerateWebServiceSerializedForm()
        {
            string data = null;

            using (StringWriter sw = new StringWriter())
            using (XmlWriter writer = XmlWriter.Create(sw))
            {
                WriteXmlOnRoot(writer);
                // Flushing before the builder is read makes sure any output still buffered in the
                // XmlWriter is in the string.
                writer.Flush();
                data = sw.GetStringBuilder().ToString();
            }
            return data;
        }

        /// <summary>
        /// Rebuilds this instance in place from XML of the form GenerateWebServiceSerializedForm
        /// produces. A null data makes the StringReader constructor throw ArgumentNullException.
        /// </summary>
        public void CreateFromWebServiceSerializedForm(string data)
        {
            using (StringReader sr = new StringReader(data))
            using (XmlReader reader = XmlReader.Create(sr))
            {
                ReadXmlOnRoot(reader);
            }
        }

        /// <summary>
        /// The factory creates a new template of the same kind and DeepCopyTo fills it. The Id is
        /// then reset to 0, so the clone counts as unsaved and can go through SaveNewToDatabase.
        /// </summary>
        public ITaggingTemplate Clone()
        {
            TaggingTemplate clonedTemplate = (TaggingTemplate)this.Factory.CreateTaggingTemplate(this.Kind);
            this.DeepCopyTo(clonedTemplate);
            clonedTemplate.SetId(0);
            
            return clonedTemplate;
        }

        #endregion
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IParentHood Members

        private IOwnership m_parent;

        /// <summary>
        /// The owner is cast to IOwnership, so an owner that does not implement it throws
        /// InvalidCastException. A null owner is stored as null.
        /// </summary>
        public void SetParent(IParentHood owner)
        {
            m_parent = (IOwnership) owner;
        }

        public IParentHood Parent
        {
            get { return m_parent; }
        }

        #endregion

        /// <summary>
        /// Sends this instance as the sender and does nothing when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Assigned in every constructor.
        /// </summary>
        private object m_lock;
    }
}
