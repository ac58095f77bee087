/*
 * Holds a presenter's document and segment keyword managers and relays keyword changes as events.
 * Both managers start null. The Set methods build or replace them from raw items, the Reset
 * methods clear them, and the protected Update... methods change them in place; the public
 * operations are abstract. Two processors, one per manager type, have this object as their
 * listener, so each change they report comes back through NotifyKeywordModified as KeywordUpdated.
 * Keyword list updates from the global cache are routed by item type to the document or segment
 * updated and error events.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;
using KeywordManager = Renmevik.Model.Session.KeywordManager;

namespace Renmevik.Model.PresenterCommon
{
    /// <summary>
    /// It implements both the retriever and the updater event interfaces, so one object reports
    /// both loading and changing of keyword managers.
    /// </summary>
    public abstract class KeywordManagerHolder : BindableObject, IKeywordManagerHolder, INotifyPropertyChanged, IKeywordManagerDataRetriever, IKeywordManagerDataUpdater, IKeywordProcessorListener
    {
        public KeywordManagerHolder(IPresenterContext presenterContext)
        {
            // presenterContext goes through Guard.ArgumentNull before anything else uses it.
            m_presenterContext = Guard.ArgumentNull<IPresenterContext>("presenterContext", presenterContext);

            m_documentKeywordManager = null;
            m_segmentKeywordManager = null;

            // Each processor is bound to one manager type and passes it back with every change, so
            // KeywordUpdated handlers can tell document changes from segment changes.
            m_updateDocumentKeywordProcessor = new UpdatePresenterItemKeywordProcessor(this, KeywordManagerType.Document);
            m_updateSegmentKeywordProcessor = new UpdatePresenterItemKeywordProcessor(this, KeywordManagerType.Segment);

            // The cache subscription is made only when both the global cache manager and its data
            // cache exist; without it, cache updates never reach the updated or error events.
            if (m_presenterContext.GlobalCacheManager != null && m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache != null)
                m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemPropertiesUpdated += PresenterDataGlobalCache_PresenterItemPropertiesUpdated;
        }

        #region KeywordManager

        public KeywordManager DocumentKeywordManager
        {
            get
            {
                return m_documentKeywordManager;
            }
        }

        /// <summary>
        /// Replaces any existing document manager with a new one built from the raw items, so
        /// changes made in place to the old object are dropped with it.
        /// </summary>
        protected void SetDocumentKeywordManager(KeywordManagerRawItem[] keywordManagerRawItems)
        {
            m_documentKeywordManager = new KeywordManager(keywordManagerRawItems);
        }

        protected void ResetDocumentKeywordManager()
        {
            m_documentKeywordManager = null;
        }

        /// <summary>
        /// The Update... methods change the current manager in place and require it to exist.
        /// Before SetDocumentKeywordManager, or after ResetDocumentKeywordManager, the field is
        /// null and the call throws NullReferenceException.
        /// </summary>
        protected void UpdateDocumentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            m_documentKeywordManager.SetOptions(keyword, requiredOption);
        }

        protected void UpdateDocumentKeywordManagerAddKeyword(Keyword newKeyword)
        {
            m_documentKeywordManager.AddKeyword(newKeyword);
        }

        protected void UpdateDocumentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete)
        {
            m_documentKeywordManager.DeleteKeywordTree(keywordPrefixToDelete);
        }

        protected void UpdateDocumentKeywordManagerAddOrModifyKeywordList(KeywordManagerRawItem[] keywordManagerRawItems)
        {
            m_documentKeywordManager.AddOrModifyKeywordList(keywordManagerRawItems);
        }

        public KeywordManager SegmentKeywordManager
        {
            get
            {
                return m_segmentKeywordManager;
            }
        }

        /// <summary>
        /// Follows the same rules as SetDocumentKeywordManager, for the segment manager.
        /// </summary>
        protected void SetSegmentKeywordManager(KeywordManagerRawItem[] keywordManagerRawItems)
        {
            m_segmentKeywordManager = new KeywordManager(keywordManagerRawItems);
        }

        protected void ResetSegmentKeywordManager()
        {
            m_segmentKeywordManager = null;
        }

        /// <summary>
        /// Like the document variants, these need SetSegmentKeywordManager to have run first.
        /// </summary>
        protected void UpdateSegmentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            m_segmentKeywordManager.SetOptions(keyword, requiredOption);
        }

        protected void UpdateSegmentKeywordManagerAddKeyword(Keyword newKeyword)
        {
            m_segmentKeywordManager.AddKeyword(newKeyword);
        }

        protected void UpdateSegmentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete)
        {
            m_segmentKeywordManager.DeleteKeywordTree(keywordPrefixToDelete);
        }

        protected void UpdateSegmentKeywordManagerAddOrModifyKeywordList(KeywordManagerRawItem[] keywordManagerRawItems)
        {
            m_segmentKeywordManager.AddOrModifyKeywordList(keywordManagerRawItems);
        }

        #endregion

        #region Asynchronous

        // Document

        public abstract bool GetDocumentKeywordManager();
        /// <summary>
        /// Subclasses implement these operations. The protected Notify methods below are the only
        /// members here that raise the retrieved, updated and error events.
        /// </summary>
        public abstract void RetrieveDocumentKeywordManager();

        public abstract void DocumentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption);
        public abstract void DocumentKeywordManagerAddKeyword(Keyword newKeyword);
        public abstract void DocumentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete);
        public abstract void DocumentKeywordManagerModifyKeywordPrefix(Keyword oldKeywordPrefix, Keyword newKeywordPrefix);
        public abstract void DocumentKeywordManagerDeleteUnassignedKeywords(bool alsoRequired);
        
        // Segment
        
        public abstract bool GetSegmentKeywordManager();
        public abstract void RetrieveSegmentKeywordManager();

        public abstract void SegmentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption);
        public abstract void SegmentKeywordManagerAddKeyword(Keyword newKeyword);
        public abstract void SegmentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete);
        public abstract void SegmentKeywordManagerModifyKeywordPrefix(Keyword oldKeywordPrefix, Keyword newKeywordPrefix);
        public abstract void SegmentKeywordManagerDeleteUnassignedKeywords(bool alsoRequired);

        #endregion

        #region IKeywordManagerHolder

        public event KeywordUpdatedHandler KeywordUpdated;

        #endregion

        #region IKeywordManagerDataRetriever

        public event KeywordManagerRetrievedHandler DocumentKeywordManagerRetrieved;

        public event DataAccessorErrorHandler DocumentKeywordManagerRetrieveError;

        /// <summary>
        /// The event is raised only when a handler is attached, and every Notify method in this
        /// class follows the same rule.
        /// </summary>
        protected void NotifyDocumentKeywordManagerRetrieved()
        {
            if (DocumentKeywordManagerRetrieved != null)
                DocumentKeywordManagerRetrieved();
        }

        protected void NotifyDocumentKeywordManagerRetrieveError(Exception ex)
        {
            if (DocumentKeywordManagerRetrieveError != null)
                DocumentKeywordManagerRetrieveError(ex);
        }

        public event KeywordManagerRetrievedHandler SegmentKeywordManagerRetrieved;

        public event DataAccessorErrorHandler SegmentKeywordManagerRetrieveError;

        protected void NotifySegmentKeywordManagerRetrieved()
        {
            if (SegmentKeywordManagerRetrieved != null)
                SegmentKeywordManagerRetrieved();
        }

        protected void NotifySegmentKeywordManagerRetrieveError(Exception ex)
        {
            if (SegmentKeywordManagerRetrieveError != null)
                SegmentKeywordManagerRetrieveError(ex);
        }

        #endregion

        #region IKeywordManagerDataUpdater

        public event KeywordManagerUpdatedHandler DocumentKeywordManagerUpdated;

        public event DataAccessorErrorHandler DocumentKeywordManagerUpdateError;

        protected void NotifyDocumentKeywordManagerUpdated()
        {
            if (DocumentKeywordManagerUpdated != null)
                DocumentKeywordManagerUpdated();
        }

        protected void NotifyDocumentKeywordManagerUpdateError(Exception ex)
        {
            if (DocumentKeywordManagerUpdateError != null)
                DocumentKeywordManagerUpdateError(ex);
        }

        public event KeywordManagerUpdatedHandler SegmentKeywordManagerUpdated;

        public event DataAccessorErrorHandler SegmentKeywordManagerUpdateError;

        protected void NotifySegmentKeywordManagerUpdated()
        {
            if (SegmentKeywordManagerUpdated != null)
                SegmentKeywordManagerUpdated();
        }

        protected void NotifySegmentKeywordManagerUpdateError(Exception ex)
        {
            if (SegmentKeywordManagerUpdateError != null)
                SegmentKeywordManagerUpdateError(ex);
        }

        #endregion

        #region IKeywordProcessorListener

        /// <summary>
        /// The two processors call this method. oldPrefix is null for an add and newPrefix is null
        /// for a delete, as UpdatePresenterItemKeywordProcessor passes them.
        /// </summary>
        public void NotifyKeywordModified(KeywordManagerType keywordManagerType, Keyword oldPrefix, Keyword newPrefix)
        {
            if (KeywordUpdated != null)
                KeywordUpdated(keywordManagerType, oldPrefix, newPrefix);
        }

        private void PresenterDataGlobalCache_PresenterItemPropertiesUpdated(IPresenterItem presenterItem, Exception exception, string[] updatedProperties)
        {
            // Only updates that include the KeywordList property are handled; any other property
            // change is ignored.
            if (updatedProperties.Contains("KeywordList"))
            {
                // Match and scene updates are reported as document keyword changes and segment
                // updates as segment keyword changes; any other item type is ignored, even when
                // its KeywordList changed.
                if ((presenterItem is PIMatch) || (presenterItem is PIScene))
                {
                    if (exception == null)
                    {
                        NotifyDocumentKeywordManagerUpdated();
                    }
                    else
                    {
                        // The cache's exception becomes the inner exception of a
                        // DataUpdaterException, so handlers get one exception type for either
                        // manager.
                        NotifyDocumentKeywordManagerUpdateError(new DataUpdaterException("Update document keyword manager: cannot modify keyword", exception));
                    }
                }
                else if (presenterItem is PISegment)
                {
                    if (exception == null)
                    {
                        NotifySegmentKeywordManagerUpdated();
                    }
                    else
                    {
                        NotifySegmentKeywordManagerUpdateError(new DataUpdaterException("Update segment keyword manager: cannot modify keyword", exception));
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// These fields are protected, so subclasses can read and replace them directly, without
        /// going through the Set and Reset methods.
        /// </summary>
        protected IPresenterContext m_presenterContext;
        protected KeywordManager m_documentKeywordManager;
		protected KeywordManager m_segmentKeywordManager;
        protected IKeywordProcessor m_updateDocumentKeywordProcessor;
		protected IKeywordProcessor m_updateSegmentKeywordProcessor;
    }
}
