/*
 * Keeps source-to-target pairs of Media objects and answers which target was paired with a given
 * source. Pairs are kept in insertion order in a list, and each lookup scans that list from the
 * start.
 */
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
    public class MediaMapper
    {
        public MediaMapper()
        {
            m_map = new List<MediaMapperItem>();
        }

        public void Add( Media source, Media target )
        {
            m_map.Add( new MediaMapperItem( source, target ) );
        }

        /// <summary>
        /// Returns the target of the first pair whose source equals the argument under Media's ==
        /// operator, or null when no pair matches. If a source was added twice, the earlier pair
        /// wins.
        /// </summary>
        public Media Lookup( Media media )
        {
            foreach ( MediaMapperItem item in m_map )
            {
                if ( item.Source == media )
                {
                    return item.Target;
                }
            }

            return null;
        }

        /// <summary>
        /// An immutable pair: both references are fixed at construction and exposed read-only.
        /// </summary>
        private struct MediaMapperItem
        {
            public MediaMapperItem( Media source, Media target )
            {
                m_source = source;
                m_target = target;
            }

            public Media Source
            {
                get
                {
                    return m_source;
                }
            }

            public Media Target
            {
                get
                {
                    return m_target;
                }
            }

            private Media m_source;
            private Media m_target;
        }

        private List<MediaMapperItem> m_map;
    }
}
