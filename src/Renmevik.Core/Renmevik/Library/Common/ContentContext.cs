using Renmevik.Library.Base;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;

namespace Renmevik.Library.Common
{
    /// <summary>
    /// A content context keeps track of information about the current structured content colleciton and how it should be navigated.
    /// This is different from the actual PDU structure currently being worked on (ie: the PDU Segement, ...) which represents
    /// the actual DocumentDataUnit currently worked on
    /// </summary>
    [DataContract]
    public class ContentContext : IContentContext
    {
        /// <summary>
        /// Hold the search context
        /// </summary>
        SearchContext m_searchContext;

        /// <summary>
        /// Keeps track of which structured content colleciton contains the active node
        /// </summary>
        long? m_contentCollectionId;
        /// <summary>
        /// Keeps track of the last prefered navigation tree that was in use
        /// </summary>
        short? m_preferedNavigationTreeIndex;
        /// <summary>
        /// Keeps track of wether the document should be open as ta arget or as an extra
        /// </summary>
        bool m_documentIsTarget = true;
        /// <summary>
        /// Keeps track of content start index
        /// </summary>
        int m_contentStartIndex;


        #region constructors

        public ContentContext()
        {
            m_contentCollectionId = null;
            m_preferedNavigationTreeIndex = null;
            m_documentIsTarget = true;

            m_searchContext = new SearchContext();
        }


        /// <summary>
        /// Only the collection id is set; the search context stays null, unlike the parameterless
        /// constructor, and DocumentIsTarget keeps its field default of true.
        /// </summary>
        internal ContentContext(long collectionId)
        {
            m_contentCollectionId = collectionId;
        }

        public ContentContext(SearchContext searchContext, bool documentIsTarget, long? contentCollectionId)
        {
            m_contentCollectionId = contentCollectionId;
            m_preferedNavigationTreeIndex = null;
            m_documentIsTarget = documentIsTarget;
            // The search context is cloned so later changes on the caller's instance do not reach
            // this context.
            if (searchContext != null)
                m_searchContext = (SearchContext)searchContext.DeepClone();
        }


        /// <summary>
        /// Copy constructor; with null input every field keeps its default, including
        /// DocumentIsTarget true.
        /// </summary>
        internal ContentContext(IContentContext other)
        {
            if (other != null)
            {
                m_contentCollectionId = other.ContentCollectionId;
                m_preferedNavigationTreeIndex = other.PreferedNavigationTreeIndex;
                m_documentIsTarget = other.DocumentIsTarget;
                m_contentStartIndex = other.ContentStartIndex;
                if (other.SearchContext != null)
                    m_searchContext = (SearchContext)other.SearchContext.DeepClone();
            }
        }

        #endregion

        #region IContentContext property members

        [DataMember]
        public SearchContext SearchContext
        {
            get { return m_searchContext; }
            internal set { m_searchContext = value; }
        }

        /// <summary>
        /// The parent structured content collection
        /// </summary>
        [DataMember]
        public long? ContentCollectionId
        {
            get { return m_contentCollectionId; }
            internal set { m_contentCollectionId = value; }
        }

        /// <summary>
        /// The last navigation mode in use (multiple trees) - default is to favor the object selection mode tree (maps to the teamsheet tree normaly)
        /// </summary>
        [DataMember]
        public short? PreferedNavigationTreeIndex
        {
            get { return m_preferedNavigationTreeIndex; }
            set { m_preferedNavigationTreeIndex = value; }
        }

        /// <summary>
        /// The last open ducment state - default ist o open the document as a target
        /// </summary>
        [DataMember]
        public bool DocumentIsTarget
        {
            get { return m_documentIsTarget; }
            internal set { m_documentIsTarget = value; }
        }


        [DataMember]
        public int ContentStartIndex
        {
            get { return m_contentStartIndex; }
            set { m_contentStartIndex = value; }
        }
        #endregion

        #region serialization methods

        public void SerializeBinaryTo(BinaryWriter writer)
        {
            // Version 4 layout: collection id flag and uint, tree index flag and short, search
            // context flag and data, document-is-target, start index. Reading older versions
            // depends on the checks in DeserializeBinaryFrom.
            byte ver = 4; // version
            writer.Write(ver);

            // Content collection id
            writer.Write(m_contentCollectionId != null);
            if (m_contentCollectionId != null)
                writer.Write((uint)m_contentCollectionId.Value);

            // Prefered navigation tree index
            writer.Write(m_preferedNavigationTreeIndex != null);
            if (m_preferedNavigationTreeIndex != null)
                writer.Write(m_preferedNavigationTreeIndex.Value);

            // Search context
            bool searchContextSet = (m_searchContext != null);
            writer.Write(searchContextSet);
            if (searchContextSet)
                m_searchContext.SerializeBinaryTo(writer);

            // Document is target
            writer.Write(m_documentIsTarget);

            // Content start index
            writer.Write(m_contentStartIndex);
        }

        public void DeserializeBinaryFrom(BinaryReader reader)
        {
            byte ver = reader.ReadByte();     // version

            // Content collection id
            if (reader.ReadBoolean())
                m_contentCollectionId = reader.ReadUInt32();

            // Prefered navigation tree index
            if (ver >= 3)
            {
                if (reader.ReadBoolean())
                    m_preferedNavigationTreeIndex = reader.ReadInt16();
            }
            else
            {
                m_preferedNavigationTreeIndex = null;
            }

            // Search context
            if (reader.ReadBoolean())
            {
                m_searchContext = new SearchContext();
                m_searchContext.DeserializeBinaryFrom(reader);
            }

            //Document is target
            if (ver >= 2)
                m_documentIsTarget = reader.ReadBoolean();
            else
                m_documentIsTarget = true;

            // Content start index
            if (ver >= 4)
                m_contentStartIndex = reader.ReadInt32();
            else
                m_contentStartIndex = 0;
        }
        #endregion


        #region IContextBase Members

        /// <summary>
        /// Returns true if the supplied content context is seemed equal.
        /// </summary>
        /// <param name="context">The other content context the compare against</param>
        /// <returns>True if the two application context are seemed equal</returns>
        public bool ReferToSameContext(IContextBase context)
        {
            ContentContext contentContext = context as ContentContext;
            if (contentContext == null)     // also checks for contentContext == null
                return false;

            // PreferedNavigationTreeIndex and ContentStartIndex are not compared, so contexts
            // differing only in these count as the same.
            if (this.SearchContext != null)
            {
                // Don't use ReferToSameContext here, the Equals method on the SearchContext is behaving like one
                if (!this.SearchContext.Equals(contentContext.SearchContext))
                    return false;
            }
            else
            {
                if (contentContext.SearchContext != null)
                    if (!contentContext.SearchContext.Equals(new SearchContext()))
                        return false;
            }

            if (this.ContentCollectionId != contentContext.ContentCollectionId)
                return false;

            if (DocumentIsTarget != contentContext.DocumentIsTarget)
                return false;

            return true;
        }
        #endregion
    }
}
