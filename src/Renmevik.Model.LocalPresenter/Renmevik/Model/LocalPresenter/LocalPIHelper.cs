/*
 * Locates presenter items and loads match data for the local presenter. LocalPIHelper walks a
 * presenter item tree downward by content reference, swapping in a synchronized match's own
 * reference at match nodes. MatchDataRetriever answers from the global presenter cache when a
 * complete match is already there. Otherwise it loads the library match on a BackgroundWorker and
 * fills a cached PIMatch before raising Finished. PIMatchSerializationFileVisitor, passed over a
 * tree, remembers the first loaded match tied to a given serialization file.
 */
using System;
using System.Collections.Generic;
using Renmevik.Library;
using Renmevik.Model.Presenter;
using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Tagging;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Data;
using Renmevik.Common;

namespace Renmevik.Model.LocalPresenter
{
    public class LocalPIHelper : IPIHelperInternal
    {
        /// <summary>
        /// Depth-first search: the reference is normalized again at every level, so the same target
        /// is compared against each node on the way down; null comes back when no branch holds it.
        /// </summary>
        public IPresenterItem FindPresenterItem(DCPReference contentReference, IPresenterItem item)
        {
            // Find & replace synchronized match pool
            contentReference = PIHelper.GetTreeItemContentReference(contentReference);
            contentReference = UpdateContentReferenceForSynchronizedMatch(contentReference, item);

            if (item.ContentReference == contentReference)
            {
                // A pair of pool references, the item with collection 0 and the requested one
                // with -1, counts as an unset tagging template pool and is not returned as a hit.
                if( // treat unset tagging template pool as invalid
                    item.ContentReference.Kind != DCPReference.KindEnum.ContentPool ||
                    item.ContentReference.CollectionId != 0 ||
                    contentReference.Kind != DCPReference.KindEnum.ContentPool ||
                    contentReference.CollectionId != -1)
                    return item;
            }

            // The tagging template branch sits inside this loop, so a pool item's template list is
            // searched only when the pool has at least one child.
            int cnt = item.GetChildCount();
            for (int i = 0; i < cnt; ++i)
            {
                IPresenterItem child = item.GetChild(i);

                // For a tagging template target under a pool, the item itself must be a channel,
                // and templates are matched by id rather than by content reference.
                if (contentReference.IsTaggingTemplate && item.ContentReference.IsPool) // look inside the tagging template list
                {
                    IPresenterItemChannel channel = (IPresenterItemChannel)item;
                    List<IPresenterItemTaggingTemplate> ttl = channel.TaggingTemplateList;
                    if (ttl != null && ttl.Count != 0)
                    {
                        foreach (var tt in ttl)
                        {
                            if (tt.Id == contentReference.TaggingTemplateId)
                                return tt;
                        }
                    }
                }
                else if (child != null &&
                    child.ContentReference != null &&
                    child.ContentReference.IsEqualOrParentOf(contentReference))
                {
                    // Only the first child whose reference equals or contains the target is
                    // followed; later siblings are not tried even if this branch returns null.
                    return FindPresenterItem(contentReference, child);
                }
            }

            return null;
        }

        /// <summary>
        /// A PIMatch with no parent collection counts as synchronized; if its match loads, the
        /// target becomes that match's reference, otherwise the reference passes through unchanged.
        /// </summary>
        private DCPReference UpdateContentReferenceForSynchronizedMatch(DCPReference contentReference, IPresenterItem item)
        {
            DCPReference result = contentReference;

            
            PIMatch m = item as PIMatch;

            // Find & replace synchronized match pool
            // m.ParentCollection == null for synchronized match (case #23015)
                       
            if (m != null && m.ParentCollection == null && m.GetMatch())
                result = m.Match.GetDCPReference();
        
            return result;
        }
    }

    public class MatchDataRetriever : IPresenterItemMatchDataRetriever
    {
        public MatchDataRetriever(IPresenterContext presenterContext, DCPReference contentReference, object userState)
        {
            m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);
            m_contentReference = Guard.ArgumentNull("contentReference", contentReference);
            m_userState = userState;
        }

        public event MatchDataRetrieverFinishedHandler Finished;
        public event MatchDataRetrieverErrorHandler Error;

        #region IPresenterItemMatchRetriever Members

        /// <summary>
        /// Finished may be raised synchronously, before this returns, when the cache holds a
        /// complete match; otherwise the outcome arrives later through the worker's completion
        /// handler.
        /// </summary>
        public void RetrieveData()
        {
            TxManager.Instance.StartSession();
            
            PIMatch piMatch = (PIMatch)m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(m_contentReference);
            if (piMatch != null && piMatch.State == PresenterItemStateEnum.Complete)
            {
                this.Finished(piMatch, m_userState);
            }
            else
            {
                long matchId = -1;
                try
                {
                    matchId = TxManager.Instance.GetMatchId(m_contentReference);
                }
                catch (Exception e)
                {
                    // A failed id lookup raises Error with no item and leaves matchId at -1, so no
                    // load starts; a -1 returned without an exception ends the call with neither
                    // event raised.
                    if (Error != null)
                        Error(null, m_userState, e);
                }

                if (matchId != -1)
                {
                    var bw = new System.ComponentModel.BackgroundWorker();
                    bw.DoWork += (sender, e) =>
                    {
                        // Runs off the calling thread and only fetches the library match; cache
                        // and PIMatch updates are left to the completion handler.
                        e.Result = TxManager.Instance.GetMatch(matchId);
                    };
                    bw.RunWorkerCompleted += (sender, e) =>
                    {
                        if (e.Error == null && e.Result != null)
                        {
                            // This if governs the whole try block, so without a Finished
                            // subscriber the cache is not touched and no Error is raised either.
                            if (Finished != null)

                                try
                                {
                                    // A match found earlier but still incomplete is reused;
                                    // otherwise the cache creates an entry for the reference.
                                    if (piMatch == null)
                                        piMatch = (PIMatch)m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(m_contentReference);

                                    if (piMatch.State != PresenterItemStateEnum.Complete)
                                        piMatch.CreateFromLibraryDocument((Renmevik.Library.IDocument)e.Result);

                                    Finished(piMatch, m_userState);
                                }
                                catch (Exception exc)
                                {
                                    Error(piMatch, m_userState, exc);
                                }
                        }
                        else
                        {
                            Error(piMatch, m_userState, e.Error);
                        }
                    };

                    bw.RunWorkerAsync();
                }
            }
        }

        #endregion

        IPresenterContext m_presenterContext;
        DCPReference m_contentReference;
        object m_userState;
    }

    internal class PIMatchSerializationFileVisitor : IPresenterItemVisitor
    {
        private string m_serializationFile;

        public PIMatchSerializationFileVisitor(string serializationFile)
        {
            m_serializationFile = serializationFile;
        }

        public PIMatch FoundLoadedMatch
        {
            get;
            private set;
        }

        #region IPresenterItemVisitor Members

        /// <summary>
        /// Only the first PIMatch whose ExternalSerialization equals the given file string is kept;
        /// later visits change nothing.
        /// </summary>
        public void Visit(IPresenterItem presenterItem)
        {
            if (FoundLoadedMatch == null) // don't override a match that was found
            {
                PIMatch match = presenterItem as PIMatch;
                if (match != null)
                {
                    if (match.ExternalSerialization == m_serializationFile)
                    {
                        // we found a match for this copy action
                        FoundLoadedMatch = match;
                    }
                }
            }
        }

        #endregion
    }
}
