/*
 * Wraps one match for the web presenter. It holds the match's basic and extended records, its
 * annotations, download and attachment lists, favorite and public-access flags, and its child
 * scenes. Each part is fetched from the web service only when first read: a Get* helper returns
 * true when the part is cached, or otherwise starts one asynchronous request, sets a retrieving
 * flag and returns false, so the getter yields null, zero or false. The completion handler stores
 * the result, clears the flag and reports which properties changed. Writes follow the same pattern
 * and freeze the presenter context until the server replies.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;
using System.IO;

using Renmevik.Library;
using Renmevik.Library.Web;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.WebSession;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
#endregion


namespace Renmevik.Model.WebPresenter
{
    /// <summary>
	/// PIMatch
	/// This class is not thread-safe
	/// It is recommended to access it from the UI thread
	/// </summary>
	public class PIMatch : Renmevik.Model.PresenterCommon.PIMatch
	{
        #region Configuration
        /// <summary>
        /// Bit flags tested by IsFeatureEnabled with a bitwise AND. All sets every low 16 bits, so
        /// it enables each listed feature. When a feature's bit is cleared, the related getters
        /// return 0 or null without any request, and State no longer counts that part when deciding
        /// whether the match is Incomplete.
        /// </summary>
        [Flags]
        public enum Configuration
        {
            All = 0xFFFF,
            Annotations = 0x0001,
            Downloads = 0x0002,
            Attachments = 0x0004,
        }
        #endregion

        #region Member Variables

        /// <summary>
        /// Feature mask, set only by the constructors and read only through IsFeatureEnabled.
        /// </summary>
        protected Configuration m_configuration;

        /// <summary>
        /// Basic record. While it is null, IsEmpty is true, the basic getters start a fetch through
        /// GetMatchBasic, and the Name, Description and other basic setters throw.
        /// </summary>
        protected MatchBasic m_matchBasic;
        /// <summary>
        /// Extended record holding the keyword list and the author signature. Invalidate and
        /// InvalidateData set it to null so that the next read fetches it again.
        /// </summary>
        protected MatchExtended m_matchExtended;

        /// <summary>
        /// Loaded annotations. Null means they have not been fetched yet; that is distinct from an
        /// empty list returned by the server.
        /// </summary>
        protected TextualAnnotationList m_annotations;

        // File lists
        protected int m_downloadFileCount = -1;
        /// <summary>
        /// High-quality video download list. Null means not fetched; the count beside it uses -1
        /// for "unknown", so that a real count of 0 is still treated as cached.
        /// </summary>
        protected ObservableCollection<DownloadFileInfo> m_downloadFiles;
        /// <summary>
        /// Attachment list. It is null until fetched, or until the protected AddAttachedFile
        /// creates it for a newly confirmed attachment.
        /// </summary>
        protected ObservableCollection<DownloadFileInfo> m_attachedFiles;
        /// <summary>
        /// Files handed to AddAttachedFile before the upload parameters arrived.
        /// service_GetUploadParamsCompleted drains this list once those parameters are known.
        /// </summary>
        protected List<FileInfo> m_pendingUploadFiles = new List<FileInfo>();

        /// <summary>
        /// Presenter items for the collections that own this match. Null until the first read of
        /// OwnerCollectionList triggers the fetch.
        /// </summary>
        protected ObservableCollection<IPresenterItemCollection> m_ownerCollectionList;
        /// <summary>
        /// Null while unknown. In embedded mode, PrintUrl returns null until this flag has a value.
        /// </summary>
        protected bool? m_hasPublicReadAccess;

        /// <summary>
        /// Null while unknown. InvalidateData with UserDependentData resets it, so the next
        /// logged-in read asks the server again.
        /// </summary>
        protected bool? m_isFavorite;

        /// <summary>
        /// Audio comments merged from all scenes. The list is built on first read and kept until
        /// InvalidateData with AudioCommentList drops it.
        /// </summary>
        protected AudioCommentList m_audioCommentList;

        /// <summary>
        /// Parameters needed by UploadFile. Nothing can be uploaded until they are fetched.
        /// </summary>
        protected UploadParams m_uploadParams;

        /// <summary>
        /// Plain flag behind IsRetrieved. None of the lazy getters reads or changes it.
        /// </summary>
        protected bool m_isRetrieved;
        /// <summary>
        /// Set when the keyword lists of all segments have been pushed into the segments. Both
        /// segment handlers can set it, and no code in this class resets it to false.
        /// </summary>
        protected bool m_areAllSegmentKeywordsRetrieved;
        /// <summary>
        /// Set only by the segment extended-info handler, so that GetSegmentExtendedList does not
        /// request that data again.
        /// </summary>
        protected bool m_areAllSegmentExtendedRetrieved;

        // Retrieving single part
        private bool m_isRetrievingMatchBasic;
        /// <summary>
        /// Each retrieving flag is set when its Get* helper starts a request and cleared in the
        /// matching handler, whether the call succeeded or failed. A second read during a pending
        /// request therefore returns the default without starting a duplicate call.
        /// </summary>
        private bool m_isRetrievingMatchExtended;
        private bool m_isRetrievingDownloadFileCount;
        private bool m_isRetrievingDownloadFiles;
        private bool m_isRetrievingAttachedFiles;
        private bool m_isRetrievingHasPublicReadAccess;
        private bool m_isRetrievingIsFavorite;
        private bool m_isRetrievingAnnotations;
        private bool m_isRetrievingUploadParams;
        private bool m_isRetrievingOwnerCollectionList;
        private bool m_isRetrievingSegmentKeywordListWithIdList;
        private bool m_isRetrievingSegmentExtendedList;

        // Updating single part
        private bool m_isUpdatingBaseInfo;
        /// <summary>
        /// Each updating flag is set right after a write request starts and cleared in that write's
        /// completion handler. IsUpdatingData ORs all of them, while State looks only at the
        /// base-info and keyword-list flags.
        /// </summary>
        private bool m_isUpdatingKeywordList;
        private bool m_isUpdatingIsFavorite;
        private bool m_isUpdatingIsPromoted;
        private bool m_isUpdatingTotalViewCount;
        private bool m_isUpdatingThumbnailPosition;
        private bool m_isAddingAnnotation;
        private bool m_isRemovingAnnotation;
        private bool m_isUpdatingAnnotation;
        private bool m_isAddingAttachment;
        private bool m_isRemovingAttachment;

        #endregion

        #region Constructor
		
        /// <summary>
        /// Leaves m_matchBasic unset, so IsEmpty stays true until the MatchBasic property is
        /// assigned. Assigning it also builds the content reference that the service calls need.
        /// </summary>
        protected internal PIMatch(Configuration configuration)
        {
            m_configuration = configuration;
        }
        
		/// <summary>
		/// Rejects a null record. It builds the content reference from the record's pool,
		/// collection and match ids, and each later service call reads its ids from that reference.
		/// </summary>
		protected internal PIMatch(MatchBasic matchBasic, Configuration configuration)
		{
            if (matchBasic == null)
            {
                throw new PresenterModelException("Cannot create a PIMatch with a null MatchBasic.");
            }
            m_matchBasic = matchBasic;
			m_contentReference = new DCPReference(matchBasic.ContentPoolId, matchBasic.CollectionId, matchBasic.Id);

            // Null here, so the first read of OwnerCollectionList requests the owner collections
            // from the server.
            m_ownerCollectionList = null;

            m_configuration = configuration;
		}
        #endregion

        #region IPresenterItem Members

        /// <summary>
        /// Tests the field directly, so reading IsEmpty never starts a fetch.
        /// </summary>
        public override bool IsEmpty
        {
            get { return m_matchBasic == null; }
        }

        /// <summary>
        /// True only for a record with the same Id that is newer, or when no record is held yet.
        /// Example: a held ModifiedDate of 10:00 with an incoming 10:05 and the same Id gives true;
        /// an incoming 09:55 gives false. When m_matchBasic is null, the check short-circuits
        /// before ModifiedDate is read, so no fetch starts.
        /// </summary>
        public override bool IsInvalidateRequired(MatchBasic matchBasic)
        {
            return (matchBasic != null && matchBasic.Id == Id && (m_matchBasic == null || ModifiedDate < matchBasic.ModifiedDate));
        }

        /// <summary>
        /// If this function is called, the PIMatch might be out of sync with the OM. there should be an invalidation token to refresh it, if needed
        /// </summary>
        /// <param name="matchBasic"></param>
        public override void Invalidate(MatchBasic matchBasic)
        {
            // A null record, or one with another Id, throws. A record therefore can never
            // overwrite the data of a different match.
            if (matchBasic == null || matchBasic.Id != Id)
            {
                throw new PresenterModelException("Cannot Invalidate PIMatch. Wrong matchBasic argument.");
            }
            // The setter rebuilds the content reference from the new record and raises every basic
            // property, so bindings read the new values.
            this.MatchBasic = matchBasic;
            
            // Reset any other data
            this.MatchExtended = null;
            // Clearing MatchExtended and these lists makes the next read of each one fetch again.
            // The owner collections, favorite and access flags, download count and audio comments
            // are kept as they are.
            this.AnnotationList = null;
            this.DownloadFileList = null;
            this.AttachedFileList = null;
        }

        /// <summary>
        /// Marks basic data as in flight on behalf of an outside caller. GetMatchBasic then starts
        /// no request of its own, and State reports RetrievingData. In this class, only
        /// service_GetMatchInfoCompleted clears the flag.
        /// </summary>
        public override void SetIsRetrievingMatchBasic()
        {
            m_isRetrievingMatchBasic = true;
        }

        /// <summary>
        /// Internal hook for replacing the whole basic record, used by Invalidate and by the fetch
        /// handler.
        /// </summary>
        internal MatchBasic MatchBasic
		{
			get { return m_matchBasic; }
			set
			{
				m_matchBasic = value;
				// The value must not be null, because its ids are read here to rebuild the
				// reference that every later service call uses.
				ContentReference = new DCPReference(m_matchBasic.ContentPoolId, m_matchBasic.CollectionId, m_matchBasic.Id);
				
                // Raises every property that reads from the basic record. The same names are
                // listed again when a fetch completes.
                RaisePropertyChanged("Id");
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Description");
				RaisePropertyChanged("Thumbnail");
                RaisePropertyChanged("AnnotationCount");
				RaisePropertyChanged("CreatedDate");
				RaisePropertyChanged("ModifiedDate");
				RaisePropertyChanged("IsTrailer");
				RaisePropertyChanged("Trailer");
				RaisePropertyChanged("OverallVideoDuration");
                RaisePropertyChanged("TotalViewCount");
			}
		}

        /// <summary>
        /// Reading this property starts a fetch when nothing is held, so Invalidate and
        /// InvalidateData only ever write it.
        /// </summary>
        internal MatchExtended MatchExtended
        {
            get { return GetMatchExtended() ? m_matchExtended : null; }
            set
            {
                m_matchExtended = value;

                if (m_matchExtended != null && m_matchExtended.KeywordList != null)
                {
                    // Sorting on assignment means every reader of KeywordList gets it in sorted
                    // order. A record without a keyword list is stored unsorted, as null.
                    m_matchExtended.KeywordList.Sort();
                }

                RaisePropertyChanged("KeywordList");
                RaisePropertyChanged("IsKeywordListNull");
                RaisePropertyChanged("Signature");
                RaisePropertyChanged("State");
            }
        }

        /// <summary>
        /// Attaches a parentless scene and inserts it so that m_scenes stays ordered by Id. The
        /// same position is used in m_sections.
        /// </summary>
        public override void AddChild(IPresenterItem item)
        {
            if (!(item is IPresenterItemScene))
            {
                throw new PresenterModelException("PIMatch.AddChild: PIScene expected");
            }
            if (item.Parent != null)
            {
                throw new PresenterModelException("PIMatch.AddChild: item.Parent != null");
            }

            // After this assignment, a second AddChild or InsertChild of the same scene throws,
            // because both refuse an item that already has a parent.
            item.Parent = this;
            item.PropertyChanged += new PropertyChangedEventHandler(Scene_PropertyChanged);

            IPresenterItemScene piScene = (IPresenterItemScene)item;
            // This method assumes that the scenes are sorted by their Id, so preserve ordering by insertion
            int pos = 0;
            // Scans backward for the last scene with a smaller Id and inserts right after it.
            // Example: with ids 3, 7, 9 and a new 8, the scan stops at 7 (index 1), so pos is 2
            // and the list becomes 3, 7, 8, 9. An id smaller than all others keeps pos 0, and an
            // equal id goes in front of the existing one.
            for (int i = m_scenes.Count-1; i >= 0; i--)
            {
                if (m_scenes[i].Id < piScene.Id)
                {
                    pos = i+1;
                    break;
                }
            }

            // m_scenes and m_sections are kept at matching positions. MoveChild relies on this,
            // because it removes and inserts by the same index in both lists.
            m_scenes.Insert(pos, piScene);

            // Insert into the sections list as well (breadcrumb menu is using this)
            m_sections.Insert(pos, piScene);

            // Fires after both lists are updated, so listeners see the scene in place.
            NotifyPresenterItemAdded(item);
        }

        /// <summary>
        /// Applies the same type and parent checks as AddChild, but uses the caller's index as
        /// given in both lists, without any Id ordering.
        /// </summary>
        public override void InsertChild(int index, IPresenterItem item)
        {
            if (!(item is IPresenterItemScene))
            {
                throw new PresenterModelException("PIMatch.InsertChild: PIScene expected");
            }
            if (item.Parent != null)
            {
                throw new PresenterModelException("PIMatch.InsertChild: item.Parent != null");
            }

            item.Parent = this;
            item.PropertyChanged += new PropertyChangedEventHandler(Scene_PropertyChanged);

            IPresenterItemScene piScene = (IPresenterItemScene)item;
            // pass index since replay list could have extra scenes that haven't been tagged yet
            m_scenes.Insert(index, piScene);

            // Insert into the sections list as well (breadcrumb menu is using this)
            m_sections.Insert(index, piScene);

            NotifyPresenterItemAdded(item);
        }

        /// <summary>
        /// A non-scene item throws. A scene that is not in the list keeps its parent, and false is
        /// returned without a notification.
        /// </summary>
        public override bool RemoveChild(IPresenterItem item)
        {
            if (!(item is IPresenterItemScene))
            {
                throw new PresenterModelException("PIMatch.AddChild: PIScene expected");
            }
            // The scene list must exist before anything can be removed.
            if (m_scenes == null)
            {
                throw new PresenterModelException("PIMatch.RemoveChild: m_scenes == null");
            }
            // Detach
            item.PropertyChanged -= new PropertyChangedEventHandler(Scene_PropertyChanged);

            IPresenterItemScene piScene = (IPresenterItemScene)item;

            // Parent is cleared only when the scene is actually present. The event handler was
            // already unhooked either way, and removing a handler that was never added has no
            // effect.
            int oldIndex = m_scenes.IndexOf(piScene);
            if (oldIndex >= 0)
            {
                item.Parent = null;
            }

            // Remove from in-view management
            bool result = m_scenes.Remove(piScene);

            // Remove from the sections list as well (breadcrumb menu is using this)
            m_sections.Remove(piScene);

            // oldIndex was captured before the removal, so the notification reports where the
            // scene used to be.
            if (result)
            {
                NotifyPresenterItemRemoved(item, oldIndex);
            }
            return result;
        }


        /// <summary>
        /// Reorders a scene within both lists without touching its parent or event handler.
        /// </summary>
        public override bool MoveChild(IPresenterItem item, int newIndex)
        {
            if (!(item is IPresenterItemScene))
            {
                throw new PresenterModelException("PIMatch.MoveChild: PIScene expected");
            }

            IPresenterItemScene piScene = (IPresenterItemScene)item;
            int oldIndex = m_scenes.IndexOf(piScene);

            if (oldIndex < 0)
            {
                throw new PresenterModelException("PIMatch.MoveChild: item not in list");
            }
            // newIndex is checked against the count before the removal, so it names the final
            // position. Example: with 4 scenes, moving index 0 to 3 removes the scene, leaving 3,
            // then inserts at 3, which makes it last.
            if (newIndex < 0 || newIndex >= m_scenes.Count)
            {
                throw new PresenterModelException("PIMatch.MoveChild: newIndex invalid");
            }
            // Moving a scene to its current place does nothing and sends no notification, but
            // still reports true.
            if (newIndex == oldIndex)
            {
                return true;
            }

            // Both lists are edited at the same index, which assumes m_sections holds the scenes
            // in the same order as m_scenes.
            m_scenes.RemoveAt(oldIndex);
            m_sections.RemoveAt(oldIndex);

            m_scenes.Insert(newIndex, piScene);
            m_sections.Insert(newIndex, piScene);

            NotifyPresenterItemMoved(item, oldIndex, newIndex);

            return true;
        }

        public override void AddChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException("PIMatch.AddChild(DB)");
        }

        public override bool RemoveChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException("PIMatch.RemoveChild(DB)");
        }

        public override bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
        {
            throw new NotImplementedException("PIMatch.MoveChild(DB)");
        }


        /// <summary>
        /// Each flag clears one cached part so that its next read fetches again. UserDependentData
        /// drops the favorite flag, MatchKeywordList drops the extended record, and
        /// AudioCommentList drops the merged list so it is rebuilt from the scenes. Flags can be
        /// combined; each set bit is handled on its own.
        /// </summary>
        public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
        {
            if ((invalidateFlags & PresenterItemInvalidateEnum.UserDependentData) != PresenterItemInvalidateEnum.None)
            {
                m_isFavorite = null;
                RaisePropertyChanged("IsFavorite");
            }
            if ((invalidateFlags & PresenterItemInvalidateEnum.MatchKeywordList) != PresenterItemInvalidateEnum.None)
            {
                this.MatchExtended = null;
            }
            if ((invalidateFlags & PresenterItemInvalidateEnum.AudioCommentList) != PresenterItemInvalidateEnum.None)
            {
                m_audioCommentList = null;
                RaisePropertyChanged("AudioCommentList");
            }
        }

        /// <summary>
        /// Built fresh on each read from the session's server and the content reference; no value
        /// is cached.
        /// </summary>
        public override string WebUrl
        {
            get
            {
                return new WebLinkBuilder(this.PresenterContext.SessionManager.Server).BuildUrl(ContentReference);
            }
        }

        public override string PrintUrl
        {
            get
            {
                string printUrl = new WebLinkBuilder(this.PresenterContext.SessionManager.Server).BuildPrintUrl(ContentReference);
                // Outside embedded mode, the plain print URL is returned without any access check.
                if (this.PresenterContext.IsEmbedded)
                {
                    // While public access is unknown, the getter starts the check and returns
                    // null. The HasPublicReadAccess setter raises PrintUrl, so bindings read this
                    // again once the answer arrives.
                    if (!m_hasPublicReadAccess.HasValue)
                    {
                        GetHasPublicReadAccess();
                        return null;
                    }
                    // A match without public read access gets the session security token appended
                    // as the SLToken query value, so the print page can be opened from the
                    // embedded context.
                    if (!HasPublicReadAccess)
                    {
                        printUrl += "&SLToken=" + this.PresenterContext.SessionManager.SecurityToken;
                    }
                }
                return printUrl;
            }
        }
        #endregion

        #region IPresenterItemMatch Members

        /// <summary>
        /// Prefers the content reference, then the basic record. With neither one set, it throws,
        /// so callers need at least one of them.
        /// </summary>
        public override long Id
        {
            get
            {
                if (m_contentReference != null)
                {
                    return m_contentReference.MatchId;
                }
                if (m_matchBasic != null)
                {
                    return m_matchBasic.Id;
                }
                throw new PresenterModelException("PIMatch.Id: No data");
            }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Getters for basic fields return null, DateTime.MinValue, 0 or false while the record is
        /// being fetched, and the first such read starts the fetch. Setters change the held record
        /// in place without contacting the server; saving happens only through UpdateDB.
        /// </summary>
        public override string Name
        {
            get { return GetMatchBasic() ? m_matchBasic.Name : null; }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.Name = value;
                    RaisePropertyChanged("Name");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.Name.set: m_matchBasic==null");
                }
            }
        }

        public override string Description
        {
            get { return GetMatchBasic() ? m_matchBasic.Description : null; }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.Description = value;
                    RaisePropertyChanged("Description");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.Description.set: m_matchBasic==null");
                }
            }
        }

        public override string Thumbnail
        {
            get { return GetMatchBasic() ? m_matchBasic.Thumbnail : null; }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.Thumbnail = value;
                    RaisePropertyChanged("Thumbnail");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.Thumbnail.set: m_matchBasic==null");
                }
            }
        }

        /// <summary>
        /// Comes from the record's Date field. It is MinValue until the basic record has been
        /// loaded.
        /// </summary>
        public override DateTime CreatedDate
        {
            get { return GetMatchBasic() ? m_matchBasic.Date : DateTime.MinValue; }
        }

        public override DateTime ModifiedDate
        {
            get { return GetMatchBasic() ? m_matchBasic.ModifiedDate : DateTime.MinValue; }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.ModifiedDate = value;
                    RaisePropertyChanged("ModifiedDate");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.ModifiedDate.set: m_matchBasic==null");
                }
            }
        }

        /// <summary>
        /// Returns the sorted list held by the extended record, or null while that record is being
        /// fetched.
        /// </summary>
        public override KeywordList KeywordList
        {
            get { return GetMatchExtended() ? m_matchExtended.KeywordList : null; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Reads the field directly, so unlike KeywordList it never starts a fetch. It is also true
        /// while the extended fetch is still pending.
        /// </summary>
        public override bool IsKeywordListNull
        {
            get { return m_matchExtended == null; }
        }

        public override Renmevik.Model.Drawing.IDocument DrawingDocument
        {
            get { return null; }
            set { throw new NotImplementedException(); }
        }

        public override bool HasDrawingDocument
        {
            get { return false; }
        }

        public override AudioCommentList AudioCommentList
        {
            get
            {
                // A missing scene list gives null. An empty scene list gives an empty, cached
                // list.
                if (m_scenes == null)
                {
                    return null;
                }

                // The list is built once by merging the audio comments of each annotatable scene,
                // then cached until InvalidateData clears it. Scenes added after that are not
                // included until the list is rebuilt.
                if (m_audioCommentList == null)
                {
                    // If the match contains 1 scene only, comment will be on the match.
                    m_audioCommentList = new AudioCommentList();
                    foreach (IPresenterItemScene scene in m_scenes)
                    {
                        IAnnotatableItem annotatableItem = scene as IAnnotatableItem;
                        if (annotatableItem != null && annotatableItem.AudioCommentList != null)
                        {
                            foreach (AudioComment audioComment in annotatableItem.AudioCommentList)
                            {
                                if (audioComment != null)
                                {
                                    // Rename the annotation comments as the match name unless it contains multiple scenes
                                    if (m_scenes.Count == 1 && m_matchBasic != null)
                                    {
                                        audioComment.NameOrDescription = m_matchBasic.Name;
                                    }

                                    m_audioCommentList.Add(audioComment);
                                }
                            }
                        }
                    }
                }
                return m_audioCommentList;
            }
            set { throw new NotImplementedException(); }
        }

        public override int AnnotationCount
        {
            get
            {
                // Disabled annotations report 0 without any request. Otherwise the count comes
                // from the basic record rather than the loaded list, so it is known before the
                // annotations themselves are fetched.
                if (!IsFeatureEnabled(Configuration.Annotations))
                {
                    return 0;
                }
                return GetMatchBasic() ? m_matchBasic.AnnotationCount : 0;
            }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.AnnotationCount = value;
                    RaisePropertyChanged("AnnotationCount");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.AnnotationCount.set: m_matchBasic==null");
                }
            }
        }

        public override TextualAnnotationList AnnotationList
        {
            get
            {
                // With annotations disabled, this returns null and never fetches. Otherwise it
                // returns null until GetAnnotations has loaded the list.
                if (!IsFeatureEnabled(Configuration.Annotations))
                {
                    return null;
                }
                return GetAnnotations() ? m_annotations : null;
            }
            set
            {
                m_annotations = value;
                RaisePropertyChanged("AnnotationList");
            }
        }

        /// <summary>
        /// With updateDB false only the local copy changes; the list is updated only when it is
        /// loaded. The server path comes back here with false after the server succeeds.
        /// </summary>
        public override void AddAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            if (updateDB)
            {
                AddAnnotationToDB(annotation);
            }
            else
            {
                // The list is changed only if it has been loaded. An unloaded list will include
                // the annotation anyway once it is fetched from the server.
                if (m_annotations != null)
                {
                    m_annotations.Add(annotation);
                }
                // The count is raised even when the list is not loaded, because it lives on the
                // basic record. Its setter throws while that record is null.
                AnnotationCount++;
                RaisePropertyChanged("AnnotationList");
            }
        }

        public override void RemoveAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            if (updateDB)
            {
                RemoveAnnotationFromDB(annotation);
            }
            else
            {
                if (m_annotations != null)
                {
                    m_annotations.Remove(annotation);
                }
                // The count is lowered even when the list is not loaded. The list and the count
                // are both raised so that views update.
                AnnotationCount--;
                RaisePropertyChanged("AnnotationList");
            }
        }

        /// <summary>
        /// With updateDB false, no data changes here; only AnnotationList is raised so that
        /// bindings read it again. The server path returns here after the edit succeeds.
        /// </summary>
        public override void UpdateAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            if (updateDB)
            {
                UpdateAnnotationOnDB(annotation);
            }
            else
            {
                RaisePropertyChanged("AnnotationList");
            }
        }

        public override AuthorSignature Signature
        {
            get { return GetMatchExtended() ? m_matchExtended.Signature : null; }
            set { throw new NotImplementedException(); }
        }

        public override PresenterItemStateEnum State
        {
            get
            {
                // ----- If this is a brand new match -----
                if (m_matchBasic != null &&
                    // has no thumbnail
                    string.IsNullOrEmpty(m_matchBasic.Thumbnail) &&
                    // and has no name
                    string.IsNullOrEmpty(m_matchBasic.Name) &&
                    // and there is no description
                    string.IsNullOrEmpty(m_matchBasic.Description))
                {
                    // Example: created today, with no name, description or thumbnail and a
                    // duration of 0, reports Deleted. The same empty match from yesterday goes
                    // on to the other checks.
                    if (m_matchBasic.Date.Date == DateTime.Today && m_matchBasic.OverallVideoDuration == 0)
                    {
                        // There is no upload, the caller can ignore this
                        return PresenterItemStateEnum.Deleted;
                    }
                }

                // ----- Check the state of any retrieving operation -----
                if (m_isRetrievingMatchBasic ||
                    m_isRetrievingMatchExtended ||
                    m_isRetrievingDownloadFileCount ||
                    m_isRetrievingDownloadFiles ||
                    m_isRetrievingAttachedFiles ||
                    m_isRetrievingHasPublicReadAccess ||
                    m_isRetrievingAnnotations ||
                    m_isRetrievingUploadParams)
                {
                    // Retrieval is checked before updates, so a match that is both fetching and
                    // saving reports RetrievingData.
                    return PresenterItemStateEnum.RetrievingData;
                }

                // ----- Check for updating operation -----
                if (m_isUpdatingBaseInfo ||
                    m_isUpdatingKeywordList)
                {
                    return PresenterItemStateEnum.UpdatingData;
                }

                // Incomplete means at least one part is still missing. Both records count in every
                // configuration, while the download count, download list, attachments and
                // annotations count only when their feature is enabled. State reads fields
                // directly and never starts a fetch.
                if (m_matchBasic == null ||
                    m_matchExtended == null ||
                    (IsFeatureEnabled(Configuration.Downloads) && m_downloadFileCount < 0) ||
                    (IsFeatureEnabled(Configuration.Downloads) && m_downloadFiles == null) ||
                    (IsFeatureEnabled(Configuration.Attachments) && m_attachedFiles == null) ||
                    (IsFeatureEnabled(Configuration.Annotations) && m_annotations == null))
                {
                    return PresenterItemStateEnum.Incomplete;
                }

                return PresenterItemStateEnum.Complete;
            }
        }

        /// <summary>
        /// Covers all eleven updating flags, including the ones State does not look at, so it
        /// reports any pending write.
        /// </summary>
        public override bool IsUpdatingData
        {
            get
            {
                return  m_isAddingAnnotation ||
                        m_isAddingAttachment ||
                        m_isRemovingAnnotation ||
                        m_isRemovingAttachment ||
                        m_isUpdatingAnnotation ||
                        m_isUpdatingBaseInfo ||
                        m_isUpdatingIsFavorite ||
                        m_isUpdatingIsPromoted ||
                        m_isUpdatingKeywordList ||
                        m_isUpdatingThumbnailPosition ||
                        m_isUpdatingTotalViewCount;
            }
        }

        /// <summary>
        /// Updates a match item if the comparison returns true
        /// </summary>
        /// <param name="presenterItemPropertyEnumCombination"></param>
        public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
        {
            // Name and Description share one call that sends both current values, so setting
            // either flag saves both.
            if (((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.Name) != 0) ||
                ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.Description) != 0))
            {
                UpdateBaseInfo();
            }
            if ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.KeywordList) != 0)
            {
                UpdateKeywordList();
            }
            if ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.MatchIsFavorite) != 0)
            {
                // Sends the current local IsFavorite, so callers set that property before asking
                // for the save. For a logged-out user IsFavorite reads false, which leads to
                // RemoveFromFavorites.
                if (IsFavorite)
                {
                    AddToFavorites();
                }
                else
                {
                    RemoveFromFavorites();
                }
            }

            if ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.MatchIsPromoted) != 0)
            {
                UpdateIsPromoted();
            }

            // Asks the server to add one view. The local TotalViewCount is not changed here.
            if ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.TotalViewCount) != 0)
            {
                UpdateTotalViewCount();
            }
			
			// This notification fires as soon as the requests have started, before any reply.
			// Completion of each call comes later through NotifyPresenterItemUpdateCompleted.
			if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
			{
				NotifyPresenterItemUpdated(this);
			}
        }

		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
		{
			// The hint is ignored; the same requests go out as for the plain overload.
			UpdateDB(presenterItemPropertyEnumCombination);
		}

		public override void AddKeyword(Keyword keyword)
        {
            throw new NotImplementedException();
        }

        public override void RemoveKeyword(Keyword keyword)
        {
            throw new NotImplementedException();
        }

        public override ObservableCollection<IPresenterItemCollection> OwnerCollectionList
        {
            // Returns null until the first fetch completes with a global cache available.
            get { return GetOwnerCollectionList() ? m_ownerCollectionList : null; }
            protected set
            {
                m_ownerCollectionList = value;
                RaisePropertyChanged("OwnerCollectionList");
            }
        }

        /// <summary>
        /// Indicates if currently this scene is used in the context of a storyboarding operation
        /// This is currently only valid when in Tagging context mode
        /// </summary>
        public override bool IsContainerForStoryboard
        {
            get { return false; }
            set { throw new NotImplementedException(); }
        }

        public override bool IsTrailer
        {
            // Comes from the record's HasTrailer flag. The Trailer setter raises IsTrailer as
            // well, so both stay in step.
            get { return GetMatchBasic() ? m_matchBasic.HasTrailer : false; }
        }

        public override string Trailer
        {
            get { return GetMatchBasic() ? m_matchBasic.Trailer : null; }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.Trailer = value;
                    RaisePropertyChanged("Trailer");
                    RaisePropertyChanged("IsTrailer");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.Trailer.set: m_matchBasic==null");
                }
            }
        }

        public override long OverallVideoDuration
        {
            get { return GetMatchBasic() ? m_matchBasic.OverallVideoDuration : 0; }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.OverallVideoDuration = value;
                    RaisePropertyChanged("OverallVideoDuration");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.OverallVideoDuration.set: m_matchBasic==null");
                }
            }
        }
        
        public override int TotalViewCount
        {
            // The setter is protected. Reads and increments go through the server by way of
            // UpdateDB, not through this property.
            get { return GetMatchBasic() ? m_matchBasic.TotalViewCount : 0; }
            protected set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.TotalViewCount = value;
                    RaisePropertyChanged("TotalViewCount");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.TotalViewCount.set: m_matchBasic==null");
                }
            }
        }


        public override bool AreAllSegmentKeywordsRetrieved
        {
            get
            {
                // Returns true once the keyword lists have been pushed into the segments.
                // Otherwise it starts that fetch, unless one is pending, and reports false.
                if (GetSegmentKeywordListWithIdList())
                {
                    return true;
                }
                return false;
            }
            protected set
            {
                m_areAllSegmentKeywordsRetrieved = value;
                RaisePropertyChanged("AreAllSegmentKeywordsRetrieved");
            }
        }

        public override bool IsFavorite
        {
            get
            {
                // A logged-out user gets false without any request. Otherwise the value is fetched
                // once and cached until InvalidateData clears it. The setter changes only the
                // local value; UpdateDB with MatchIsFavorite sends it.
                if (!PresenterContext.SessionManager.IsUserLoggedIn)
                {
                    return false;
                }
                return GetIsFavorite() && m_isFavorite.Value;
            }
            set
            {
                m_isFavorite = value;
                RaisePropertyChanged("IsFavorite");
            }
        }

        public override bool HasPublicReadAccess
        {
            get
            {
                // False while the check is pending. Once known, the value is cached and never
                // fetched again by this class.
                return GetHasPublicReadAccess() && m_hasPublicReadAccess.Value;
            }
            set
            {
                m_hasPublicReadAccess = value;
                RaisePropertyChanged("HasPublicReadAccess");
                RaisePropertyChanged("PrintUrl");
            }
        }

        public override int DownloadFileCount
        {
            get
            {
                // Disabled downloads report 0 without any request. Otherwise the count is fetched
                // separately from the list and does not wait for it.
                if (!IsFeatureEnabled(Configuration.Downloads))
                {
                    return 0;
                }
                return GetDownloadFileCount() ?  m_downloadFileCount : 0;
            }
            set
            {
                m_downloadFileCount = value;
                RaisePropertyChanged("DownloadFileCount");
            }
        }

        public override ObservableCollection<DownloadFileInfo> DownloadFileList
        {
            get
            {
                // With downloads disabled, this returns null without a request. Otherwise it
                // returns null until the list has been fetched.
                if (!IsFeatureEnabled(Configuration.Downloads))
                {
                    return null;
                }
                return GetDownloadFiles() ? m_downloadFiles : null;
            }
            set
            {
                m_downloadFiles = value;
                RaisePropertyChanged("DownloadFileList");
            }
        }

        public override int AttachedFileCount
        {
            get
            {
                if (!IsFeatureEnabled(Configuration.Attachments))
                {
                    return 0;
                }
                // The count comes from the basic record, not from the attachment list, so it is
                // available before the list is loaded.
                return GetMatchBasic() ? m_matchBasic.AttachmentCount : 0;
            }
            set
            {
                if (m_matchBasic != null)
                {
                    m_matchBasic.AttachmentCount = value;
                    RaisePropertyChanged("AttachedFileCount");
                }
                else
                {
                    throw new PresenterModelException("PIMatch.AttachedFileCount.set: m_matchBasic==null");
                }
            }
        }

        public override ObservableCollection<DownloadFileInfo> AttachedFileList
        {
            get
            {
                if (!IsFeatureEnabled(Configuration.Attachments))
                {
                    return null;
                }
                // With attachments disabled, this returns null without a request. Otherwise it
                // returns null until the list has been fetched.
                return GetAttachedFiles() ? m_attachedFiles : null;
            }
            set
            {
                m_attachedFiles = value;
                RaisePropertyChanged("AttachedFileList");
            }
        }

        public override bool IsRetrievingOwnerCollectionList
        {
            get
            {
                return m_isRetrievingOwnerCollectionList;
            }

            // Raises its own change event so that views can show that the owner collections are
            // being loaded.
            protected set
            {
                m_isRetrievingOwnerCollectionList = value;
                RaisePropertyChanged("IsRetrievingOwnerCollectionList");
            }
        }

        /// <summary>
        /// Uploads right away when the upload parameters are cached. Otherwise the file is queued,
        /// and the first call also starts the parameter fetch whose handler uploads the queue. If
        /// that fetch fails, the files stay queued until a later call starts a fetch that succeeds.
        /// </summary>
        public override void AddAttachedFile(FileInfo localFile)
        {
            if (GetUploadParams())
            {
                UploadFile(localFile);
            }
            else
            {
                m_pendingUploadFiles.Add(localFile);
            }
        }

        /// <summary>
        /// Adds a server-confirmed attachment to the local list, creating the list if it was never
        /// fetched, and raises the count on the basic record. That count setter throws while the
        /// record is null.
        /// </summary>
        protected void AddAttachedFile(DownloadFileInfo fileInfo)
        {
            if (m_attachedFiles == null)
            {
                m_attachedFiles = new ObservableCollection<DownloadFileInfo>();
            }
            m_attachedFiles.Add(fileInfo);
            AttachedFileCount++;
            RaisePropertyChanged("AttachedFileList");
        }

        public override void RemoveAttachedFile(DownloadFileInfo fileInfo, bool updateDB)
        {
            if (updateDB)
            {
                RemoveAttachedFileFromDB(fileInfo);
            }
            else
            {
                // The local branch expects m_attachedFiles to be loaded already and lowers the
                // count on the basic record.
                m_attachedFiles.Remove(fileInfo);
                AttachedFileCount--;
                RaisePropertyChanged("AttachedFileList");
            }
        }

        public override void SetThumbnailPosition(IPresenterItemSection section, long videoPosition)
		{
            // Forwards directly to the server request; the thumbnail changes only after the reply
            // arrives.
            UpdateThumbnailPosition(section, videoPosition);
		}


        public override ObservableCollection<IPresenterItemStatusInfo> StatusInfoList
        {
            get { return null; }
        }

        public override IPresenterItemJobStatus JobStatus
        {
            get { return null; }
        }

        public override void AddScene(IPresenterItemScene piScene)
        {
            throw new NotImplementedException();
        }

        public override void AddScene(IPresenterItemScene piScene, Uri videoMedia, MediaProperties videoMediaProperties)
        {
            throw new NotImplementedException();
        }

        public override void RemoveScene(IPresenterItemScene piScene)
        {
            throw new NotImplementedException();
        }

        public override long OverallMediaSizeInBytes
        {
            // Comes from the basic record; 0L until that record is loaded.
            get { return GetMatchBasic() ? m_matchBasic.OverallMediaSizeInBytes : 0L; }
        }

        #endregion

        public override bool HasDefaultName
        {
            get
            {
                return false;
            }

        }

        public override DCPReference TaggingTemplateReference
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Indicates whether all presenter item data has been retrieved or not.
        /// </summary>
        public override bool IsRetrieved
        {
            // Plain flag with no fetch behind it; reading it never starts a request.
            get { return m_isRetrieved; }

            set { m_isRetrieved = value; }
        }

        #region Helper Methods - Drill-down of Retrieving

        /// <summary>
        /// Returns true only when the record is held. Otherwise, unless a request is already
        /// pending, it creates a service client, hooks the completion handler, starts the
        /// asynchronous call and returns false. Callers fall back to a default and rely on the
        /// change events raised by the handler to read again.
        /// </summary>
        protected bool GetMatchBasic()
		{
            if (m_matchBasic != null)
            {
                return true;
            }
            if (m_isRetrievingMatchBasic)
            {
                return false;
            }

            m_isRetrievingMatchBasic = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetMatchInfoCompleted += new EventHandler<AsyncCompletedEventArgs<MatchBasic>>(service_GetMatchInfoCompleted);
            service.GetMatchInfoAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            return false;
		}

        /// <summary>
        /// On failure the record stays null, so the next read of a basic property starts a new
        /// request. The flag is cleared either way, and the listed names tell listeners which
        /// properties to read again.
        /// </summary>
        void service_GetMatchInfoCompleted(object sender, AsyncCompletedEventArgs<MatchBasic> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                this.MatchBasic = e.Result;
            }
            m_isRetrievingMatchBasic = false;

            NotifyPresenterItemRetrieveCompleted(
                this,
                exception,
                "Id",
                "Name",
                "Description",
                "Thumbnail",
                "AnnotationCount",
                "CreatedDate",
                "ModifiedDate",
                "IsTrailer",
                "Trailer",
                "OverallVideoDuration",
                "TotalViewCount");
        }


        protected bool GetMatchExtended()
        {
            if (m_matchExtended != null)
            {
                return true;
            }
            if (m_isRetrievingMatchExtended)
            {
                return false;
            }

            m_isRetrievingMatchExtended = true;
            // Also raises IsRetrievingKeywordList, so keyword views can show that the list is
            // loading.
            IsRetrievingKeywordList = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetMatchExtendedInfoCompleted += new EventHandler<AsyncCompletedEventArgs<MatchExtended>>(service_GetMatchExtendedInfoCompleted);
            service.GetMatchExtendedInfoAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            return false;
        }

        /// <summary>
        /// State is raised explicitly because it depends both on m_matchExtended and on the
        /// retrieving flag cleared here.
        /// </summary>
        void service_GetMatchExtendedInfoCompleted(object sender, AsyncCompletedEventArgs<MatchExtended> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                this.MatchExtended = e.Result;
            }
            m_isRetrievingMatchExtended = false;
            IsRetrievingKeywordList = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemRetrieveCompleted(
                this,
                exception,
                "KeywordList",
                "IsKeywordListNull",
                "Signature",
                "State");
        }

        protected bool GetDownloadFileCount()
        {
            // A value of 0 or more is a cached answer; only the initial -1 means unknown. The
            // request carries only the collection and match ids.
            if (m_downloadFileCount >= 0)
            {
                return true;
            }
            if (m_isRetrievingDownloadFileCount)
            {
                return false;
            }

            m_isRetrievingDownloadFileCount = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetHighQualityVideoFileCountCompleted += new EventHandler<AsyncCompletedEventArgs<int>>(service_GetHighQualityVideoFileCountCompleted);
            service.GetHighQualityVideoFileCountAsync(ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            return false;
        }

        void service_GetHighQualityVideoFileCountCompleted(object sender, AsyncCompletedEventArgs<int> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // Assigned through the property, so the DownloadFileCount change event fires. On
                // failure the value stays -1.
                this.DownloadFileCount = e.Result;
            }

            m_isRetrievingDownloadFileCount = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "DownloadFileCount");
        }

        protected bool GetDownloadFiles()
        {
            if (m_downloadFiles != null)
            {
                return true;
            }
            if (m_isRetrievingDownloadFiles)
            {
                return false;
            }

            m_isRetrievingDownloadFiles = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetHighQualityVideoFileListCompleted += new EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>>(service_GetHighQualityVideoFileListCompleted);
            service.GetHighQualityVideoFileListAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);

            return false;
        }

        void service_GetHighQualityVideoFileListCompleted(object sender, AsyncCompletedEventArgs<DownloadFileInfo[]> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // Fills a new collection before anyone can see it, then assigns it through the
                // property, so bindings get one replacement rather than an event for each item.
                ObservableCollection<DownloadFileInfo> downloadFileInfoList = new ObservableCollection<DownloadFileInfo>();
                foreach (DownloadFileInfo downloadFileInfo in e.Result)
                {
                    downloadFileInfoList.Add(downloadFileInfo);
                }
                this.DownloadFileList = downloadFileInfoList;
            }

            m_isRetrievingDownloadFiles = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "DownloadFileList");
        }

        protected bool GetAttachedFiles()
        {
            if (m_attachedFiles != null)
            {
                return true;
            }
            if (m_isRetrievingAttachedFiles)
            {
                return false;
            }

            m_isRetrievingAttachedFiles = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetAttachedFileListCompleted += new EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>>(service_GetAttachedFileListCompleted);
            service.GetAttachedFileListAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken, false);

            return false;
        }

        void service_GetAttachedFileListCompleted(object sender, AsyncCompletedEventArgs<DownloadFileInfo[]> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // Same copy-then-assign pattern as the download list. On failure the list stays
                // null, and the next read asks again.
                ObservableCollection<DownloadFileInfo> downloadFileInfoList = new ObservableCollection<DownloadFileInfo>();
                foreach (DownloadFileInfo downloadFileInfo in e.Result)
                {
                    downloadFileInfoList.Add(downloadFileInfo);
                }
                this.AttachedFileList = downloadFileInfoList;
            }

            m_isRetrievingAttachedFiles = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "AttachedFileList");
        }

        protected bool GetHasPublicReadAccess()
        {
            if (m_hasPublicReadAccess.HasValue)
            {
                return true;
            }
            if (m_isRetrievingHasPublicReadAccess)
            {
                return false;
            }

            m_isRetrievingHasPublicReadAccess = true;

            WebServiceClient service = WebServiceClient.Create();
            service.HasPublicReadAccessRightsCompleted += new EventHandler<AsyncCompletedEventArgs<bool>>(service_HasPublicReadAccessRightsCompleted);
            // This request passes the whole content reference rather than separate ids.
            service.HasPublicReadAccessRightsAsync(ContentReference, PresenterContext.SessionManager.SecurityToken);

            return false;
        }

        void service_HasPublicReadAccessRightsCompleted(object sender, AsyncCompletedEventArgs<bool> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // Assigned through the property, so PrintUrl is raised too. In embedded mode,
                // PrintUrl returned null while this check was pending.
                HasPublicReadAccess = e.Result;
            }

            m_isRetrievingHasPublicReadAccess = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "HasPublicReadAccess");
        }

        protected bool GetIsFavorite()
        {
            if (m_isFavorite.HasValue)
            {
                return true;
            }
            if (m_isRetrievingIsFavorite)
            {
                return false;
            }

            m_isRetrievingIsFavorite = true;

            WebServiceClient service = WebServiceClient.Create();
            service.IsMatchFavoriteCompleted += new EventHandler<AsyncCompletedEventArgs<bool>>(service_IsMatchFavoriteCompleted);
            service.IsMatchFavoriteAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);

            return false;
        }

        void service_IsMatchFavoriteCompleted(object sender, AsyncCompletedEventArgs<bool> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // Assigned through the property so that IsFavorite is raised. On failure the flag
                // stays null, and the next logged-in read asks again.
                IsFavorite = e.Result;
            }

            m_isRetrievingIsFavorite = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "IsFavorite");
        }

        protected bool GetAnnotations()
        {
            if (m_annotations != null)
            {
                return true;
            }
            if (m_isRetrievingAnnotations)
            {
                return false;
            }

            m_isRetrievingAnnotations = true;

			WebServiceClient service = WebServiceClient.Create();
			service.GetAnnotationListCompleted += new EventHandler<AsyncCompletedEventArgs<TextualAnnotation[]>>(service_GetAnnotationListCompleted);
			service.GetAnnotationListAsync(ContentReference.MatchId, 0, PresenterContext.SessionManager.SecurityToken);

			return false;
        }

        void service_GetAnnotationListCompleted(object sender, AsyncCompletedEventArgs<TextualAnnotation[]> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // Builds the list before assigning it, so views never see a partly filled list.
                // AnnotationCount still comes from the basic record.
                TextualAnnotationList annotationList = new TextualAnnotationList();
                foreach (TextualAnnotation annotation in e.Result)
                {
                    annotationList.Add(annotation);
                }
                this.AnnotationList = annotationList;
            }

            m_isRetrievingAnnotations = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "AnnotationList");
        }


        protected bool GetUploadParams()
        {
            if (m_uploadParams != null)
            {
                return true;
            }
            if (m_isRetrievingUploadParams)
            {
                return false;
            }

            m_isRetrievingUploadParams = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetUploadParamsCompleted += new EventHandler<AsyncCompletedEventArgs<UploadParams>>(service_GetUploadParamsCompleted);
            service.GetUploadParamsAsync(ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            return false;
        }

        void service_GetUploadParamsCompleted(object sender, AsyncCompletedEventArgs<UploadParams> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // The parameters are stored before the queue is drained, so files added from now
                // on are uploaded directly by AddAttachedFile.
                m_uploadParams = e.Result;

                // Handle all pending uploads
                List<FileInfo> tempList = new List<FileInfo>(m_pendingUploadFiles);
                m_pendingUploadFiles.Clear();
                foreach (FileInfo uploadFile in tempList)
                {
                    UploadFile(uploadFile);
                }
            }

            m_isRetrievingUploadParams = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "UploadParams");
        }

        protected bool GetOwnerCollectionList()
        {
            if (m_ownerCollectionList != null)
            {
                return true;
            }
            if (m_isRetrievingOwnerCollectionList)
            {
                return false;
            }

            // Uses the property instead of the field, so the retrieving state raises its own
            // change event.
            IsRetrievingOwnerCollectionList = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetSourceCollectionListCompleted += new EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>>(service_GetSourceCollectionListCompleted);
            service.GetSourceCollectionListAsync(ContentReference.PoolId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            return false;
        }

        void service_GetSourceCollectionListCompleted(object sender, AsyncCompletedEventArgs<CollectionBasic[]> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // UpdateOrCreatePresenterItemCollectionList turns the returned records into
                // presenter items. When no global cache is set, the list stays null, so a later
                // read requests it again.
                if (this.CommonPresenterDataGlobalCache != null)
                {
                    IEnumerable<IPresenterItemCollection> itemCollectionList =
                        this.CommonPresenterDataGlobalCache.UpdateOrCreatePresenterItemCollectionList(e.Result);

                    ObservableCollection<IPresenterItemCollection> presenterItemCollectionList = new ObservableCollection<IPresenterItemCollection>();
                    foreach (IPresenterItemCollection presenterItemCollection in itemCollectionList)
                    {
                        presenterItemCollectionList.Add(presenterItemCollection);
                    }
                    OwnerCollectionList = presenterItemCollectionList;
                }
            }

            IsRetrievingOwnerCollectionList = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "OwnerCollectionList");
        }

        protected bool GetSegmentKeywordListWithIdList()
        {
            if (m_areAllSegmentKeywordsRetrieved)
            {
                return true;
            }
            if (m_isRetrievingSegmentKeywordListWithIdList)
            {
                return false;
            }

            m_isRetrievingSegmentKeywordListWithIdList = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetSegmentKeywordListWithIdListCompleted += new EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>>(service_GetSegmentKeywordListWithIdListCompleted);
            service.GetSegmentKeywordListWithIdListAsync(ContentReference.MatchId, true, PresenterContext.SessionManager.SecurityToken);
            return false;
        }

        void service_GetSegmentKeywordListWithIdListCompleted(object sender, AsyncCompletedEventArgs<KeywordListWithId[]> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                foreach (KeywordListWithId segmentKeywordListWithId in e.Result)
                {
                    // Each returned keyword list is matched to a segment of this match by id. Only
                    // PISegment instances receive it; other segment types and unknown ids are
                    // skipped.
                    IPresenterItemSegment segment = PIHelper.FindSegment(segmentKeywordListWithId.Id, this);
                    if (segment != null && segment is PISegment)
                    {
                        ((PISegment)segment).InternalKeywordList = segmentKeywordListWithId.KeywordList;
                    }
                }
                // Set after the loop even when some ids matched no segment, so a partial match
                // does not lead to another request.
                AreAllSegmentKeywordsRetrieved = true;
            }

            m_isRetrievingSegmentKeywordListWithIdList = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "AreAllSegmentKeywordsRetrieved");
        }


        /// <summary>
        /// Fetches extended data for each segment. Its handler also marks keywords as retrieved, so
        /// a later AreAllSegmentKeywordsRetrieved read does not request keywords separately.
        /// </summary>
        protected bool GetSegmentExtendedList()
        {
            if (m_areAllSegmentExtendedRetrieved)
            {
                return true;
            }
            if (m_isRetrievingSegmentExtendedList)
            {
                return false;
            }

            m_isRetrievingSegmentExtendedList = true;

            WebServiceClient service = WebServiceClient.Create();
            service.GetSegmentExtendedInfoListCompleted += new EventHandler<AsyncCompletedEventArgs<SegmentExtended[]>>(service_GetSegmentExtendedInfoListCompleted);
            service.GetSegmentExtendedInfoListAsync(ContentReference.MatchId, true, PresenterContext.SessionManager.SecurityToken);
            return false;
        }

        void service_GetSegmentExtendedInfoListCompleted(object sender, AsyncCompletedEventArgs<SegmentExtended[]> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                foreach (SegmentExtended segmentExtended in e.Result)
                {
                    IPresenterItemSegment segment = PIHelper.FindSegment(segmentExtended.Id, this);
                    if (segment != null && segment is PISegment)
                    {
                        ((PISegment)segment).SegmentExtended = segmentExtended;
                    }
                }

                // Make the properties retrieved (avoid future drilldowns)
                m_areAllSegmentExtendedRetrieved = true;
                // The keyword flag is set through the property so that its change event fires, and
                // the notification below names that flag as well.
                AreAllSegmentKeywordsRetrieved = true;
            }

            m_isRetrievingSegmentExtendedList = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, "AreAllSegmentKeywordsRetrieved");
        }

        #endregion

        #region Update DB Methods

        protected void UpdateBaseInfo()
        {
            // The name and description to send come from the basic record, so it must be loaded.
            if (m_matchBasic == null)
            {
                throw new PresenterModelException("PIMatch.UpdateBaseInfo: m_matchBasic == null");
            }

            WebServiceClient service = WebServiceClient.Create();
            service.ModifyMatchInfoCompleted += new EventHandler<AsyncCompletedEventArgs>(service_ModifyMatchInfoCompleted);
            // The request is sent first, and then the updating flag and the freeze are set. The
            // handler unfreezes the same context before checking the result, so the freeze is
            // released on errors too.
            service.ModifyMatchInfoAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), Name, Description);
            m_isUpdatingBaseInfo = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchBaseInfo);
        }

        void service_ModifyMatchInfoCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchBaseInfo);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // Nothing local changes here, because the new values were already set on the record
            // before the save.
            m_isUpdatingBaseInfo = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, exception, new string[] { "Name", "Description" }); 
        }

        protected void UpdateKeywordList()
        {
            WebServiceClient service = WebServiceClient.Create();
            service.ModifyMatchKeywordsCompleted += new EventHandler<AsyncCompletedEventArgs>(service_ModifyMatchKeywordsCompleted);
            // Sends the sorted keyword list held by the extended record, with an edition context
            // built for this match.
            service.ModifyMatchKeywordsAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), KeywordList);
            m_isUpdatingKeywordList = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchKeywordList);
        }

        void service_ModifyMatchKeywordsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchKeywordList);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            m_isUpdatingKeywordList = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, exception, "KeywordList");
        }


        protected void AddToFavorites()
        {
            WebServiceClient service = WebServiceClient.Create();
            service.AddMatchToFavoriteCompleted += new EventHandler<AsyncCompletedEventArgs>(service_AddMatchToFavoriteCompleted);
            service.AddMatchToFavoriteAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            m_isUpdatingIsFavorite = true;
            RaisePropertyChanged("State");
            // Favorite changes reuse the base-info freeze context, and the handler releases that
            // same context.
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchBaseInfo);
        }

        void service_AddMatchToFavoriteCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchBaseInfo);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                // The local flag becomes true only after the server confirms. Its setter raises
                // IsFavorite for bindings.
                IsFavorite = true;
            }

            m_isUpdatingIsFavorite = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, exception, "IsFavorite");
        }

        protected void RemoveFromFavorites()
        {
            WebServiceClient service = WebServiceClient.Create();
            service.RemoveMatchFromFavoriteCompleted += new EventHandler<AsyncCompletedEventArgs>(service_RemoveMatchFromFavoriteCompleted);
            service.RemoveMatchFromFavoriteAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            m_isUpdatingIsFavorite = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchBaseInfo);
        }

        void service_RemoveMatchFromFavoriteCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchBaseInfo);
            
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            m_isUpdatingIsFavorite = false;
            if (exception == null)
            {
                // On success the local flag becomes false. On failure it keeps the value the
                // caller had set before the save.
                IsFavorite = false;
            }
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, exception, "IsFavorite");
        }


        protected void UpdateIsPromoted()
        {
            WebServiceClient service = WebServiceClient.Create();
            service.PromoteMatchCompleted += new EventHandler<AsyncCompletedEventArgs>(service_PromoteMatchCompleted);
            // Sends the current IsPromoted value together with the match id and an edition
            // context.
            service.PromoteMatchAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), ContentReference.MatchId, IsPromoted);
            m_isUpdatingIsPromoted = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchBaseInfo);
        }

        void service_PromoteMatchCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchBaseInfo);
            
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            
            m_isUpdatingIsPromoted = false;

            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "IsPromoted");
        }

        protected void UpdateTotalViewCount()
        {
            WebServiceClient service = WebServiceClient.Create();
            service.IncrementMatchViewCountCompleted += new EventHandler<AsyncCompletedEventArgs>(service_IncrementMatchViewCountCompleted);
            service.IncrementMatchViewCountAsync(ContentReference.PoolId, ContentReference.CollectionId, ContentReference.MatchId, PresenterContext.SessionManager.SecurityToken);
            // Unlike most writes, neither this request nor the thumbnail update freezes the
            // presenter context.
            m_isUpdatingTotalViewCount = true;
            RaisePropertyChanged("State");
        }

        void service_IncrementMatchViewCountCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // The local TotalViewCount is not changed here; it is updated only when a newer basic
            // record is loaded.
            m_isUpdatingTotalViewCount = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "TotalViewCount");
        }

        protected void UpdateThumbnailPosition(IPresenterItemSection section, long videoPosition)
        {
            WebServiceClient service = WebServiceClient.Create();
            service.ModifyMatchThumbnailCompleted += new EventHandler<AsyncCompletedEventArgs<string>>(service_ModifyMatchThumbnailCompleted);
            // Sends the scene id of the given section and the video position. The reply is the new
            // thumbnail value.
            service.ModifyMatchThumbnailAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(this),
                section.ContentReference.SceneId,
                videoPosition);
            m_isUpdatingThumbnailPosition = true;
            RaisePropertyChanged("State");
        }

        void service_ModifyMatchThumbnailCompleted(object sender, AsyncCompletedEventArgs<string> e)
        {
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            if (exception == null)
            {
                string newThumbnail = e.Result;
                // Set through the property so that Thumbnail is raised. On failure the old
                // thumbnail is kept.
                Thumbnail = newThumbnail;
            }

            m_isUpdatingThumbnailPosition = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "Thumbnail");
        }

        protected void AddAnnotationToDB(TextualAnnotation annotation)
        {
            WebServiceClient service = WebServiceClient.Create();
            service.AddDocumentAnnotationCompleted += new EventHandler<AsyncCompletedEventArgs<long>>(service_AddDocumentAnnotationCompleted);
            // The annotation is passed again as the user state, so the handler gets back the same
            // object to stamp with its new id.
            service.AddDocumentAnnotationAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), annotation, annotation);
            m_isAddingAnnotation = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchAddAnnotation);
        }

        void service_AddDocumentAnnotationCompleted(object sender, AsyncCompletedEventArgs<long> e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchAddAnnotation);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            if (exception == null)
            {
                // The server returns the new id. The annotation then goes through AddAnnotation
                // with updateDB false, which adds it to the loaded list and raises
                // AnnotationCount.
                long newAnnotationId = e.Result;
                TextualAnnotation annotation = e.UserState as TextualAnnotation;
                annotation.Id = newAnnotationId;
                
                // The creation script might not have been executed on the server in earlier products,
                // which leaves the author signature of the newly created annotation empty
                annotation.Signature.ModifiedDate = DateTime.UtcNow;

                AddAnnotation(annotation, false);
            }

            m_isAddingAnnotation = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "AnnotationList", "AnnotationCount"); 
        }

        protected void RemoveAnnotationFromDB(TextualAnnotation annotation)
        {
            WebServiceClient service = WebServiceClient.Create();
            service.DeleteDocumentAnnotationCompleted += new EventHandler<AsyncCompletedEventArgs>(service_DeleteDocumentAnnotationCompleted);
            // Deletes by annotation id and carries the annotation object back as user state for
            // the local removal.
            service.DeleteDocumentAnnotationAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), annotation.Id, annotation);
            m_isRemovingAnnotation = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchRemoveAnnotation);
        }

        void service_DeleteDocumentAnnotationCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchRemoveAnnotation);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            if (exception == null)
            {
                TextualAnnotation annotation = e.UserState as TextualAnnotation;

                // On success, the same object is removed from the loaded list and AnnotationCount
                // is lowered.
                RemoveAnnotation(annotation, false);
            }

            m_isRemovingAnnotation = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "AnnotationList", "AnnotationCount"); 
        }

        protected void UpdateAnnotationOnDB(TextualAnnotation annotation)
        {
            WebServiceClient service = WebServiceClient.Create();
            service.EditDocumentAnnotationCompleted += new EventHandler<AsyncCompletedEventArgs>(service_EditDocumentAnnotationCompleted);
            // Sends the edited annotation and carries it back as user state. The handler only
            // refreshes bindings, since the object was already changed.
            service.EditDocumentAnnotationAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), annotation, annotation);
            m_isUpdatingAnnotation = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchUpdateAnnotation);

        }

        void service_EditDocumentAnnotationCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchUpdateAnnotation);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            if (exception == null)
            {
                TextualAnnotation annotation = e.UserState as TextualAnnotation;
                this.UpdateAnnotation(annotation, false);
            }

            m_isUpdatingAnnotation = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "AnnotationList");
        }

        /// <summary>
        /// Second step of adding an attachment: it registers a file already uploaded to the media
        /// server under its original file name.
        /// </summary>
        protected void AddAttachedFileToDB(string filenameOnMediaServer, string originalFilename)
        {
            WebServiceClient service = WebServiceClient.Create();
            service.AddAttachmentCompleted += new EventHandler<AsyncCompletedEventArgs<DownloadFileInfo>>(service_AddAttachmentCompleted);
            service.AddAttachmentAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), filenameOnMediaServer, originalFilename);
            m_isAddingAttachment = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchAddAttachment);
        }

        void service_AddAttachmentCompleted(object sender, AsyncCompletedEventArgs<DownloadFileInfo> e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchAddAttachment);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (exception == null)
            {
                DownloadFileInfo fileInfo = e.Result;
                // The reply describes the new attachment and is added locally through the
                // protected AddAttachedFile, which also raises the count.
                AddAttachedFile(fileInfo);
            }

            m_isAddingAttachment = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "AttachedFileList", "AttachedFileCount");
        }

        protected void RemoveAttachedFileFromDB(DownloadFileInfo fileInfo)
        {
            WebServiceClient service = WebServiceClient.Create();
            service.DeleteAttachmentCompleted += new EventHandler<AsyncCompletedEventArgs>(service_DeleteAttachmentCompleted);
            // Identifies the file by its direct URL and original name, and returns the same
            // DownloadFileInfo as user state so the handler can remove it locally.
            service.DeleteAttachmentAsync(PresenterContext.EditionContextFactory.CreateMatchEditionContext(this), fileInfo.DirectUrl, fileInfo.OriginalFilename, fileInfo);
            m_isRemovingAttachment = true;
            RaisePropertyChanged("State");
            PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchRemoveAttachment);
        }

        void service_DeleteAttachmentCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchRemoveAttachment);

            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            
            if (exception == null)
            {
                DownloadFileInfo fileInfo = e.UserState as DownloadFileInfo;
                RemoveAttachedFile(fileInfo, false);
            }

            m_isRemovingAttachment = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "AttachedFileList", "AttachedFileCount");
        }


        protected void UploadFile(FileInfo localFile)
        {
            // Does nothing without a file or upload parameters. When the host does not start the
            // upload, it returns before freezing, so the freeze is taken only for uploads that
            // have started.
            if (localFile != null && m_uploadParams != null)
            {
                IServiceHost service = new ServiceHost(PresenterContext.ErrorManager);
                service.UploadFileCompleted += serviceHost_UploadFileCompleted;
                if (!service.UploadFile(localFile, m_uploadParams))
                {
                    return;
                }
                PresenterContext.FreezeManager.Freeze(FreezeContext.UpdateMatchAddAttachment);
            }
        }

        void serviceHost_UploadFileCompleted(object sender, AsyncCompletedEventArgs e, string filenameOnMediaServer)
        {
            // Unfreezes before looking at the result. On error it reports the exception and stops.
            // On success, the original file name comes back as user state, and both names are
            // needed to register the attachment.
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.UpdateMatchAddAttachment);

            Exception exception = ErrorHelper.GetWCFClientResultException(e);

            if (exception != null)
            {
                // Display an error, do nothing more
                ErrorHelper.ReportException(exception);
                return;
            }

            string originalFilename = e.UserState as string;

            if (filenameOnMediaServer != null && originalFilename != null)
            {
                AddAttachedFileToDB(filenameOnMediaServer, originalFilename);
            }
        }

        /// <summary>
        /// True when any bit of feature is set in the mask. Example: a mask of Annotations |
        /// Downloads (0x0003) gives true for Downloads (0x0002) and false for Attachments (0x0004).
        /// </summary>
        private bool IsFeatureEnabled(Configuration feature)
        {
            return (m_configuration & feature) != 0;
        }
        #endregion

    }
}
