using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;


namespace Renmevik.Library.Base
{
	/// <summary>
	/// Hierarchical reference: pool &gt; collection &gt; match (or tagging template) &gt; scene
	/// &gt; segment &gt; marker, with an optional trailing textual comment or position. A field
	/// deeper than the first zero level is never meaningful, and each setter clears everything
	/// below it to keep this rule. Only the DataMember properties are serialized.
	/// </summary>
	[DataContract]
	public class DCPReference : IComparable, IComparable<DCPReference>
	{
		// Pool value that represents a local pool id (no associated pool references will ever use
		// -1 as a pool id because they all represent globally unique pool ids.
		public const long UndefinedPosition = -1;
		/// <summary>
		/// LocalPoolId and NoCollection are both -1 and mark a reference relative to the local pool
		/// or without a collection, as used by portable (GUID) references.
		/// </summary>
		public const long LocalPoolId = -1;
		public const long NoCollection = -1;

		// Separator characters used in path string parsing
		private const char PATH_SEPARATOR_1 = '/';
		private const char PATH_SEPARATOR_2 = '_';

		// Value in the collection of a reference to a pool at the root (ContentApi)
		private long m_poolId = 0;

		// Value in the collection of a reference to a pool root (CONTENT_ROOT)
		private long m_collectionId = 0;

		// Value in the collection of a reference to a document (PATH_DOCUMENT)
		struct DocRef
		{
			/// <summary>
			/// For a portable reference the uuid field carries the document identity, and id and
			/// id2 are not set by the GUID paths here.
			/// </summary>
			public long id;				/* id or mostly significant part of the uuid */
			public long id2;			/* least significant part of the uuid */
			public Guid uuid;
		}
		DocRef m_matchId = new DocRef();

		// Value in the collection of a reference to a scene in a document (PATH_DOCUMENT_SCENE)
		private long m_sceneId = 0;

		// Value in the collection of a reference to a segment in a scene (PATH_DOCUMENT_SEGMENT)
		private long m_segmentId = 0;

		// Value in the collection of a reference to a marker in a scene (PATH_DOCUMENT_MARKER)
		private long m_markerId = 0;

		// Textual comment Id for a textual comment associated with the node
		// When this id is present it overrides position
		private long m_textualCommentId = 0;

		// Position id (equal to UndefinedPosition when is not use, PATH_DOCUMENT_SCENE_POSITION)
		private long m_position = UndefinedPosition;

		// Flag indicating that the reference is for a Portable item
		// If true, the document id fields are composed of a GUID otherwise, they are a long
		// Valid only in a document context
		private bool m_isPortable = false;

		// Flag indicating that the reference is in the context of a tagging template as opposed to a match
		// If true, the document id fields are composed of a GUID or long depending of m_isPortable value
		private bool m_isTaggingTemplate = false;

		//--------------------------------------------------------------------------------------
		// Constructors
		public DCPReference()
		{
		}

		public DCPReference(long poolId)
		{
			if (poolId == 0)
				throw (new System.ArgumentException("pooldId cannot be 0"));
			m_poolId = poolId;
		}

		public DCPReference(long poolId, long collectionId)
		{
			if (poolId == 0 || collectionId == 0)
			{
				throw (new System.ArgumentException("arguments cannot be 0"));
			}
			m_poolId = poolId;
			m_collectionId = collectionId;
		}

		public DCPReference(long poolId, long collectionId, long docId)
		{
			if (poolId == 0 || collectionId == 0 || docId == 0)
			{
				throw (new System.ArgumentException("arguments cannot be 0"));
			}
			m_poolId = poolId;
			m_collectionId = collectionId;
			m_matchId.id = docId;
		}

		/// <summary>
		/// Portable match reference identified by GUID. others holds up to three ids in the order
		/// scene, segment, marker, and each one given must be positive. Pool and collection are set
		/// to LocalPoolId and NoCollection.
		/// </summary>
		public DCPReference(Guid docUuid, params long[] others)
		{
			if (others.Length > 3)
			{
				throw (new System.ArgumentException("too many parameters"));
			}

			if (docUuid == Guid.Empty)
			{
				throw (new System.ArgumentException("no guid specified for document"));
			}
			m_isPortable = true;
			m_poolId = DCPReference.LocalPoolId;
			m_collectionId = DCPReference.NoCollection;
			m_matchId.uuid = docUuid;
			if (others.Length >= 1)
			{
				if (others[0] <= 0)
					throw (new System.ArgumentException("scene id <= 0"));

				m_sceneId = others[0];
			}
			if (others.Length >= 2)
			{
				if (others[1] <= 0)
					throw (new System.ArgumentException("segment id <= 0"));

				m_segmentId = others[1];
			}
			if (others.Length == 3)
			{
				if (others[2] <= 0)
					throw (new System.ArgumentException("marker id <= 0"));

				m_markerId = others[2];
			}
		}

		/// <summary>
		/// The numeric constructors reject zero ids only, so negative values such as LocalPoolId
		/// and NoCollection are accepted.
		/// </summary>
		public DCPReference(long poolId, long collectionId, long docId, long sceneId)
		{
			if (poolId == 0 || collectionId == 0 || docId == 0 || sceneId == 0)
			{
				throw (new System.ArgumentException("arguments cannot be 0"));
			}
			m_poolId = poolId;
			m_collectionId = collectionId;
			m_matchId.id = docId;
			m_sceneId = sceneId;
		}

		public DCPReference(long poolId, long collectionId, long docId, long sceneId, long segmentId)
		{
			if (poolId == 0 || collectionId == 0 || docId == 0 || sceneId == 0 || segmentId == 0)
			{
				throw (new System.ArgumentException("arguments cannot be 0"));
			}
			m_poolId = poolId;
			m_collectionId = collectionId;
			m_matchId.id = docId;
			m_sceneId = sceneId;
			m_segmentId = segmentId;
		}

