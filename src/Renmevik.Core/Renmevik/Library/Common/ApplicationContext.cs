/*
 * Holds a channel id, an application mode and optional content and player contexts, compares two
 * such contexts part by part, and round-trips them through a small versioned binary layout encoded
 * as base64. Serialize and Deserialize carry only the mode and the two contexts, so the channel id
 * already on the instance is kept. ToStringRepresentation and FromStringRepresentation put the
 * channel id as an Int64 in front of that same payload. A player context whose content reference
 * points at a different pool than the channel id is dropped, both in the full constructor and
 * after binary deserialization, so the channel id must be set before either runs.
 */
using Renmevik.Library.Base;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Renmevik.Library.Common
{
    /// <summary>
    /// Represents the application full context. 
    /// </summary>
    [DataContract]
    public class ApplicationContext : IApplicationContext
    {
        long m_channelId;
        /// <summary>
        /// The default is Organizer with no edit mode, so contexts built with the shorter
        /// constructors still have a mode object, which SerializeBinaryTo and DeserializeBinaryFrom
        /// dereference directly.
        /// </summary>
        ApplicationMode m_applicationMode = new ApplicationMode(ApplicationMode.ViewModeEnum.Organizer);
        IPlayerContext m_playerContext;
        IContentContext m_contentContext;


        public ApplicationContext()
        {
            m_channelId = 0;
        }

        /// <summary>
        /// Only the channel is set here; the mode stays at its default and both contexts stay null
        /// until deserialization fills them.
        /// </summary>
        public ApplicationContext(long channelId)
        {
            m_channelId = channelId;
        }

        public ApplicationContext(long channelId, ApplicationMode.ViewModeEnum applicationViewMode, IContentContext contentContext, IPlayerContext playerContext)
        {
            m_channelId = channelId;
            m_applicationMode = new ApplicationMode(applicationViewMode);
            m_contentContext = contentContext;
            m_playerContext = playerContext;

            // Must run after m_channelId and m_playerContext are both assigned, since it compares
            // one against the other.
            ValidatePlayerContext();
        }

        private void ValidatePlayerContext()
        {
            // Example: with channel 7, a player reference with PoolId 9 clears the player context,
            // while PoolId 7 or a null reference keeps it.
            if (m_playerContext != null && m_playerContext.PlayerContentReference != null)
                if (m_playerContext.PlayerContentReference.PoolId != m_channelId)
                    m_playerContext = null; // the channel are not matching --> the playercontext must be ignored !!!
        }

#region IApplicationContext members

        /// <summary>
        /// The channel Id (channels are equivalent to user profiles or accounts)
        /// </summary>
        [DataMember]
        public long ChannelId
        {
            get { return m_channelId; }
            // Changing the channel here does not re-run ValidatePlayerContext, so an existing
            // player context is not rechecked.
            internal set { m_channelId = value; }
        }

        /// <summary>
        /// Current application mode: organizer or player
        /// </summary>
        [DataMember]
        public ApplicationMode ApplicationMode
        {
            get { return m_applicationMode; }
            internal set { m_applicationMode = value; }
        }

        /// <summary>
        /// The current playback context
        /// </summary>
        [DataMember]
        public IPlayerContext PlayerContext
        {
            get { return m_playerContext; }
            internal set { m_playerContext = value; }
        }

        /// <summary>
        /// The current content context, meaning the first content browsing context in Organizer
        /// </summary>
        [DataMember]
        public IContentContext ContentContext
        {
            get { return m_contentContext; }
            internal set { m_contentContext = value; }
        }
        #endregion

        #region IContextBase Members

        /// <summary>
        /// Returns true if the supplied application is seemed equal.
        /// </summary>
        /// <param name="context">The other application context the compare against</param>
        /// <returns>True if the two application context are seemed equal</returns>
        public bool ReferToSameContext(IContextBase context)
        {
            // Any other IContextBase implementation gives false, even if its values match.
            ApplicationContext otherContext = context as ApplicationContext;
            if (otherContext == null)
                return false;

            if (ChannelId != otherContext.ChannelId)
                return false;

            // A missing part on one side is compared against that part's default, so a null mode
            // here equals another context's mode of Organizer with no edit mode.
            if (ApplicationMode != null)
            {
                if (!ApplicationMode.ReferToSameContext(otherContext.ApplicationMode))
                    return false;
            }
            else
            {
                if (otherContext.ApplicationMode != null)
                    if (!otherContext.ApplicationMode.ReferToSameContext(new ApplicationMode()))
                        return false;
            }

            if (ContentContext != null)
            {
                if (!ContentContext.ReferToSameContext(otherContext.ContentContext))
                    return false;
            }
            else
            {
                // The neutral value is a content context with no search context, document as
                // target, and no collection id.
                if (otherContext.ContentContext != null)
                    if (!otherContext.ContentContext.ReferToSameContext(new ContentContext(null, true, null)))
                        return false;
            }

            if (PlayerContext != null)
            {
                if (!PlayerContext.ReferToSameContext(otherContext.PlayerContext))
                    return false;
            }
            else
            {
                // The neutral value is a player context built from a null content reference.
                if (otherContext.PlayerContext != null)
                    if (!otherContext.PlayerContext.ReferToSameContext(new PlayerContext((DCPReference)null)))
                        return false;
            }

            return true;
        }

        /// <summary>
        /// Serializes all contexts to base 64 string
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // The channel id is not written, so deserializing this string only restores the mode
            // and contexts onto an instance whose channel is already known.
            MemoryStream memStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memStream);
            SerializeBinaryTo(writer);
            memStream.Flush();

            return Convert.ToBase64String(memStream.ToArray(), 0, (int)memStream.Length);
        }

        /// <summary>
        /// Deserializes all context from base 64 string
        /// 
        /// check result before getting any values to ensure that enclosed
        /// </summary>
        /// <param name="serializedApplicationContext"></param>
        /// <returns></returns>
        public bool Deserialize(string serializedApplicationContext)
        {
            try
            {
                // Invalid base64 or a truncated stream throws here or inside DeserializeBinaryFrom
                // and ends in the catch below.
                byte[] bytes = Convert.FromBase64String(serializedApplicationContext);
                BinaryReader reader = new BinaryReader(new MemoryStream(bytes, 0, bytes.Length));
                DeserializeBinaryFrom(reader);

                return true;
            }
            catch (Exception)
            {
                // Fields may be half-read when the exception hits, so the mode is reset to
                // Organizer with no edit mode and both contexts are cleared; the channel id is
                // left unchanged.
                m_applicationMode = new ApplicationMode();

                m_contentContext = null;
                m_playerContext = null;

                // deserialization failed
                return false;
            }
        }

        /// <summary>
        /// Deserializes all context from base 64 string
        /// 
        /// check result before getting any values to ensure that enclosed
        /// </summary>
        /// <param name="serializedApplicationContext"></param>
        /// <returns></returns>
        public bool Deserialize(string serializedApplicationContext, long? collectionId)
        {
            // The collection id is applied only when the string parsed, and only fills a gap: an
            // existing collection id is never overwritten.
            bool success = this.Deserialize(serializedApplicationContext);
            if (success)
            {
                if (collectionId.HasValue)
                {
                    if (m_contentContext == null)
                    {
                        // Example: no content context and collectionId 42 yields a context with
                        // collection 42, no search context and DocumentIsTarget true from the
                        // field initializer.
                        m_contentContext = new ContentContext(collectionId.Value);
                    }
                    else    // (m_contentContext != null)
                    {
                        if (m_contentContext.ContentCollectionId == null)
                        {
                            // The deserialized context is replaced by a copy with the id filled
                            // in; the copy constructor deep-clones its search context.
                            ContentContext newContentContext = new ContentContext(m_contentContext);
                            newContentContext.ContentCollectionId = collectionId;

                            m_contentContext = newContentContext;
                        }
                    }
                }
            }
            return success;
        }
        #endregion

        #region serialization methods

        #region serialization
        public void SerializeBinaryTo(BinaryWriter writer)
        {
            // Layout: version byte, mode block, presence flag plus content block, presence flag
            // plus player block.
            byte ver = 1; // version
            writer.Write(ver);

            m_applicationMode.SerializeBinaryTo(writer);

            //Content context
            bool containsNext = m_contentContext != null;
            // The presence flag tells the reader whether a nested block follows, so null contexts
            // take one byte each.
            writer.Write(containsNext);
            if (containsNext)
                m_contentContext.SerializeBinaryTo(writer);

            //Player context
            containsNext = m_playerContext != null;
            writer.Write(containsNext);
            if (containsNext)
                m_playerContext.SerializeBinaryTo(writer);
        }
        #endregion

        #region deserialization

        public void DeserializeBinaryFrom(BinaryReader reader)
        {
            // The version is read only to advance the stream; every payload is parsed with the
            // version 1 layout.
            reader.ReadByte();     // version

            // Reads into the existing mode object instead of replacing it.
            m_applicationMode.DeserializeBinaryFrom(reader);

            // When the flag is false the current content context is left as it was, not cleared.
            if (reader.ReadBoolean())
            {
                // The placeholder is filled by its own reader, which handles content layouts from
                // version 1 to 4.
                m_contentContext = new ContentContext(null, true, null);
                m_contentContext.DeserializeBinaryFrom(reader);
            }

            if (reader.ReadBoolean())
            {
                m_playerContext = new PlayerContext((DCPReference)null);
                m_playerContext.DeserializeBinaryFrom(reader);

                // Compares against the channel id already held, which FromStringRepresentation
                // sets from the leading Int64 before calling here.
                ValidatePlayerContext();
            }
        }


        #region helpers

        /// <summary>
        /// Recreates an application context from its string representation
        /// </summary>
        /// <param name="serializedRepresentation"></param>
        /// <returns></returns>
        public static IApplicationContext FromStringRepresentation(string serializedRepresentation)
        {
            try
            {
                // Null or empty input returns null without attempting to decode.
                if (string.IsNullOrEmpty(serializedRepresentation))
                    return null;

                byte[] bytes = Convert.FromBase64String(serializedRepresentation);
                BinaryReader reader = new BinaryReader(new MemoryStream(bytes, 0, bytes.Length));

                // The first eight bytes are the channel id written by ToStringRepresentation; the
                // rest is the normal binary payload.
                ApplicationContext context = new ApplicationContext(reader.ReadInt64());
                context.DeserializeBinaryFrom(reader);

                return context;
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Creates a serialized string representing the application context in a simple format that should be able to be easily be recreated.
        /// </summary>
        /// <param name="applicationContext"></param>
        /// <returns></returns>
        public static string ToStringRepresentation(IApplicationContext applicationContext)
        {
            if(applicationContext == null)
                return null;

            MemoryStream memStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memStream);

            // The channel id goes first so FromStringRepresentation can build the instance with it
            // before validating the player context.
            writer.Write(applicationContext.ChannelId);
            applicationContext.SerializeBinaryTo(writer);
            memStream.Flush();

            return System.Convert.ToBase64String(memStream.ToArray());
        }

        #endregion

        #endregion

        #endregion
    }
}
