/*
 * Wraps the base Data.Media record, re-exposing its URL, thumbnail, keyword, property and
 * timestamp fields through setters that raise change notifications, first to an attached extension
 * object and then to PropertyChanged subscribers. Static helpers run ADO.NET commands against the
 * Media, Scene and MediaUnit tables, with values bound as named parameters through
 * SQLQueryHelpers. One caller path is to collect the media ids reached through a document's scenes
 * with GetMediaIdListFromDocId, then pass that list to DeleteMediaFromIdList, which deletes the
 * rows one id at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Data;

namespace Renmevik.Library
{
	internal class Media : Data.Media, IMedia, INotifyPropertyChanged
	{
        private long m_dbId;

        /// <summary>
        /// Explicit values start at 1, so default(MediaUnitUsageKind), which is zero, matches none
        /// of the named members.
        /// </summary>
        private enum MediaUnitUsageKind
        {
            Preview = 1,
            DownloadHD = 2,
            PreviewMobileDevice = 3,
        };

        internal long DatabaseId
        {
            get { return m_dbId; }
            set { m_dbId = value; }
        }

        /// <summary>
        /// One DELETE per call; an id with no matching row removes nothing and is not reported as
        /// an error.
        /// </summary>
        internal static void DeleteFromId(IDatabaseConnection connection, int mediaId)
        {
            IDbCommand cmd = CreateCmdDeleteMediaFromId(connection.Connection, mediaId);
            int numDeletedRows = cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Because the join goes through Scene, a media used by several scenes of the document
        /// appears once per scene, so the list can hold duplicates; a document with no scenes
        /// yields an empty list.
        /// </summary>
        internal static List<int> GetMediaIdListFromDocId(IDatabaseConnection connection, int documentId)
        {
            List<int> idList = new List<int>();
            IDbCommand cmd = CreateCmdGetMediaListFromDocId(connection.Connection, documentId);
            IDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                idList.Add(reader.GetInt32(0));
            }
            reader.Close();
            cmd.Dispose();
            return idList;
        }

        /// <summary>
        /// A null list returns without touching the database. Each id gets its own command, so a
        /// duplicate id simply deletes zero rows the second time.
        /// </summary>
        internal static void DeleteMediaFromIdList(IDatabaseConnection connection, IEnumerable<int> idList)
        {
            if (idList == null)
            {
                return;
            }
            foreach (int mediaId in idList)
            {
                DeleteFromId(connection, mediaId);
            }
        }

        private static IDbCommand CreateCmdDeleteMediaFromId(IDbConnection connection, int mediaId)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = "DELETE FROM Media WHERE Media.id = @Id";
            SQLQueryHelpers.AddValueParam(cmd, "@Id", mediaId);
            return cmd;
        }
        private static IDbCommand CreateCmdGetMediaListFromDocId(IDbConnection connection, int docId)
        {
            IDbCommand cmd = connection.CreateCommand();
            // The inner join leaves out media that no scene references.
            cmd.CommandText = "SELECT Media.Id FROM Media INNER JOIN Scene ON Scene.MediaId = Media.Id WHERE Scene.DocumentId = @DocId";
            SQLQueryHelpers.AddValueParam(cmd, "@DocId", docId);
            return cmd;
        }

        private static IDbCommand CreateCmdGetMediaIdFromSceneId(IDbConnection connection, int sceneId)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = "SELECT Media.Id FROM Media INNER JOIN Scene ON Scene.MediaId = Media.Id WHERE Scene.Id = @SceneId";
            SQLQueryHelpers.AddValueParam(cmd, "@SceneId", sceneId);
            return cmd;
        }


        /// <summary>
        /// Returns one row per MediaUnit attached to the given media, with columns in the order
        /// listed, for readers that fetch them by index.
        /// </summary>
        private static IDbCommand CreateCmdGetMediaUnitListFromMediaId(IDbConnection connection, int mediaId)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = "SELECT mu.id, mu.Date, mu.MediaUsageKind, mu.Path, mu.Thumbnail, mu.OriginalFileName, mu.MediaProperties FROM Media INNER JOIN MediaUnit as mu ON mu.MediaId = Media.id WHERE Media.id = @id";
            SQLQueryHelpers.AddValueParam(cmd, "@id", mediaId);
            return cmd;
        }

        /// <summary>
        /// If several rows match, the last one read wins; if none match, the result stays 0, so 0
        /// means the scene has no media.
        /// </summary>
        private static int GetMediaIdFromSceneId(IDatabaseConnection connection, int sceneId)
        {
            IDbCommand cmd = CreateCmdGetMediaIdFromSceneId(connection.Connection, sceneId);

            int mediaId = 0;
            IDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                mediaId = reader.GetInt32(0);
            }
            reader.Close();
            cmd.Dispose();

            return mediaId;
        }

		/// <summary>
		/// Every instance is bound to the shared DocumentFactory.Instance through the base
		/// constructor.
		/// </summary>
		public Media()
		: base(DocumentFactory.Instance)
		{ }

		public String PreviewPDURL { get { return( base.PreviewPDURL ); } set { base.PreviewPDURL = value; NotifyPropertyChanged( "PreviewPDURL" ); } }
		public String LocalURL { get { return( base.LocalURL ); } set { base.LocalURL = value; NotifyPropertyChanged( "LocalURL" ); } }

		public String PreviewPDURLRemote { get { return( base.PreviewPDURLRemote ); } set { base.PreviewPDURLRemote = value; NotifyPropertyChanged( "PreviewPDURLRemote" ); } }
		public String LocalURLRemote { get { return( base.LocalURLRemote ); } set { base.LocalURLRemote = value; NotifyPropertyChanged( "LocalURLRemote" ); } }

		public Boolean LocalURLExist
		{
			get
			{
				if ( false == Uri.TryCreate( base.LocalURL , UriKind.RelativeOrAbsolute, out Uri localUri ) )
					return( false );

				if ( ! localUri.IsAbsoluteUri || ! localUri.IsFile ) //skips http: etc.
					return( false );

                        return File.Exists(localUri.LocalPath);
			}
		}

        public String Thumbnail { get { return (base.Thumbnail); } set { base.Thumbnail = value; NotifyPropertyChanged( "Thumbnail" ); } }
        public String ThumbnailRemote { get { return( base.ThumbnailRemote ); } set { base.ThumbnailRemote = value; NotifyPropertyChanged( "ThumbnailRemote" ); } }
        public String OriginalFilename { get { return (base.OriginalFilename); } set { base.OriginalFilename = value; NotifyPropertyChanged( "OriginalFilename" ); } }

		/// <summary>
		/// The setter throws InvalidCastException unless the value is a
		/// Renmevik.Library.Base.KeywordList.
		/// </summary>
		public new IKeywordListList Keywords { get { return( (IKeywordListList)(base.Keywords) ); } set { base.Keywords = (Renmevik.Library.Base.KeywordList)(value); NotifyPropertyChanged( "Keywords" ); } }

		public new Renmevik.Library.Base.MediaProperties VideoProperties { get { return( base.VideoProperties ); } set { base.VideoProperties = value; NotifyPropertyChanged( "VideoProperties" ); } }
		
        public DateTime StartRecTimestampUTC { get { return( base.StartRecTimestampUTC ); } set { base.StartRecTimestampUTC = value; NotifyPropertyChanged( "StartRecTimestampUTC" ); } }
        /// <summary>
        /// A start timestamp counts as defined whenever it differs from the base class sentinel
        /// UNDEFINED_START_REC_TIMESTAMP.
        /// </summary>
        public Boolean IsStartRecTimestampDefined { get { return (base.StartRecTimestampUTC != Data.Media.UNDEFINED_START_REC_TIMESTAMP); } }

		private IAggregatedObject m_aggregatedObject;

        // Allows an extension to attach its own data to each media
        public IAggregatedObject Extension
        {
            get => m_aggregatedObject;
            // Setting null detaches the current extension by calling InitAggregate(null) and
            // raises no notification. A different instance first detaches the old one, then
            // attaches the new one with this media, then notifies. Assigning the same instance
            // does nothing.
            set
			{
				if ( value is null )
				{
                    if ( m_aggregatedObject is not null )
                    {
                        m_aggregatedObject.InitAggregate( null );
                        m_aggregatedObject = null;
                    }
					return;
				}

				if ( m_aggregatedObject != value )
				{
                    if ( m_aggregatedObject is not null )
					    m_aggregatedObject.InitAggregate( null );

					m_aggregatedObject = value;
					m_aggregatedObject.InitAggregate( this );
                    NotifyPropertyChanged("Extension");
                }
            }
        }

		/// <summary>
		/// True when any of the three remote strings is non-empty; no notification is raised for
		/// this property when those strings change.
		/// </summary>
		public Boolean HasRemoteMedia { get { return( ! String.IsNullOrEmpty(ThumbnailRemote) || ! String.IsNullOrEmpty(LocalURLRemote) || ! String.IsNullOrEmpty(PreviewPDURLRemote) ); } }

		// INotifyPropertyChanged implementation
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The extension hears of each change before PropertyChanged subscribers, so it can update
        /// its own state before listeners read it; with neither present, nothing happens.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            // Notify the extension first.
            if (m_aggregatedObject != null)
            {
                m_aggregatedObject.NotifyPropertyChanged(propertyName);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    };
}