		public DCPReference(long poolId, long collectionId, long docId, long sceneId, long segmentId, long markerId)
		{
			if (poolId == 0 || collectionId == 0 || docId == 0 || sceneId == 0 || segmentId == 0 || markerId == 0)
			{
				throw (new System.ArgumentException("arguments cannot be 0"));
			}
			m_poolId = poolId;
			m_collectionId = collectionId;
			m_matchId.id = docId;
			m_sceneId = sceneId;
			m_segmentId = segmentId;
			m_markerId = markerId;
		}

		public DCPReference(DCPReference other)
		{
			if (other == null)
				throw new System.ArgumentException("other cannot be null");

			m_poolId = other.m_poolId;
			m_collectionId = other.m_collectionId;
			m_matchId = other.m_matchId;
			m_sceneId = other.m_sceneId;
			m_segmentId = other.m_segmentId;
			m_markerId = other.m_markerId;
			m_textualCommentId = other.m_textualCommentId;
			m_position = other.m_position;
			m_isPortable = other.m_isPortable;
            m_isTaggingTemplate = other.m_isTaggingTemplate;
		}

		public DCPReference(string pathStringForm)
		{
			if (!TryParsePath(pathStringForm))
				throw (new System.ArgumentException(string.Format("Invalid path string form: \"{0}\"", pathStringForm)));
		}

		/// <summary>
		/// Only the local path of the URI is parsed; the scheme, host and query are ignored.
		/// </summary>
		public DCPReference(Uri uri)
		{
			if (!TryParsePath(uri.LocalPath))
				throw (new System.ArgumentException(string.Format("Invalid uri: local path is not a DCP reference path\"{0}\"", uri.LocalPath)));
		}

		public static DCPReference CreateTaggingTemplateReference(Guid ttUuid)
		{
			DCPReference newRef = new DCPReference();
			newRef.m_poolId = DCPReference.LocalPoolId;
			newRef.m_collectionId = DCPReference.NoCollection;
			newRef.m_matchId.uuid = ttUuid;
			newRef.m_isPortable = true;
			newRef.m_isTaggingTemplate = true;
			return newRef;
		}

		/// <summary>
		/// Local-id template reference: pool and collection are relative, and the id is stored as a
		/// number rather than a GUID.
		/// </summary>
		public static DCPReference CreateTaggingTemplateReferenceForLocalId(int id)
		{
			DCPReference newRef = new DCPReference();
			newRef.m_poolId = DCPReference.LocalPoolId;
			newRef.m_collectionId = DCPReference.NoCollection;
			newRef.m_matchId.id = id;
			newRef.m_isPortable = false;
			newRef.m_isTaggingTemplate = true;
			return newRef;
		}

		// Property to identify if DCPReference is a pool reference or not
		public bool IsPool
		{
			// Also true for the LocalPoolId pool produced by parsing "", since only a zero pool is
			// excluded.
			get { return ((this.PoolId != 0) && (this.CollectionId == 0)); }
		}

		// Property to identify if DCPReference is a Collection reference or not
		public bool IsCollection
		{
			// A NoCollection value (-1) counts as no collection here, unlike the other Is* tests,
			// which only look for a nonzero collection.
			get { return ((this.PoolId != 0) && (this.CollectionId != 0) && (this.CollectionId != DCPReference.NoCollection) && (this.MatchId == 0)); }
		}

		// Property to identify if DCPReference is a Document reference or not
		public bool IsMatch
		{
			// For a portable match, MatchId returns NoCollection (-1), so this test is still true
			// for GUID matches.
			get { return ((this.PoolId != 0) && (this.CollectionId != 0) && (this.MatchId != 0) && (this.SceneId == 0)); }
		}

		// Property to identify if DCPReference is a Tagging Template reference or not
		public bool IsTaggingTemplate
		{
			get { return ((this.PoolId != 0) && (this.CollectionId != 0) && (this.TaggingTemplateId != 0)); }
		}

		// Property to identify if DCPReference is a Document Scene reference or not
		public bool IsScene
		{
			get { return ((this.PoolId != 0) && (this.CollectionId != 0) && (this.MatchId != 0) && (this.SceneId != 0) && (this.SegmentId == 0)); }
		}

		// Property to identify if DCPReference is a Document Segment reference or not
		public bool IsSegment
		{
			get { return ((this.PoolId != 0) && (this.CollectionId != 0) && (this.MatchId != 0) && (this.SceneId != 0) && (this.SegmentId != 0) && (this.MarkerId == 0)); }
		}

		// Property to identify if DCPReference is a Document Marker reference or not
		public bool IsMarker
		{
			get { return ((this.PoolId != 0) && (this.CollectionId != 0) && (this.MatchId != 0) && (this.SceneId != 0) && (this.SegmentId != 0) && (this.MarkerId != 0)); }
		}

		// Property to identify if DCPReference is portable
		public bool IsPortable
		{
			get { return (m_isPortable); }
		}

