/*
 * Wraps the data-layer scene so that each settable IScene property writes through to the base
 * class and then raises a change notification, which goes first to an optional attached extension
 * object and then to PropertyChanged subscribers. The embedded-document region keeps scene rows in
 * a SQL database in step with scenes rebuilt from an embedded document.
 * GetExistingSceneRefIdIdFromDocument must run first and builds a map from ReferenceId to row id
 * for one document. SynchWithDatabase is then called for each scene: it updates and removes a
 * matched row from the map, or inserts a new row. Entries still in the map afterwards are rows
 * that no scene claimed, and DeleteFromId removes such a row together with its linked media.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Data;
using System.Xml.Serialization;
using Renmevik.Library.Base;
using Renmevik.Library.Data;
using System.ComponentModel;

namespace Renmevik.Library
{
    internal class Scene : Renmevik.Library.Data.Scene, IScene, IReferencable, INotifyPropertyChanged, IReferenceBuildable, IReferenceLocator, ILibraryEntityVisitable
    {
        /// <summary>
        /// Passed to NotifyPropertyChanged only by the Name setter; all the other setters pass
        /// their property name as a literal.
        /// </summary>
        private const string NamePropertyName = "Name";
        /// <summary>
        /// Extension attached through the Extension property, or null when there is none; it
        /// receives every property notification before the PropertyChanged subscribers do.
        /// </summary>
        private IAggregatedObject m_aggregatedObject;
        #region Embedded document support

        // when a document is saved to embedded on client side, and then reloaded from that
        // embedded document (for example converting client db to embedded document for
        // cloud upload, or local sharing), we must create new scenes from scratch (with
        // new ids as well), and thus the existing scenes (and drawings, audio comments,
        // etc) references are not valid anymore, since their parent is in a other document...
        //
        // It is too complicated to convert the document from another database to the currently
        // open database and switch the references, and it is thus better to create
        // new scenes, with new ids (independent of server or local database) but it
        // is advantageous to keep the reference id, thus done here by saving new
        // scenes with new ids, but reusing the reference ids from other scenes as much as possible

        // call this method on a new scene entry, from the parent list of the scene from outside
        // Client.EmbeddedDocumentSave.CopyDocumentToDatabase will update the id of this current
        // scene based on the reference id
        internal void SaveNewToDatabase(IDatabaseConnection connection)
        {
            // A non-zero Id means the row already exists, and inserting it again would create a
            // second row for the same scene.
            if(Id != 0)
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to Scene.SaveNewToDatabase while scene is already saved");

            // The owning document is two levels up, through the scene list; its Id fills the
            // DocumentId column of the new row.
            Document doc = null;
            if (Parent != null)
                doc = Parent.Parent as Document;

            if(doc == null)
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "Scene.SaveNewToDatabase invoked while parent is not a document");

            // Zero makes CreateInsertCommand bind null for MediaId, so a scene inserted here has
            // no media link.
            int mediaId = 0;
            // save it
            using (var command = CreateInsertCommand(connection.Connection, (int) doc.Id, mediaId, ReferenceId, DateTime.UtcNow, DateTime.UtcNow, Name, (KeywordList)this.Keywords))
            {
                // Creation and modification dates both get the current UTC time; the row count is
                // only checked in debug builds.
                int nRows = command.ExecuteNonQuery();
                Debug.Assert(nRows == 1);
            }
            
            // The new row id is read back on the same connection straight after the insert, so
            // that it refers to this scene's row.
            base.Id = connection.GetLastInsertedId();
        }

        // should be done just before a library is initialized, and cached for its future life
        internal static Dictionary<int, int> GetExistingSceneRefIdIdFromDocument(IDatabaseConnection connection, int documentId)
        {
            // Column 0 is the row id and column 1 is the ReferenceId, so the map is keyed by
            // ReferenceId. For example, rows (id 40, ref 7) and (id 41, ref 9) give {7→40, 9→41}.
            // Dictionary.Add throws if two rows of the document share a ReferenceId.
            var cmd = CreateGetIdRefIdCommand(connection.Connection, documentId);
            var reader = cmd.ExecuteReader();

            var map = new Dictionary<int, int>();
            while (reader.Read())
            {
                map.Add(reader.GetInt32(1), reader.GetInt32(0));
            }
            reader.Close();

            cmd.Dispose();

            return map;
        }

        /// <summary>
        /// Rewrites only Name, Name_NA, Keywords, Keywords_NA and ModifiedDate; ReferenceId,
        /// DocumentId, MediaId and Date keep their stored values.
        /// </summary>
        internal void UpdateDatabaseValues(IDatabaseConnection connection)
        {
            if (Id == 0)
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to Scene.UpdateDatabaseValues while scene id = 0");

            using (var command = CreateUpdateCommand(connection.Connection, (int) Id, DateTime.UtcNow, Name, (KeywordList)this.Keywords))
            {
                int nRows = command.ExecuteNonQuery();
                Debug.Assert(nRows == 1);
            }
        }

        /// <summary>
        /// The map must come from GetExistingSceneRefIdIdFromDocument for this scene's document and
        /// is changed in place. With {7→40}, a scene with ReferenceId 7 takes Id 40, its row is
        /// updated and the map becomes empty; a later scene with ReferenceId 7 or 9 is then
        /// inserted as a new row.
        /// </summary>
        internal void SynchWithDatabase(IDatabaseConnection connection, Dictionary<int, int> refIdIdMap)
        {
            if (refIdIdMap.ContainsKey(ReferenceId))
            {
                base.Id = refIdIdMap[ReferenceId];
                UpdateDatabaseValues(connection);
                // Removing the entry lets one existing row be claimed by one scene only, and
                // leaves the unclaimed rows in the map for the caller.
                refIdIdMap.Remove(ReferenceId);
            }
            else
            {
                // this is a new scene, id not yet set
                // and references to its id will only
                // need to be known after scenes references
                // are established
                SaveNewToDatabase(connection);
            }
        }

        /// <summary>
        /// The media id has to be read before the delete, because it comes from the MediaId column
        /// of the scene row that the delete removes.
        /// </summary>
        internal static void DeleteFromId(IDatabaseConnection connection, int sceneId)
        {
            // get media id, if any -- to patch if this is the last scene associated with it
            int mediaId = GetMediaIdFromSceneId(connection, sceneId);

            // delete it
            DeleteSceneFromId(connection.Connection, sceneId);

            // no media id ? done here
            if (mediaId == 0)
                return;

            Renmevik.Library.Media.DeleteFromId(connection, mediaId);
        }

        /// <summary>
        /// Returns 0 both when no row matches and when MediaId is NULL; only the first row is read.
        /// </summary>
        internal static int GetMediaIdFromSceneId(IDatabaseConnection connection, int sceneId)
        {
            var cmd = CreateGetMediaIdCommand(connection.Connection, sceneId);
            var reader = cmd.ExecuteReader();

            int mediaId = 0;

            while (reader.Read())
            {
                // This early-return path closes the reader and disposes the command itself,
                // because the common cleanup below is skipped.
                if (reader.IsDBNull(0))
                {
                    reader.Close();
                    cmd.Dispose();
                    return 0;
                }
                mediaId = reader.GetInt32(0);
                break;
            }
            reader.Close();

            cmd.Dispose();

            return mediaId;
        }

        /// <summary>
        /// In release builds an id with no row deletes nothing and raises no error; only debug
        /// builds assert a single row.
        /// </summary>
        static void DeleteSceneFromId(IDbConnection connection, int sceneId)
        {
            using (var command = CreateDeleteSceneFromIdCommand(connection, sceneId))
            {
                int nRows = command.ExecuteNonQuery();
                Debug.Assert(nRows == 1);
            }
        }

        /// <summary>
        /// Name_NA and Keywords_NA hold the same text as Name and Keywords with diacritics removed.
        /// Both date parameters are bound separately, even though SaveNewToDatabase passes the same
        /// moment for each.
        /// </summary>
        static IDbCommand CreateInsertCommand(IDbConnection connection, int docId, int mediaId, int refId, DateTime date, DateTime modifiedDate, string name, KeywordList keywords)
        {
            var command = connection.CreateCommand();
            command.CommandText = "INSERT INTO Scene(ReferenceId, DocumentId, MediaId, Name, Name_NA, Date, ModifiedDate, Keywords, Keywords_NA) VALUES(@ReferenceId, @DocumentId, @MediaId, @Name, @Name_NA, @Date, @ModifiedDate, @Keywords, @Keywords_NA)";
            SQLQueryHelpers.AddValueParam(command, "@ReferenceId", refId);
            SQLQueryHelpers.AddValueParam(command, "@DocumentId", docId);
            // A zero mediaId is stored as a null MediaId rather than as 0.
            if (mediaId == 0)
                SQLQueryHelpers.AddValueParam(command, "@MediaId", null);
            else
                SQLQueryHelpers.AddValueParam(command, "@MediaId", mediaId);
            SQLQueryHelpers.AddValueParam(command, "@Name", name);
            SQLQueryHelpers.AddValueParam(command, "@Name_NA", Renmevik.Library.Base.Keyword.RemoveDiacritics(name));
            SQLQueryHelpers.AddValueParam(command, "@Date", date);
            SQLQueryHelpers.AddValueParam(command, "@ModifiedDate", modifiedDate);
            // we must create new empty object to avoid db error (not null constraint)
            if (keywords == null)
            {
                SQLQueryHelpers.AddValueParam(command, "@Keywords", "");
                SQLQueryHelpers.AddValueParam(command, "@Keywords_NA", "");
            }
            else
            {
                SQLQueryHelpers.AddValueParam(command, "@Keywords", keywords.GenerateDBColumn(false));
                SQLQueryHelpers.AddValueParam(command, "@Keywords_NA", keywords.GenerateDBColumn(true));
            }
            SQLQueryHelpers.ReplaceNullParameters(command);
            return command;
        }

        /// <summary>
        /// Returns id and ReferenceId for every scene row of one document; callers read the columns
        /// by position, so their order matters.
        /// </summary>
        static IDbCommand CreateGetIdRefIdCommand(IDbConnection connection, int docId)
        {
            var command = connection.CreateCommand();
            command.CommandText = "select Scene.id, Scene.ReferenceId from Scene where Scene.DocumentId = @docId";

            SQLQueryHelpers.AddValueParam(command, "@docId", docId);

            return command;
        }

        static IDbCommand CreateDeleteSceneFromIdCommand(IDbConnection connection, int sceneId)
        {
            var command = connection.CreateCommand();
            command.CommandText = "delete from Scene where Scene.id = @sceneId";
            SQLQueryHelpers.AddValueParam(command, "@sceneId", sceneId);
            return command;
        }

        /// <summary>
        /// Fills the same diacritic-free companion columns as CreateInsertCommand, so the two stay
        /// consistent after an update.
        /// </summary>
        static IDbCommand CreateUpdateCommand(IDbConnection connection, int sceneId, DateTime modifiedDate, string name, KeywordList keywords)
        {
            var command = connection.CreateCommand();
            command.CommandText = "update Scene set Name = @Name, Name_NA = @Name_NA, ModifiedDate = @ModifiedDate, Keywords = @Keywords, Keywords_NA = @Keywords_NA where Scene.id = @SceneId";
            SQLQueryHelpers.AddValueParam(command, "@Name", name);
            SQLQueryHelpers.AddValueParam(command, "@Name_NA", Renmevik.Library.Base.Keyword.RemoveDiacritics(name));
            SQLQueryHelpers.AddValueParam(command, "@ModifiedDate", modifiedDate);
            // we must create new empty object to avoid db error (not null constraint)
            if (keywords == null)
            {
                SQLQueryHelpers.AddValueParam(command, "@Keywords", "");
                SQLQueryHelpers.AddValueParam(command, "@Keywords_NA", "");
            }
            else
            {
                SQLQueryHelpers.AddValueParam(command, "@Keywords", keywords.GenerateDBColumn(false));
                SQLQueryHelpers.AddValueParam(command, "@Keywords_NA", keywords.GenerateDBColumn(true));
            }
            SQLQueryHelpers.AddValueParam(command, "@SceneId", sceneId);
            SQLQueryHelpers.ReplaceNullParameters(command);
            return command;
        }

        static IDbCommand CreateGetMediaIdCommand(IDbConnection connection, int sceneId)
        {
            var command = connection.CreateCommand();
            command.CommandText = "select Scene.MediaId from Scene where Scene.id = @sceneId";
            SQLQueryHelpers.AddValueParam(command, "@sceneId", sceneId);
            return command;
        }

        #endregion

        /// <summary>
        /// Each new scene gets a fresh signature whose creation and modification dates are the same
        /// UTC instant, with user id 0.
        /// </summary>
        internal Scene()
            : base(DocumentFactory.Instance)
        {
            Signature = DocumentFactory.Instance.CreateAuthorSignature();
            Signature.CreationDate = DateTime.UtcNow;
            Signature.ModifiedDate = Signature.CreationDate;
            Signature.UserId = 0;
        }

        #region IScene members

        public new string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
                NotifyPropertyChanged(NamePropertyName);
            }
        }

        /// <summary>
        /// Setting a new extension first detaches the old one with InitAggregate(null) and then
        /// attaches the new one with InitAggregate(this). Setting null detaches without raising a
        /// notification, and setting the current instance again does nothing.
        /// </summary>
        public IAggregatedObject Extension 
        {
            get { return m_aggregatedObject; }
            set 
            {
                if (null == value)
                {
                    if (null != m_aggregatedObject)
                        m_aggregatedObject.InitAggregate(null);

                    m_aggregatedObject = null;
                    return;
                }

                if (m_aggregatedObject != value)
                {
                    if (null != m_aggregatedObject)
                        m_aggregatedObject.InitAggregate(null);

                    m_aggregatedObject = value;

                    m_aggregatedObject.InitAggregate(this);
                    NotifyPropertyChanged("Extension");
                } 
            }
        }

        public long Id
        {
            get { return base.Id; }
        }

        /// <summary>
        /// Returns null when the parent is not a SceneList or when that list's parent is not an
        /// IDocument.
        /// </summary>
        public IDocument Document
        {
            get
            {
                var list = Parent as Base.SceneList;
                if (list == null)
                    return null;
                return list.Parent as IDocument;
            }
        }

        public TimeSpan SynchTimeOffset
        {
            get
            {
                return base.SynchTimeOffset;
            }
            set
            {
                base.SynchTimeOffset = value;
                NotifyPropertyChanged("SynchTimeOffset");
            }
        }

        public DateTime StartRecTimestampUTC
        {
            get
            {
                return base.StartRecTimestampUTC;
            }
            set
            {
                base.StartRecTimestampUTC = value;
                NotifyPropertyChanged("StartRecTimestampUTC");
            }
        }

        /// <summary>
        /// Stored in the base as a tick count, so a cue of 1.5 seconds is kept as 15,000,000.
        /// </summary>
        public TimeSpan CueIn
        {
            get { return new TimeSpan(base.CueIn); }
            set
            {
                base.CueIn = value.Ticks;
                NotifyPropertyChanged("CueIn");
            }
        }

        /// <summary>
        /// Uses the same tick conversion as CueIn.
        /// </summary>
        public TimeSpan CueOut
        {
            get { return new TimeSpan(base.CueOut); }
            set
            {
                base.CueOut = value.Ticks;
                NotifyPropertyChanged("CueOut");
            }
        }

        public string Thumbnail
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

        /// <summary>
        /// The getter reads the track property at index 0, while the setter goes through
        /// FindOrCreateLegacyItem, so a value written here is read back only when both lookups
        /// return the same item.
        /// </summary>
        public string ThumbnailRemote
        {
            get
            {
                // When no track property exists at index 0, the getter returns an empty string
                // instead of null.
                var tp = (Data.DeviceTrackProperty)((DeviceTrackPropertyList)DeviceTrackProperties).FindTrackIndex(0);
                if (null != tp) return tp.Thumbnail;

                return string.Empty;
            }
            set
            {
                // the following will be executed at the least 
                // 1) when loading legacy scenes
                // 2) when editing a TagR scene
                InternalSetLegacyRemoteThumbnail(value);
                NotifyPropertyChanged("ThumbnailRemote");
            }
        }

        public string Description
        {
            get { return base.Description; }
            set
            {
                base.Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Returns MinValue when the scene has no signature; for the UTC value set in the
        /// constructor, the resulting offset is zero.
        /// </summary>
        public DateTimeOffset CreationDate
        {
            get 
            {
                if (Signature == null)
                    return DateTimeOffset.MinValue;

                return new DateTimeOffset(Signature.CreationDate);
            }
        }

        public DateTimeOffset ModifiedDate
        {
            get 
            {
                if (Signature == null)
                    return DateTimeOffset.MinValue;

                return new DateTimeOffset(Signature.ModifiedDate);
            }
            // Creates a signature when one is missing and stores the value in UTC, so 10:00 at
            // +02:00 is kept as 08:00.
            set
            {
                if (Signature == null)
                    Signature = DocumentFactory.Instance.CreateAuthorSignature();

                Signature.ModifiedDate = value.UtcDateTime;
                NotifyPropertyChanged("ModifiedDate");
            }
        }

        IDeviceTrackList IScene.DeviceTracks
        {
            get { return (IDeviceTrackList)base.DeviceTracks; }
        }

        public IKeywordListList Keywords
        {
            get { return (IKeywordListList)base.Keywords; }
            set
            {
                base.Keywords = (Base.KeywordList) value;
                NotifyPropertyChanged("Keywords");
            }
        }

        public IAudioCommentList AudioComments
        {
            get { return (IAudioCommentList)base.AudioComments; }
            set 
            {
                base.AudioComments = (Base.AudioCommentList) value;
                NotifyPropertyChanged("AudioComments");
            }
        }

        public IDrawing Drawing
        {
            get { return (IDrawing)base.Drawing; }
            set 
            {
                base.Drawing = (Base.Drawing) value;
                NotifyPropertyChanged("Drawing");
            }
        }

        public IGraphicDataOverlay DataOverlay
        {
            get { return (IGraphicDataOverlay)base.DataOverlay; }
            set 
            {
                base.DataOverlay = (Base.GraphicDataOverlay) value;
                NotifyPropertyChanged("DataOverlay");
            }
        }

        public IDeviceTrackPropertyList DeviceTrackProperties
        {
            get { return (IDeviceTrackPropertyList)base.DeviceTrackProperties; }
        }

        /// <summary>
        /// Both explicit implementations of ReferenceId return the same base value.
        /// </summary>
        int IScene.ReferenceId
        {
            get { return base.ReferenceId; }
        }

        int IReferenceBuildable.ReferenceId
        {
            get { return base.ReferenceId; }
        }

        #endregion

        #region INotifyPropertyChanged interface

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // INotifyPropertyChanged interface

        /// <summary>
        /// The override only defers to the base copy.
        /// </summary>
        protected override void DerivedDeepCopyTo(Base.Scene target)
        {
            base.DerivedDeepCopyTo(target);
            // nothing to do, as all the data member are copied in the inherited classes
        }

        /// <summary>
        /// When the base reports the old legacy format, the old remote thumbnail is moved into the
        /// track properties through the ThumbnailRemote setter, which also raises its notification.
        /// The method returns false whatever the base returned.
        /// </summary>
        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Old legacy format
            if (base.DerivedReadXmlAsEmbedded(xmlReader))
            {
                ThumbnailRemote = OldThumbnailRemote;
            }

            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            base.DerivedWriteXmlAsEmbedded(writer);
        }

        /// <summary>
        /// Builds a new ReferenceBuilder on every call and keeps no state between calls.
        /// </summary>
        public Base.DCPReference GetDCPReference()
        {
            var referenceBuilder = new ReferenceBuilder();

            return referenceBuilder.CreateDCPReference(this);
        }

        /// <summary>
        /// Visitor double dispatch: the visitor receives this scene through its scene-specific
        /// method.
        /// </summary>
        public void Accept(ILibraryEntityVisitor visitor)
        {
            visitor.VisitScene(this);
        }

        /// <summary>
        /// Only segment lookups are handled; any other type returns null. The lookup also returns
        /// null when the scene is not under a scene list owned by a Document, or when that
        /// document's segments are not a SegmentList.
        /// </summary>
        public IReferenceBuildable LocateReferencedItem(System.Type itemType, int referenceId)
        {
            if (itemType == typeof(ISegment))
            {
                // get document this scene belongs to
                if(Parent == null)
                    return null;

                var doc = Parent.Parent as Document;
                if(doc == null)
                    return null;

                var segments = doc.Segments as SegmentList;
                if(segments == null)
                    return null;

                // find segment with matching referid
                return segments.LocateSegmentByRefId(referenceId);
            }

            return null;
        }

        /// <summary>
        /// The extension is told about a change before the PropertyChanged subscribers.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if(null != m_aggregatedObject)
                m_aggregatedObject.NotifyPropertyChanged(propertyName);

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Casts the property list to its concrete type, and the found item to the data class,
        /// before writing the thumbnail.
        /// </summary>
        void InternalSetLegacyRemoteThumbnail(string thumbnail)
        {
            var found = (Data.DeviceTrackProperty)((DeviceTrackPropertyList)DeviceTrackProperties).FindOrCreateLegacyItem();
            found.ThumbnailRemote = thumbnail;
        }
    }
}
