/*
 * Remote-presenter match that loads its document on demand. On first need it fetches the document
 * XML from the web service, reads it into a LibraryDocument and points its media root at a
 * per-document folder under the cached media path. Name, Description, ModifiedDate and
 * MediaRootDir come from the loaded document when there is one, otherwise from the base. Editing
 * members first force the load and do nothing if it fails. Each edit ends by setting ModifiedDate,
 * which marks the item dirty, and UpdateDB or RemoveAttachedFile later schedules the save and
 * clears that mark.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.RemotePresenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.WebSession;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Publishing;
using System.Net;

namespace Renmevik.Model.RemotePresenter
{
	public class PIMatch : Renmevik.Model.WebPresenter.PIMatch
	{
		/// <summary>
		/// Null until GetLibraryDocument succeeds; IsEditing and the property getters below test
		/// this field to choose between document and base values.
		/// </summary>
		private LibraryDocument m_libraryDocument;
		/// <summary>
		/// Set only through the ModifiedDate setter; cleared whenever an update is handed to
		/// DataUpdaterScheduler.
		/// </summary>
		private bool m_isDirty;
		/// <summary>
		/// Read and written only inside a lock on m_lockObject2, so TryAcquireLock2 and
		/// ReleaseLock2 see a consistent value.
		/// </summary>
		private bool m_isLocked2;
		private object m_lockObject2 = new object();

		internal PIMatch(Renmevik.Model.WebPresenter.PIMatch.Configuration configuration) :
			base(configuration)
		{
		}

		internal PIMatch(MatchBasic matchBasic, Renmevik.Model.WebPresenter.PIMatch.Configuration configuration) :
			base(matchBasic, configuration)
		{
		}

		internal bool IsEditing
		{
			get
			{
				return m_libraryDocument != null;
			}
		}

		/// <summary>
		/// Reading this property can trigger a web service call on first use; it yields null when
		/// the document cannot be retrieved.
		/// </summary>
		internal LibraryDocument LibraryDocument
		{
			get
			{
				if (GetLibraryDocument())
					return m_libraryDocument;

				return null;
			}
		}

		public string RemoteMediaRootDir { get; set; }

		/// <summary>
		/// Unlike LibraryDocument, this never triggers loading and stays null until something else
		/// has loaded the document.
		/// </summary>
		public Document Document { get { return m_libraryDocument; } }

		public bool IsDirty
		{
			get
			{
				return m_isDirty;
			}
			private set
			{
				m_isDirty = value;
				RaisePropertyChanged(nameof(IsDirty));
			}
		}

		public override string Name
		{
			get
			{
				if (m_libraryDocument != null)
					return m_libraryDocument.Name;
				else
					return base.Name;
			}
			set
			{
				// If loading fails, the assigned value is dropped without error; otherwise the
				// document and the base are both updated and the item is marked dirty.
				if (GetLibraryDocument())
				{
					m_libraryDocument.Name = value;
					base.Name = value;
					ModifiedDate = DateTime.UtcNow;
				}
			}
		}

		public override string Description
		{
			get
			{
				if (m_libraryDocument != null)
					return m_libraryDocument.CommentDescription;
				else
					return base.Description;
			}
			set
			{
				if (GetLibraryDocument())
				{
					m_libraryDocument.CommentDescription = value;
					base.Description = value;
					ModifiedDate = DateTime.UtcNow;
				}
			}
		}

		public override DateTime ModifiedDate
		{
			get
			{
				if (m_libraryDocument != null)
					return m_libraryDocument.ModifiedDate;
				else
					return base.ModifiedDate;
			}
			set
			{
				// The one place that sets IsDirty, which is why every editing method here ends by
				// assigning ModifiedDate.
				if (GetLibraryDocument())
				{
					m_libraryDocument.ModifiedDate = value;
					IsDirty = true;
					base.ModifiedDate = value;
				}
			}
		}

		public override string MediaRootDir
		{
			get
			{
				// After loading, this is the local temporary folder; the server-side root is kept
				// in RemoteMediaRootDir.
				if (m_libraryDocument != null)
					return m_libraryDocument.MediaRootDir;
				else
					return base.MediaRootDir;
			}
		}

		#region IPresenterItem members

		public override bool IsEditable
		{
			get { return true; }
		}

		/// <summary>
		/// Each flag in the combination is handled on its own. For example, Name|MatchIsFavorite on
		/// a dirty loaded document schedules one update, clears IsDirty, and then adds to or
		/// removes from favourites according to IsFavorite.
		/// </summary>
		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
		{
			if (presenterItemPropertyEnumCombination.HasFlag(PresenterItemPropertyEnum.Name) ||
				presenterItemPropertyEnumCombination.HasFlag(PresenterItemPropertyEnum.Description))
			{
				// Name and Description share one path: an update is scheduled only for a
				// loaded, dirty document, and only once until the next edit.
				if (m_libraryDocument != null && IsDirty)
				{
					DataUpdaterScheduler.Instance.ScheduleUpdateFor(this);
					IsDirty = false;
				}
			}

			if (presenterItemPropertyEnumCombination.HasFlag(PresenterItemPropertyEnum.MatchIsFavorite))
			{
				if (IsFavorite)
					AddToFavorites();
				else
					RemoveFromFavorites();
			}

			if (presenterItemPropertyEnumCombination.HasFlag(PresenterItemPropertyEnum.MatchIsPromoted))
			{
				UpdateIsPromoted();
			}

			if (presenterItemPropertyEnumCombination.HasFlag(PresenterItemPropertyEnum.TotalViewCount))
				UpdateTotalViewCount();
		}

		/// <summary>
		/// The overload taking a fast-update hint does nothing for this item.
		/// </summary>
		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
		{
		}

		public override void AddKeyword(Keyword keyword)
		{
			if (GetLibraryDocument() == false || m_libraryDocument == null)
				return;

			// The keyword is deep-copied, so the document does not share the caller's instance.
			var work = new Keyword();
			keyword.DeepCopyTo(work);
			m_libraryDocument.Keywords.Add(work);

			ModifiedDate = DateTime.UtcNow;
		}

		public override void RemoveKeyword(Keyword keyword)
		{
			if (GetLibraryDocument() == false || m_libraryDocument == null)
				return;

			// The uuid gets lost when removing the item from the list for some reason
			var work = new Keyword();
			keyword.DeepCopyTo(work);
			m_libraryDocument.Keywords.Remove(work);

			ModifiedDate = DateTime.UtcNow;
		}

		#endregion
		#region IPresenterItemMatch members

		/// <summary>
		/// Removes the segment from the first scene whose list contains it; ModifiedDate and the
		/// dirty flag are not touched here.
		/// </summary>
		public override void DeleteSegment(IPresenterItemSegment piSegment)
		{
			if (GetLibraryDocument() == false)
				return;

			//Find the PIScene containing this IPresenterItemSegment
			foreach (IPresenterItemScene piScene in SceneList)
			{
				if (piScene.SegmentList.Contains(piSegment))
				{
					piScene.RemoveSegment(piSegment);
					break;
				}
			}
		}

		public override void DeleteMatch()
		{
			// The document is deleted on the server first; only then is the item dropped from the
			// global cache and its temporary media folder removed.
			WebServiceClient.Create().DeleteDocumentInPool(m_matchBasic.Id, PresenterContext.SessionManager.SecurityToken);

			// Remove from global cache (if it was in cache)
			PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.RemovePresenterItem(this);

			DeleteTemporaryMediaFolder();
		}

		public override void AddAttachedFile(FileInfo localFile)
		{
			if (GetLibraryDocument() == false)
				return;

			if (m_libraryDocument.AttachedFileList == null)
				m_libraryDocument.AttachedFileList = new FileDescriptionList();

			var fileDescItem = new FileDescriptionItem();

			// The stored URL is relative to the media manager, and the file's length is added to
			// the document's overall media size.
			var url = PresenterContext.MediaManager.GetRelativePath(localFile.FullName);
			fileDescItem.OriginalName = localFile.Name;
			fileDescItem.DownloadURL = url;

			m_libraryDocument.AttachedFileList.Add(fileDescItem);

			m_libraryDocument.OveralMediaSizeInBytes += localFile.Length;

			m_attachedFiles.Add(new DownloadFileInfo(fileDescItem.DownloadURL, fileDescItem.OriginalName));
			RaisePropertyChanged(nameof(AttachedFileList));

			ModifiedDate = DateTime.UtcNow;
		}


		public override void RemoveAttachedFile(DownloadFileInfo fileInfo, bool updateDB)
		{
			if (GetLibraryDocument() == false || m_libraryDocument.AttachedFileList == null)
				return;

			//remove file from AttachedFileList
			var fileList = m_libraryDocument.AttachedFileList;
			// Matches on DownloadURL equal to DirectUrl; the break right after Remove stops the
			// foreach before it continues over the changed list.
			foreach (var item in fileList)
			{
				if (item.DownloadURL == fileInfo.DirectUrl)
				{
					fileList.Remove(item);

					// compute the diff in file size
					if (fileInfo.DirectUrl.StartsWith("http:") || fileInfo.DirectUrl.StartsWith("https:"))
					{
						// Cool, we know diretctly how to get the file size.
						m_libraryDocument.OveralMediaSizeInBytes -= GetRemoteFileSize(fileInfo.DirectUrl);
					}
					else
					{
						// or a local file
						var fi = new FileInfo(PresenterContext.MediaManager.GetFullPath(fileInfo.DirectUrl));
						m_libraryDocument.OveralMediaSizeInBytes -= fi.Length;
					}

					ModifiedDate = DateTime.UtcNow;
					// With updateDB the save is scheduled here at once instead of waiting for
					// UpdateDB.
					if (updateDB)
					{
						DataUpdaterScheduler.Instance.ScheduleUpdateFor(this);
						IsDirty = false;
					}

					break;
				}
			}

			// The displayed attachment list is updated separately, so its entry is removed even
			// when the document list had no match.
			if (m_attachedFiles.Any(x => x.DirectUrl == fileInfo.DirectUrl))
			{
				var attachedFile = m_attachedFiles.First(x => x.DirectUrl == fileInfo.DirectUrl);

				// Remove locally
				m_attachedFiles.Remove(attachedFile);

				RaisePropertyChanged(nameof(AttachedFileList));
			}
		}

		public override void AquireLock()
		{
		}

		public override void ReleaseLock()
		{
		}

		/// <summary>
		/// Non-blocking: a second caller gets false rather than waiting until the flag is released.
		/// </summary>
		public override bool TryAcquireLock2()
		{
			lock (m_lockObject2)
			{
				if (m_isLocked2)
					return false;

				m_isLocked2 = true;
				RaisePropertyChanged(nameof(IsLocked2));
				return true;
			}
		}

		public override void ReleaseLock2()
		{
			lock (m_lockObject2)
			{
				// Releasing a lock that is not held is reported as a model error.
				if (!m_isLocked2)
					throw new PresenterModelException("PIMatch.ReleaseLock2: !m_isLocked2");

				m_isLocked2 = false;
				RaisePropertyChanged(nameof(IsLocked2));
			}
		}

		public override bool IsLocked2
		{
			get { return m_isLocked2; }
		}

		/// <summary>
		/// Sends a HEAD request and parses Content-Length; a header of "1048576" gives 1048576. A
		/// missing or unparsable header, or any request failure, leaves the result at 0.
		/// </summary>
		internal static long GetRemoteFileSize(string requestStringUri)
		{
			var request = WebRequest.Create(requestStringUri);
			request.Method = "HEAD";
			long fileLength = 0;
			try
			{
				using (var response = request.GetResponse())
				{
					Int64.TryParse(response.Headers.Get("Content-Length"), out fileLength);
				}
			}
			catch (Exception e)
			{
				// Doesn't matter
				// We keep a zero value
			}

			return fileLength;
		}

		private void DumpRemoteDocument()
		{

		}

		/// <summary>
		/// Deletes recursively; once the document is loaded this is the per-document temporary
		/// folder, otherwise the base class's media root.
		/// </summary>
		private void DeleteTemporaryMediaFolder()
		{
			if (!String.IsNullOrEmpty(MediaRootDir))
			{
				if (Directory.Exists(MediaRootDir))
				{
					Directory.Delete(MediaRootDir, true);
				}
			}
		}

		#endregion

		/// <summary>
		/// Returns true at once when already loaded. A service exception or empty XML returns false
		/// and leaves the field null, so the next call tries the service again.
		/// </summary>
		private bool GetLibraryDocument()
		{
			if (m_libraryDocument != null)
				return true;	// Done, already retrieved

			bool success = false;

			WebServiceClient presenterService = WebServiceClient.Create();

			string xml;

			try
			{
				xml = presenterService.GetDocumentForSynchronization(Id, PresenterContext.SessionManager.SecurityToken);
			}
			catch
			{
				// Transcode failed, document has no valid media(video/image/audio)
				return false;
			}

			if (!string.IsNullOrEmpty(xml))
			{
				m_libraryDocument = new LibraryDocument(PresenterContext.MediaManager);

				using (var sr = new StringReader(xml))
				using (var xmlReader = XmlReader.Create(sr))
				{
					m_libraryDocument.ReadXml(xmlReader);
				}

				// Must be saved before MediaRootDir is overwritten a few lines below, or the
				// server-side root is lost.
				RemoteMediaRootDir = m_libraryDocument.MediaRootDir;

				// Create a temporary media folder to avoid destroying the XML when swapping rendering sessions
				// and substitute that temporary media folder in the presenter library document
				var cachedMediaDir = PresenterContext.MediaManager.CachedMediaDirBasePath;
				if (!Directory.Exists(cachedMediaDir))
				{
					Directory.CreateDirectory(cachedMediaDir);
				}

				// Do NOT reuse the PIMatch.Id since the media content may vary over time (synch)
				var tempMediaDir = Path.Combine(cachedMediaDir, m_libraryDocument.Uuid.ToString());
				// Folder name is the document Uuid, so re-loading the same document reuses its
				// folder.
				Directory.CreateDirectory(tempMediaDir);
				m_libraryDocument.MediaRootDir = tempMediaDir;

				DumpRemoteDocument();

				// With the document now loaded, every scene and each of its segments refreshes and
				// hides its temporary view drawing documents.
				foreach (PIScene piScene in SceneList)
				{
					piScene.GetLibrarySceneAndUpdateAndHideAllTempViewDrawingDocuments(true);

					foreach (IPresenterItemSegment piSegment in piScene.SegmentList)
					{
						(piSegment as PISegment).UpdateAndHideAllTempViewDrawingDocuments(true);
					}
				}

				success = true;
			}

			return success;
		}
	}
}