		/// <summary>
		/// Writes the deepest level that is set: marker, then segment, then scene, then match or
		/// template, then collection, then pool. At each level a textual comment takes precedence
		/// over a position. The "p" prefix is left out when the pool is LocalPoolId, and "c" is
		/// left out when the collection is NoCollection. Example: pool 12, collection 3, match 45,
		/// scene 6 gives "p12c3m45s6". A portable match writes "u" plus 32 hex digits in place of
		/// the number.
		/// </summary>
		public string ToPathStringForm()
		{
			string matchIdPortion = null;

			if (m_isPortable)
				matchIdPortion = "u" + m_matchId.uuid.ToString("N");
			else if (m_matchId.id != 0)
				matchIdPortion = m_matchId.id.ToString();

			// At the marker level no position is written, matching the parser, which accepts only
			// 't' after 'k'.
			if (m_markerId != 0)
			{
				if (m_textualCommentId != 0)
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}s{3}g{4}k{5}t{6}", m_poolId, m_collectionId, matchIdPortion, m_sceneId, m_segmentId, m_markerId, m_textualCommentId)
							: ((m_collectionId != DCPReference.NoCollection)
							   ? string.Format("c{0}m{1}s{2}g{3}k{4}t{5}",     m_collectionId,        matchIdPortion, m_sceneId, m_segmentId, m_markerId, m_textualCommentId)
							   : string.Format("m{0}s{1}g{2}k{3}t{4}",                                matchIdPortion, m_sceneId, m_segmentId, m_markerId, m_textualCommentId)
							   )
							);
				}
				else
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							 ? string.Format("p{0}c{1}m{2}s{3}g{4}k{5}",	m_poolId, m_collectionId, matchIdPortion, m_sceneId, m_segmentId, m_markerId)
							 : ((m_collectionId != DCPReference.NoCollection)
								? string.Format("c{0}m{1}s{2}g{3}k{4}", m_collectionId, matchIdPortion, m_sceneId, m_segmentId, m_markerId)
								: string.Format("m{0}s{1}g{2}k{3}", matchIdPortion, m_sceneId, m_segmentId, m_markerId)
								)
							);
				}
			}
			else if (m_segmentId != 0)
			{
				if (m_textualCommentId != 0)
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}s{3}g{4}t{5}",
													m_poolId, m_collectionId, matchIdPortion,                 m_sceneId, m_segmentId,             m_textualCommentId)
							: ((m_collectionId != DCPReference.NoCollection)
								? string.Format("c{0}m{1}s{2}g{3}t{4}",
														  m_collectionId, matchIdPortion,                 m_sceneId, m_segmentId,             m_textualCommentId)
								: string.Format("m{0}s{1}g{2}t{3}",
																		  matchIdPortion,                 m_sceneId, m_segmentId,             m_textualCommentId)
								)
							);
				}
				else if (m_position != DCPReference.UndefinedPosition)
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}s{3}g{4}i{5}",
													m_poolId, m_collectionId, matchIdPortion,                 m_sceneId, m_segmentId,                                  m_position)
							: ((m_collectionId != DCPReference.NoCollection)
								? string.Format("c{0}m{1}s{2}g{3}i{4}",
														  m_collectionId, matchIdPortion,                 m_sceneId, m_segmentId,                                  m_position)
								: string.Format("m{0}s{1}g{2}i{3}",
															  matchIdPortion,                 m_sceneId, m_segmentId,                                  m_position)
								)
							);
				}
				else
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}s{3}g{4}",
													m_poolId, m_collectionId, matchIdPortion,                 m_sceneId, m_segmentId                                  )
							: ((m_collectionId != DCPReference.NoCollection)
								? string.Format("c{0}m{1}s{2}g{3}",
														  m_collectionId, matchIdPortion,                 m_sceneId, m_segmentId                                  )
								: string.Format("m{0}s{1}g{2}",
															  matchIdPortion,                 m_sceneId, m_segmentId                                  )
								)
							);
				}
			}
			else if (m_sceneId != 0)
			{
				if (m_textualCommentId != 0)
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}s{3}t{4}",	m_poolId, m_collectionId, matchIdPortion, m_sceneId,             m_textualCommentId)
							: ((m_collectionId != DCPReference.NoCollection)
								? string.Format("c{0}m{1}s{2}t{3}",           m_collectionId, matchIdPortion, m_sceneId,             m_textualCommentId)
								: string.Format("m{0}s{1}t{2}",                               matchIdPortion, m_sceneId,             m_textualCommentId)
								)
							);
				}
				else if (m_position != DCPReference.UndefinedPosition)
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}s{3}i{4}",	m_poolId, m_collectionId, matchIdPortion, m_sceneId,                                  m_position)
							: ((m_collectionId != DCPReference.NoCollection)
								? string.Format("c{0}m{1}s{2}i{3}",           m_collectionId, matchIdPortion, m_sceneId,                                  m_position)
								: string.Format("m{0}s{1}i{2}",                               matchIdPortion, m_sceneId,                                  m_position)
								)
							);
				}
				else
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}s{3}", m_poolId, m_collectionId, matchIdPortion, m_sceneId)
							: ((m_collectionId != DCPReference.NoCollection) 
								? string.Format("c{0}m{1}s{2}", m_collectionId,           matchIdPortion, m_sceneId)
								: string.Format("m{0}s{1}",                               matchIdPortion, m_sceneId)
								)
							);
				}
			}
			else if (this.MatchId != 0 || this.TaggingTemplateId != 0)
			{
				// A tagging template never carries a comment in its path, so a template reference
				// writes only its "a" form.
				if (!m_isTaggingTemplate && m_textualCommentId != 0)
				{
					return ( m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}c{1}m{2}t{3}", m_poolId, m_collectionId, matchIdPortion, m_textualCommentId)
							: ((m_collectionId != DCPReference.NoCollection) 
								? string.Format("c{0}m{1}t{2}",           m_collectionId, matchIdPortion, m_textualCommentId)
								: string.Format("m{0}t{1}",                               matchIdPortion, m_textualCommentId)
								)
						   );
				}
				else
				{
					// This is the only branch that checks NoCollection while a pool is present,
					// which gives forms such as "p12a..." for a template without a collection.
					return ( m_poolId != DCPReference.LocalPoolId 
							? ((m_collectionId != DCPReference.NoCollection)
								? string.Format((m_isTaggingTemplate ? "p{0}c{1}a{2}" : "p{0}c{1}m{2}"), m_poolId, m_collectionId, matchIdPortion)
								: string.Format((m_isTaggingTemplate ? "p{0}a{1}" : "p{0}m{1}"), m_poolId, matchIdPortion)
								)
							: ((m_collectionId != DCPReference.NoCollection) 
								? string.Format((m_isTaggingTemplate ? "c{0}a{1}" : "c{0}m{1}"),           m_collectionId, matchIdPortion)
								: string.Format((m_isTaggingTemplate ?           "a{0}" :           "m{0}"),                               matchIdPortion)
								)
							);
				}
			}
			else if (m_collectionId != 0 && m_collectionId != DCPReference.NoCollection)
			{
				return (m_poolId != DCPReference.LocalPoolId 
							 ? string.Format("p{0}c{1}", m_poolId, m_collectionId) 
							 : ((m_collectionId != DCPReference.NoCollection) 
								? string.Format("c{0}", m_collectionId) 
								: ""
								)
						);
			}
			else
			{
				// A pool-only reference with LocalPoolId writes "", which the parser reads back as
				// a local pool.
				return (m_poolId != DCPReference.LocalPoolId 
							? string.Format("p{0}", m_poolId) 
							: ""
					   );
			}
		}

		public bool TryCreateFromPathStringForm(string pathStringForm)
		{
			if( string.IsNullOrEmpty(pathStringForm))
				throw (new System.ArgumentException("pathStringForm cannot be null or empty"));

			return TryParsePath(pathStringForm);
		}

		//--------------------------------------------------------------------------------------
		// Properties

		[DataMember(Order = 1, IsRequired = false)]
		public long PoolId
		{
			get { return m_poolId; }
			// Setting the pool starts a new reference: every deeper field is cleared.
			set
			{
				m_poolId = value;
				m_collectionId = 0;
				m_matchId.id = 0;
				m_matchId.id2 = 0;
				m_matchId.uuid = Guid.Empty;
				m_isTaggingTemplate = false;
				m_segmentId = 0;
				m_sceneId = 0;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
				m_isPortable = false;
			}
		}

		[DataMember(Order = 2, IsRequired = false)]
		public long CollectionId
		{
			get { return m_collectionId; }
			set
			{
				// A nonzero collection requires a pool to be set first, so a deserializer must set
				// the properties in DataMember order.
				if ( value != 0 && m_poolId == 0)
				    throw new InvalidOperationException("PoolId  must not be equal to 0");

				m_collectionId = value;
				m_matchId.uuid = Guid.Empty;
				m_sceneId = 0;
				m_segmentId = 0;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
				m_isPortable = false;
			}
		}

		[DataMember(Order = 3, IsRequired = false)]
		public long MatchId
		{
			get 
			{ 
				// Returns 0 for a template, and -1 (NoCollection) for a portable match, whose real
				// identity is MatchUuid. Callers use the result only for zero or nonzero tests.
				return (m_isTaggingTemplate) ? 0 : (m_isPortable) ? DCPReference.NoCollection : m_matchId.id; 
			}
			set
			{
				if (value != 0 && (m_poolId == 0 || m_collectionId == 0))
					throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
				// could throw an exception od m_isPortable != false || m_isTaggingTemplate != false
				// but the DCPReference could also be set with GUID first and then with integer

				m_matchId.id = value;
				// Switching to a numeric id clears id2 and the portable and template flags; the
				// stale uuid is kept but no longer read, because m_isPortable is now false.
				m_matchId.id2 = 0;
				m_sceneId = 0;
				m_segmentId = 0;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
				m_isPortable = false;
				m_isTaggingTemplate = false;
			}
		}

		public Guid MatchUuid
		{
			get
			{
				return (m_isTaggingTemplate) ? Guid.Empty : (m_isPortable) ? m_matchId.uuid : Guid.Empty; 
			}
			set
			{
				if (value != Guid.Empty && (m_poolId == 0 || m_collectionId == 0))
					throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
				// could throw an exception od m_isPortable != false || m_isTaggingTemplate != false
				// as it would prevent the DCPReference to be set with GUID first and then with integer

				m_matchId.uuid = value;
				m_sceneId = 0;
				m_segmentId = 0;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
				// Setting a GUID switches the reference to portable mode, which moves the pool and
				// collection checks in ToPathStringForm to the GUID form.
				m_isPortable = true;
				m_isTaggingTemplate = false;
			}
		}
		public long TaggingTemplateId
		{
			get 
			{
				return (m_isTaggingTemplate == false) 
					? 0 
					: ((m_isPortable) ? DCPReference.NoCollection : m_matchId.id); 
			}
			set
			{
				if (value != 0 && (m_poolId == 0 || m_collectionId == 0))
					throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
				// could throw an exception od m_isPortable != false || m_isTaggingTemplate != false
				// as it would prevent the DCPReference to be set with GUID first anbd then with integer

				m_matchId.id = value;
				m_matchId.id2 = 0;
				m_sceneId = 0;
				m_segmentId = 0;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
				m_isPortable = false;
				m_isTaggingTemplate = true;
			}
		}

		public Guid TaggingTemplateUuid
		{
			get
			{
				return (m_isTaggingTemplate == false) 
					? Guid.Empty
					: ((m_isPortable) ? m_matchId.uuid : Guid.Empty); 
			}
			set
			{
				if (value != Guid.Empty && (m_poolId == 0 || m_collectionId == 0))
					throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
				// could throw if m_isPortable != false || m_isTaggingTemplate != false
				// as it would prevent the DCPReference to be set with GUID first anbd then with integer

				m_matchId.uuid = value;
				m_sceneId = 0;
				m_segmentId = 0;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
				m_isPortable = true;
				m_isTaggingTemplate = true;
			}
		}

		[DataMember(Order = 4, IsRequired = false)]
		public long SceneId
		{
			get { return m_sceneId; }
			set
			{
				// Scenes exist only under a match; a template reference always throws, even when
				// the value is 0.
				if (value != 0 && (m_poolId == 0 || m_collectionId == 0 || this.MatchId == 0))
					throw new InvalidOperationException("PoolId, CollectionId or MatchId must not be equal to 0");
				if (m_isTaggingTemplate)
					throw new InvalidOperationException("Cannot set SceneId on a TaggingTemplate reference");

				m_sceneId = value;
				m_segmentId = 0;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
			}
		}

		[DataMember(Order = 5, IsRequired = false)]
		public long SegmentId
		{
			get { return m_segmentId; }
			set
			{
				if (value != 0 && (m_poolId == 0 || m_collectionId == 0 || this.MatchId == 0 || m_sceneId == 0))
					throw new InvalidOperationException("PoolId, CollectionId, MatchId and SceneId must not be equal to 0");

				m_segmentId = value;
				m_markerId = 0;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
			}
		}

		[DataMember(Order = 6, IsRequired = false)]
		public long MarkerId
		{
			get { return m_markerId; }
			set
			{
				if (value != 0 && (m_poolId == 0 || m_collectionId == 0 || this.MatchId == 0 || m_sceneId == 0 || m_segmentId == 0))
					throw new InvalidOperationException("PoolId, CollectionId, MatchId, SceneId and SegmentId must not be equal to 0");

				m_markerId = value;
				m_position = DCPReference.UndefinedPosition;
				m_textualCommentId = 0;
			}
		}

		[DataMember(Order = 7, IsRequired = false)]
		public long TextualCommentId
		{
			get { return m_textualCommentId; }
			set
			{
				// A comment may hang on a match, scene, segment or marker. Setting one clears any
				// position, because the path form holds only one of them.
				if (value != 0 && (m_poolId == 0 || m_collectionId == 0 || this.MatchId == 0))
					throw new InvalidOperationException("TextualCommentId can only be set on valid Match, Scene, Segment or Marker path");

				m_position = DCPReference.UndefinedPosition;
				
				m_textualCommentId = value;
			}
		}

		[DataMember(Order = 8, IsRequired = false)]
		public long Position
		{
			get { return m_position; }
			set
			{
				// A position is not allowed once a marker is set, which matches the parser, which
				// accepts only 't' after 'k'.
				if (value != DCPReference.UndefinedPosition && (m_poolId == 0 || m_collectionId == 0 || this.MatchId == 0 || m_markerId != 0))
					throw new InvalidOperationException("Position can only be set on valid Match, Scene, Segment path");

				m_position = value;
				m_textualCommentId = 0;
			}
		}

		//--------------------------------------------------------------------------------------
		// Methods
		public DCPReference PoolOf()
		{
			return new DCPReference(this.PoolId);
		}

		public DCPReference CollectionOf()
		{
			return new DCPReference(this.PoolId, this.CollectionId);
		}

		/// <summary>
		/// Returns null for a reference without a match, including a tagging template, whose
		/// MatchId is 0.
		/// </summary>
		public DCPReference MatchOf()
		{
			if (this.MatchId == 0)
				return null;
			
			return (m_isPortable 
					? new DCPReference(m_matchId.uuid) 
					: new DCPReference(this.PoolId, this.CollectionId, this.MatchId)
			);
		}

		public DCPReference SceneOf()
		{
			return ( m_isPortable 
					 ? new DCPReference(m_matchId.uuid,                                                                                                 this.SceneId )
					 : new DCPReference(this.PoolId, this.CollectionId, this.MatchId,                                                                   this.SceneId)
				   );
		}

		public DCPReference SegmentOf()
		{
			return ( m_isPortable 
					 ? new DCPReference(m_matchId.uuid,                                                                                                 this.SceneId, this.SegmentId)
					 : new DCPReference(this.PoolId, this.CollectionId, this.MatchId,                                                                   this.SceneId, this.SegmentId)
				   );
		}

		/// <summary>
		/// Walks one level up. A match or template without a collection goes straight to its pool.
		/// Throws for states that match no Is* test, such as a reference with every field zero.
		/// </summary>
		public DCPReference ParentOf()
		{
			if (IsPool)
				return null;

			if (IsCollection)
				return PoolOf();

			// Note: the collection id can be NoCollection in smartid
			if (IsMatch || IsTaggingTemplate)
				return (m_collectionId != DCPReference.NoCollection ? CollectionOf() : PoolOf());

			if (IsScene)
				return MatchOf();

			if (IsSegment)
				return SceneOf();

			if (IsMarker)
				return SegmentOf();

			throw new InvalidOperationException("ParentOf() unexpected state");
		}

		//--------------------------------------------------------------------------------------
		// Comparison

		public override bool Equals(object obj)
		{
			return CompareTo(obj) == 0;
		}

		public bool Equals(DCPReference other)
		{
			if (!(other is DCPReference))
				return false;

			return CompareTo(other) == 0;
		}

		public override int GetHashCode()
		{
			// Multiplies the levels together, stopping at the first zero level. Because (int)
			// truncates the long, overflow is harmless. Equal references under CompareTo can still
			// hash differently (for example collection 0 and NoCollection), and a portable
			// reference with id 0 hashes only pool times collection.
			long hashCode = m_poolId;

			if (m_collectionId == 0)
				return (int)hashCode;
			hashCode *= m_collectionId;

			if (m_matchId.id == 0)
				return (int)hashCode;
			hashCode *= m_matchId.id;

			if (m_isPortable)
				hashCode *= m_matchId.id2;

			if (m_sceneId == 0)
			{
				if (m_textualCommentId != 0)
					hashCode *= m_textualCommentId;
				return (int)hashCode;
			}
			hashCode *= m_sceneId;
			
			if (m_segmentId == 0)
			{
				if (m_position != DCPReference.UndefinedPosition && m_position != 0)
					hashCode *= m_position;
				if (m_textualCommentId != 0)
					hashCode *= m_textualCommentId;
				return (int)hashCode;
			}
			hashCode *= m_segmentId;

			if (m_markerId == 0)
			{
				if (m_position != DCPReference.UndefinedPosition && m_position != 0)
					hashCode *= m_position;
				if (m_textualCommentId != 0)
					hashCode *= m_textualCommentId;
				return (int)hashCode;
			}
			hashCode *= m_markerId;

			if (m_textualCommentId != 0)
				hashCode *= m_textualCommentId;

			return (int)hashCode;
		}

		public static bool operator == (DCPReference a, DCPReference b)
		{
			// If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b)) 
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null)) 
			{
				return false;
			}

			// Return true if the fields match:
			return a.CompareTo(b) == 0;
		}

		public static bool operator != (DCPReference a, DCPReference b)
		{
			return !(a == b);
		}

		//--------------------------------------------------------------------------------------
		// ToString and path string parsing
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			// Relative references leave out the pool. Portable references end with "(relative)".
			if (m_poolId != DCPReference.LocalPoolId)
				builder.AppendFormat("ContentPoolId = {0}", m_poolId);

			if (m_collectionId != 0)
			{
				if (m_poolId != DCPReference.LocalPoolId)
					builder.Append(", ");
				if (m_collectionId != DCPReference.NoCollection)
					builder.AppendFormat("CollectionId = {0}", m_collectionId);

				if (m_isPortable || m_matchId.id != 0)
				{
					if (m_collectionId != DCPReference.NoCollection)
						builder.Append(", ");
					builder.Append(m_isTaggingTemplate ? "TaggingTemplateId" : "MatchId");
					if (m_isPortable)
						builder.AppendFormat(" = {0}", m_matchId.uuid.ToString("N"));
					else
						builder.AppendFormat(" = {0}", m_matchId.id);

					// a reference can refer to a match or a tagging template;
					// scene, segment, marker, comment and position only apply to a match
					if (!m_isTaggingTemplate)
					{
						if (m_sceneId == 0)
						{
							ToStringCommentOrPosition(builder);
						}
						else
						{
							builder.AppendFormat(", SceneId = {0}", m_sceneId);
							if (m_segmentId == 0)
							{
								ToStringCommentOrPosition(builder);
							}
							else
							{
								builder.AppendFormat(", SegmentId = {0}", m_segmentId);
								if (m_markerId == 0)
								{
									ToStringCommentOrPosition(builder);
								}
								else
								{
									builder.AppendFormat(", MarkerId = {0}", m_markerId);
									ToStringCommentOrPosition(builder);
								}
							}
						}
					}
				}
			}
			if (m_isPortable)
				builder.Append(" (relative)");

			return builder.ToString();
		}

		public void DeepCopyTo(DCPReference target)
		{
			if (target == null)
				throw new System.ArgumentNullException("target parameter is null");

			// copy collection id to new object
			target.m_collectionId = m_collectionId;

			// copy marker id to new object
			target.m_markerId = m_markerId;

			// copy pool id to new object
			target.m_poolId = m_poolId;

			// copy ref id to new object
			target.m_matchId = m_matchId;

			// copy position to new object
			target.m_position = m_position;

			// copy section id to new object
			target.m_segmentId = m_segmentId;

			// copy textual comment Id to new object
			target.m_textualCommentId = m_textualCommentId;

			// copy scene id to new object
			target.m_sceneId = m_sceneId;
			
			// copy the portable flag to new object
			target.m_isPortable = m_isPortable;

			// copy the tagging template flag to new object
			target.m_isTaggingTemplate = m_isTaggingTemplate;
		}

		private void InitializeMembers()
		{
			m_poolId = 0;
			m_collectionId = 0;
			m_matchId.id = 0;
			m_matchId.id2 = 0;
			m_matchId.uuid = Guid.Empty;
			m_sceneId = 0;
			m_segmentId = 0;
			m_markerId = 0;
			m_textualCommentId = 0;
			m_position = DCPReference.UndefinedPosition;
			m_isPortable = false;
            m_isTaggingTemplate = false;
		}

		private void ToStringCommentOrPosition(StringBuilder builder)
		{
			if (m_textualCommentId != 0)
			{
				builder.AppendFormat(", TextualCommentId = {0}", m_textualCommentId);
			}
			else if (m_position != DCPReference.UndefinedPosition)
			{					
				builder.AppendFormat(", Position = {0}", m_position);
			}
		}

		// Copy a positive or negative number from the string input to nbr.
		private static bool TryParseNumber(string input, ref int index, out long nbr)
		{
			bool didParse = false;
			int sign = 1;
			long num = 0;

			if (index < input.Length && input[index] == '-') 
			{
				sign = -1;
				index++;
			}
			while (index < input.Length && Char.IsDigit(input[index])) 
			{
				didParse = true;
				num = 10 * num + (Convert.ToInt64(input[index])-(Convert.ToInt64('0')));
				index++;
			}
			nbr = num * sign;
			return didParse;
		}

		// Copy a nbr or uuid value from the string input to nbr and guid.
		// Returns:
		//	0 on invalid input
		//	1 on nbr input
		//	2 on guid input
		// Note: negative nbr values are not accepted but checked as they are not valid
		private static int TryParseUuidOrNbr(string input, ref int index, out long nbr, out Guid guid)
		{
			nbr = 0;
			guid = Guid.Empty;
			if (index < input.Length) 
			{
				if (Char.IsDigit(input[index]) || input[index] == '-') 
				{
					int sign = 1;
					if (input[index] == '-') 
					{
						sign = -1;
						index++;
					}
					bool didParse = false;
					while (index < input.Length && Char.IsDigit(input[index])) 
					{
						didParse = true;
						nbr = 10 * nbr + (Convert.ToInt64(input[index])-(Convert.ToInt64('0')));
						index++;
					}
					nbr = nbr * sign;
					if (!didParse) 
						return 0;
					else
						return 1;
				}
				else if ( (input[index] == 'u') && (index+32 < input.Length) && Guid.TryParseExact(input.Substring(index+1, 32), "N", out guid) ) 
				{
					index += 32 + 1;
					return 2;
				}
			}
			return 0;
		}

		// Copy a "/id/" or "_id_" value from the string input to nbr or guid
		private static int TryParseDocumentPathElement(string path, ref int index, char pathMark, 
													   ref long readId, ref Guid readGuid)
		{
			if (index >= path.Length) 
				return 0;

			if (path[index] == PATH_SEPARATOR_1 || path[index] == PATH_SEPARATOR_2) 
				index++; // read separator

			// Needs at least one character after the mark letter. The letter is consumed even when
			// it does not match, which is why the callers rewind on failure.
			if (index + 1 < path.Length && path[index++] == pathMark) 
				return TryParseUuidOrNbr(path, ref index, out readId, out readGuid);
			else
				return 0;
		}

		// Copy a "/id/" or "_id_" value from the string input to nbr
		private static bool TryParsePathElement(string path, ref int index, char pathMark, ref long readId)
		{
			if (index >= path.Length)
				return false;

			if (path[index] == PATH_SEPARATOR_1 || path[index] == PATH_SEPARATOR_2)
				index++; // read separator

			// A separator ('/' or '_') before each element is optional, so "p1c2" and "p1/c2"
			// parse alike.
			if (index >= path.Length || (path[index++] != pathMark) || 
				!TryParseNumber(path, ref index, out readId))
				return false;

			return true;
		}

		// Parse the whole path and set the fields appropriately
		private bool TryParsePath(string path)
		{
			// Resets every field first, so a failed parse leaves a partly filled reference and
			// never keeps values from an earlier state.
			this.InitializeMembers();

			if (path == null)
				return false;

			// An empty path parses to a local pool reference (pool -1, collection 0), which
			// ToPathStringForm writes back as "".
			if (path == "") // allow new DCPReference("")
			{
				m_poolId = DCPReference.LocalPoolId;
				return true;
			}

			int index = 0;
			if (path[index] == PATH_SEPARATOR_1) 
				index++;

			// Each optional element records where it started so that a failed attempt rewinds the
			// index before the next letter is tried.
			int backtrackNumber = index;
			// Try parse pool id and return if none succeeds
			if (TryParsePathElement(path, ref index, 'p', ref m_poolId)) 
			{
				if (index >= path.Length)
					return true;
			}
			else
			{
				// No 'p' element means the reference is relative to the local pool.
				m_poolId = DCPReference.LocalPoolId;
				index = backtrackNumber;
			}

			// Try parse collection id and return if none succeeds
			backtrackNumber = index;
			if (TryParsePathElement(path, ref index, 'c', ref m_collectionId)) 
			{
				if (index >= path.Length)
					return true;
			}
			else
			{
				m_collectionId = DCPReference.NoCollection;
				index = backtrackNumber;
			}

			// Try parse reference id and return if none succeeds
			backtrackNumber = index;
			// 'm' is tried first; if it fails the same position is retried as 'a' (tagging
			// template). A template path ends at its id, so any trailing text makes the parse
			// fail.
			int mode = TryParseDocumentPathElement(path, ref index, 'm', ref m_matchId.id, ref m_matchId.uuid);
			if (mode == 0)
			{
				index = backtrackNumber;
				mode = TryParseDocumentPathElement(path, ref index, 'a', ref m_matchId.id, ref m_matchId.uuid);
				if (mode != 0)
				{
					m_isTaggingTemplate = true;
					// Mode 2 means the id was read as a 32-digit "u"-prefixed GUID, so the
					// reference is portable.
					m_isPortable = (mode == 2);
				}
				return mode != 0;
			}
			else
				m_isPortable = (mode == 2);

			if (index >= path.Length)
				return true;

			// Try parse text comment and return if none succeeds
			backtrackNumber = index;
			// A 't' straight after the match id attaches a textual comment to the match itself and
			// must be the last element.
			if (TryParsePathElement(path, ref index, 't', ref m_textualCommentId)) 
			{
				if (index >= path.Length)
					return true;
				return false; // there cannot be more path elements after a text comment element
			}
			else
			{
				index = backtrackNumber;

				// Try parse scene id and return if none succeeds
				if (!TryParsePathElement(path, ref index, 's', ref m_sceneId)) 
					return false;

				if (index >= path.Length)
					return true;

				// Try parse textual comment and return if none succeeds
				backtrackNumber = index;
				if (TryParsePathElement(path, ref index, 't', ref m_textualCommentId))	
				{
					if (index >= path.Length)
						return true;
					return false; // there cannot be more path elements after a text comment element
				}
				else
				{
					// Rewinds after a failed 't' so the same characters can be retried as 'i' or
					// 'g'.
					index = backtrackNumber;
					backtrackNumber = index;
				}

				// Try parse position and return if none succeeds
				if (TryParsePathElement(path, ref index, 'i', ref m_position)) 
				{
					if (index >= path.Length)
						return true;
					return false; // there cannot be more path elements after a position element
				}
				else
				{
					index = backtrackNumber;

					// Try parse segment id and return if none succeeds
					if (!TryParsePathElement(path, ref index, 'g', ref m_segmentId)) 
						return false;

					if (index >= path.Length)
						return true;

					// Try parse textual comment and return if none succeeds
					backtrackNumber = index;
					if (TryParsePathElement(path, ref index, 't', ref m_textualCommentId))	
					{
						if (index >= path.Length)
							return true;
						return false; // there cannot be more path elements after a text comment element
					}
					else
						index = backtrackNumber;

					backtrackNumber = index;
					// Try parse position and return if none succeeds
					if (TryParsePathElement(path, ref index, 'i', ref m_position)) 
					{
						if (index >= path.Length)
							return true;
						return false; // there cannot be more path elements after a position element
					}
					else
					{
						index = backtrackNumber;

						// Try parse marker id and return if none succeeds
						if (!TryParsePathElement(path, ref index, 'k', ref m_markerId)) 
							return false;

						if (index >= path.Length)
							return true;

						// Try parse textual comment and return if none succeeds
						if (TryParsePathElement(path, ref index, 't', ref m_textualCommentId))	
						{
							if (index >= path.Length)
								return true;
							return false; // there cannot be more path elements after a text comment element
						}
					}
				}
			}
			// Reached when characters are left over after a marker that are not a valid trailing
			// 't' element.
			return false;
		}

		// Implementation of IComparable
		public int CompareTo(object obj) 
		{
			// If the other object is null (non-empty instance compared to empty instance), 
			// then the current instance goes before obj in the sort order.
			if (obj == null)
				return 1;

			// Try to cast as type DCPReference.  If cast fails 
			// the object types are not comparable and the current instance goes first.
			DCPReference other = obj as DCPReference;
			if (other == null)
				return 1;

			//If the objects are comparable, just go to the implementation of CompareTo.
			return CompareTo(other);
		}

		public int CompareTo(DCPReference other)
		{
			// If the other object is null (non-empty instance compared to empty instance), 
			// then the current instance goes before obj in the sort order.
			if (other == null)
				return 1;

			// Compare the pool id
			int res = m_poolId.CompareTo(other.m_poolId);
			if (res != 0)
				return res;

			// Compare the collection id, considering collection id of DCPReference.NoCollection is equal to 0
			// i.e. : (-1,0) is equal to (-1,-1) or (-1,*) is equal to (-1,0)
			//        (p,0) is equal to (p,-1) or (p,*) is equal to (p,0)
			//        (p,c) is not equal to (p,0) or (p,-1)
			//      (-1,c) is not equal to (-1,0) or (-1,-1)
			res = m_collectionId.CompareTo(other.m_collectionId);
			// NoCollection and 0 compare as equal, so a relative reference without a collection
			// matches a pool-only one.
			if ((m_collectionId == DCPReference.NoCollection && other.m_collectionId == 0) ||
				(m_collectionId == 0 && other.m_collectionId == DCPReference.NoCollection))
				res = 0;
			if (res != 0)
				return res;

			// Compare the TaggingTemplate flag
			res = m_isTaggingTemplate.CompareTo(other.IsTaggingTemplate);
			if (res != 0)
				return res;

			// Compare the portable flag
			res = m_isPortable.CompareTo(other.m_isPortable);
			if (res != 0)
				return res;

			// Compare the reference id
			if (m_isPortable)
			{
				res = m_matchId.uuid.CompareTo(other.m_matchId.uuid);
				if (res != 0)
					return res;
			}
			else
			{
				res = m_matchId.id.CompareTo(other.m_matchId.id);
				if (res != 0)
					return res;
			}

			// Always consider 2 tagging template references different as soon as the match id is different
			// there is no scene/segment/marker/comment notion within a tagging template reference
			if (m_isTaggingTemplate)
				return res;

			// Compare the scene id
			res = m_sceneId.CompareTo(other.m_sceneId);
			if (res != 0)
				return res;

			// Compare the segment id
			res = m_segmentId.CompareTo(other.m_segmentId);
			if (res != 0)
				return res;

			// Compare the marker id
			res = m_markerId.CompareTo(other.m_markerId);
			if (res != 0)
				return res;

			// Compare the textual comment Id
			res = m_textualCommentId.CompareTo(other.m_textualCommentId);
			if (res != 0)
				return res;

			// Compare the position id
			res = m_position.CompareTo(other.m_position);		
			return res;
		}

		// Tells whether this is a parent of the other, 
		// i.e. if all fields with values in this are the same in the other 
		// but some might have a different or no value in the other.
		// Only difference is if this contains a specific field (<> 0) and the other does not contain it (== 0)  -> parent
		//    but if this contains a specific field (<> 0) and other a different one (<> 0) then none are parent or child
		public bool IsParentOf(DCPReference other)
		{
			// The second test repeats the null check through the overloaded == operator, which
			// also yields true for null.
			if (other == null || (DCPReference)null == other)
				return false;

			if (m_poolId != other.m_poolId)
				return false;

			// A reference with no collection is a parent of anything in the same pool that has
			// one, at any depth.
			if (this.CollectionId == 0 && other.CollectionId != 0) 
				return true; // this CollId == 0 && other CollId != 0
			if (this.CollectionId != other.CollectionId)
				return false; // this CollId != 0 && other CollId != 0
			if (this.MatchId != 0) // is a document
			{
				if (other.TaggingTemplateId != 0 || other.MatchId == 0)
					return false;
				if (!DocRefAreEqual(m_matchId, other.m_matchId)) // this MatchId != 0 && other MatchId != 0
					return false;
				if (this.SceneId == 0 && other.SceneId != 0) 
					return true; // this MatchId != 0 && other MatchId != 0 && this SceneId == 0 && other SceneId != 0
				if (this.SceneId != other.SceneId) 
					return false; // this SceneId != 0 && other SceneId != 0  // Scene not the same
				if (this.SegmentId == 0 && other.SegmentId != 0) 
					return true; // this SceneId != 0 && other SceneId != 0 && this SegmentId == 0 && other SegmentId != 0
				// Segment to marker is not treated as a parent relation here, and neither are
				// comment or position children.
				return false;
			}

			// tagging template has no scene/segment/marker/position/comment notion
			if (TaggingTemplateId != 0)
				return false;
			// A collection is a parent only of matches or templates directly in it; a collection
			// compared with another collection gives false.
			return other.MatchId != 0 || other.TaggingTemplateId != 0;
		}

		public bool IsEqualOrParentOf(DCPReference other)
		{
			int value = this.CompareTo(other);
			if (value == 0)
				return true;
			return this.IsParentOf(other);
		}

		// private utility method
		private static bool DocRefAreEqual(DocRef a, DocRef b)
		{
			// Compares all three parts, so two GUID references differ if their id or id2 fields
			// do.
			return (a.id == b.id && a.id2 == b.id2 && a.uuid == b.uuid); 
		}
	}
}
