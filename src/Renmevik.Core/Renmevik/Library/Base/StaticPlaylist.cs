/*
 * Describes a playlist: a name and description with length limits, a thumbnail, keywords, an
 * author signature, an overall video duration, an item list and a Guid. Through GenerateNewId it
 * also hands out local integer ids from a counter. The keyword list and the signature come from
 * the element factory, and the playlist becomes the parent of the keyword list, the signature and
 * the item list. The playlist itself reports no parent.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
    public class StaticPlaylist : IParentHood, IReferenceIdGenerator
    {
        #region public members
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                // Null or empty is always accepted. Otherwise at most NAME_MAX_LENGTH characters
                // are allowed, so a 65-character name throws.
                if ( !string.IsNullOrEmpty( value ) &&
                    value.Length > NAME_MAX_LENGTH )
                {
                    throw new ArgumentOutOfRangeException( string.Format( "Name property length cannot exceed {0}", NAME_MAX_LENGTH ) );
                }

                m_name = value;
            }
        }

        /// <summary>
        /// Static playlist summary
        /// </summary>
        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                // The same rule as Name, with a limit of DESCRIPTION_MAX_LENGTH (512) characters.
                if ( !string.IsNullOrEmpty( value ) &&
                    value.Length > DESCRIPTION_MAX_LENGTH )
                {
                    throw new ArgumentOutOfRangeException( string.Format( "Name property length cannot exceed {0}", DESCRIPTION_MAX_LENGTH ) );
                }

                m_description = value;
            }
        }

        public string Thumbnail
        {
            get;
            set;
        }

        /// <summary>
        /// Gets StaticPlaylist keywords - List of keywords that describe the content of this static playlist
        /// </summary>
        public KeywordList Keywords
        {
            get
            {
                return m_keywords;
            }
        }

        /// <summary>
        /// Gets static playlist author signature
        /// </summary>
        public AuthorSignature Signature
        {
            get
            {
                return m_signature;
            }
        }

        /// <summary>
        /// Gets and stores Overall playlist video length 
        /// </summary>
        public long OveralVideoDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Gets list of items.
        /// </summary>
        public StaticPlaylistItemList Items
        {
            get
            {
                return m_items;
            }
        }

        /// <summary>
        /// Gets static playlist ID
        /// </summary>
        public Guid Uuid
        {
            get
            {
                return m_uuid;
            }
            protected set
            {
                m_uuid = value;
            }
        }

        #endregion

        /// <summary>
        /// Deeply copies this instance into the specified target.
        /// </summary>
        /// <param name="target">Target instance for the copy operation.</param>
        public void DeepCopyTo( StaticPlaylist target )
        {
            if ( target == null )
            {
                throw new ArgumentNullException();
            }

            target.m_name = this.m_name;
            target.m_description = this.m_description;
            target.Thumbnail = this.Thumbnail;
            // The id counter is copied, so ids generated from the target continue from the
            // source's next value. Uuid is not copied, so the target keeps its own id.
            target.m_localIdGenerator = this.m_localIdGenerator;
            // Keywords and the signature are copied into the target's existing instances, so the
            // target keeps its own owned objects.
            this.m_keywords.DeepCopyTo( target.m_keywords );
            target.OveralVideoDuration = this.OveralVideoDuration;
            this.Signature.DeepCopyTo( target.Signature );

            throw new NotImplementedException();
        }

        #region IParentHood implementation
        public IParentHood Parent
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region IReferenceIdGenerator Members

        /// <summary>
        /// Returns the current counter value and then advances it, so successive calls yield n,
        /// n+1, n+2 and so on.
        /// </summary>
        public int GenerateNewId()
        {
            return m_localIdGenerator++;
        }

        #endregion

        protected internal StaticPlaylist( IElementFactory factory )
        {
            if ( factory == null )
            {
                throw new ArgumentNullException();
            }

            m_factory = factory;
            InitializeMembers();
        }

        /// <summary>
        /// Together with SetLocalIdReferenceGeneratorValue, this lets derived classes read and
        /// restore the id counter.
        /// </summary>
        protected int GetLocalIdReferenceGenerator()
        {
            return m_localIdGenerator;
        }

        protected void SetLocalIdReferenceGeneratorValue( int value, bool withCheck )
        {
            if ( withCheck )
            {
                throw new NotImplementedException( "SetLocalIdReferenceGeneratorValue is not implemented when withCheck = true" );
            }

            // With withCheck false the value is stored exactly as given, with no range check.
            m_localIdGenerator = value;
        }

        private void InitializeMembers()
        {
            if ( m_factory == null )
            {
                throw new LibraryCoreBaseException( LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET );
            }

            // The counter restarts at 1 and a new random Guid is assigned on every initialization.
            m_localIdGenerator = 1;
            m_uuid = System.Guid.NewGuid();
            this.Thumbnail = null;
            this.OveralVideoDuration = 0;

            //
            // initialize list of keywords
            //
            if ( m_keywords == null )
            {
                m_keywords = m_factory.CreateKeywordList();
                m_keywords.SetParent( this );
            }
            else
            {
                m_keywords.Clear();
            }

            // The signature is created only when absent. Unlike the keyword list, an existing
            // signature is not reset here.
            if ( m_signature == null )
            {
                m_signature = m_factory.CreateAuthorSignature();
                m_signature.SetParent( this );
            }

            // The item list is always replaced by a new instance owned by this playlist.
            m_items = new StaticPlaylistItemList();
            m_items.SetParent( this );

            throw new NotImplementedException( "missing introduce abstract factory for PlayListItem and PlayListItems" );
        }

        private readonly IElementFactory m_factory;

        private int m_localIdGenerator;

        private string m_name;
        private string m_description;
        private KeywordList m_keywords;
        private AuthorSignature m_signature;
        private Guid m_uuid;
        private StaticPlaylistItemList m_items;

        public const int NAME_MAX_LENGTH = 64;
        public const int DESCRIPTION_MAX_LENGTH = 512;
    }
}
