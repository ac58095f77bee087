/*
 * Identifies a location by a channel id and a collection id; the collection is 0 when only a
 * channel is given. Two contexts are equal when both ids match, and the hash combines the same two
 * ids. DeepClone builds a new instance with the internal constructor and fills it through
 * DeepCopyTo.
 */
using System;

namespace Renmevik.Model.Session
{
    public class LocationContext : IEquatable<LocationContext>, Library.Base.IDeepCloneable
    {
        private long m_channelId = 0;
        private long m_collectionId = 0;


        /// <summary>
        /// Leaves both ids at 0; DeepClone uses it before DeepCopyTo fills them in.
        /// </summary>
        internal LocationContext()
        {
        }


        public LocationContext(long channelId)
        {
            m_channelId = channelId;
            m_collectionId = 0;
        }


        public LocationContext(long channelId, long collectionId)
        {
            m_channelId = channelId;
            m_collectionId = collectionId;
        }


        public long ChannelId
        {
            get
            {
                return m_channelId;
            }
            internal set
            {
                m_channelId = value;
            }
        }


        public long CollectionId
        {
            get
            {
                return m_collectionId;
            }
            internal set
            {
                m_collectionId = value;
            }
        }


        #region IDeepCloneable Members


        /// <summary>
        /// Overwrites both ids of target. A null target raises NullReferenceException explicitly,
        /// not ArgumentNullException.
        /// </summary>
        public void DeepCopyTo(LocationContext target)
        {
            if (target == null)
            {
                throw new System.NullReferenceException("DeepCopyTo(LocationContext)");
            }

            target.ChannelId = this.ChannelId;
            target.CollectionId = this.CollectionId;
        }


        public object DeepClone()
        {
            LocationContext clone = new LocationContext();
            DeepCopyTo(clone);
            return clone;
        }

        #endregion


        #region IEquatable Members


        public bool Equals(LocationContext other)
        {
            return other != null
              && this.ChannelId == other.ChannelId
              && this.CollectionId == other.CollectionId;
        }


        /// <summary>
        /// Any object that is not a LocationContext becomes null through "as", so the typed Equals
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as LocationContext);
        }


        /// <summary>
        /// Combines the channel and collection ids, so two equal contexts have equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiplication by 397 wrap on overflow even in a checked build,
            // and the XOR mixes in the collection id.
            return unchecked((this.ChannelId.GetHashCode() * 397) ^ this.CollectionId.GetHashCode());
        }

        #endregion
    }

}
