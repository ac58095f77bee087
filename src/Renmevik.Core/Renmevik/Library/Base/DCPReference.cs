/*
 * Represents a reference into a hierarchy of content: a content pool, then a collection, then a
 * document that is either a match or a tagging template, then scene, segment and marker,
 * optionally ending in a textual comment or a position. A document is stored as a 16-byte DocRef
 * that holds either a numeric id or, for portable references, a GUID. Each property setter checks
 * that the levels above it are non-zero and clears every level below it, so a reference is built
 * top-down. ToPathStringForm writes a compact letter-tagged path that TryParsePath reads back; the
 * string and Uri constructors parse through it. Equality, the == operator and sorting all go
 * through one lexicographic CompareTo, and the Is*, Kind, ParentOf and IsParentOf members walk the
 * same levels.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// DCPReference class. Implements reference to renmevik content structure elements
    ///  
    /// </summary>
    [DataContract]
    public class DCPReference : IComparable,IComparable<DCPReference>, IReadOnlyDCPReference
    {
        /// <summary>
        /// -1 marks "no position". The MatchId and TaggingTemplateId getters also return it for
        /// portable references, so a non-zero test on those getters still sees a document.
        /// </summary>
        public const long UndefinedPosition = -1;
        /// <summary>
        /// Used for the pool id, and also for the collection id, when a parsed path has no "p" or
        /// "c" element, and by the tagging-template factories. ToPathStringForm leaves out the p
        /// and c parts when they hold this value.
        /// </summary>
        public const long LocalPoolId = -1;
        
        /// <summary>
        /// Same value as LocalPoolId, so once stored the two cannot be told apart. The GUID
        /// constructor uses it for the collection of a portable reference.
        /// </summary>
        public const long NoCollection = -1;

        //-------------------------------------------
        // MEMBERS
        // !!! Everytime you change a member,
        // do not forget to update InitializeMembers method !!!

        private long m_poolId;

        private long m_collectionId;
        
        /// <summary>
        /// Holds the numeric id of a match or tagging template when m_isPortable is false, and its
        /// GUID when m_isPortable is true.
        /// </summary>
        private DocRef m_matchId;
        
        private long m_sceneId;
        
        private long m_segmentId;
        
        private long m_markerId;

        private long m_textualCommentId;

        /// <summary>
        /// Every constructor relies on this initializer rather than setting the position itself;
        /// the parser restores the same default through InitializeMembers.
        /// </summary>
        private long m_position = UndefinedPosition;

        /// <summary>
        /// Selects the GUID view of m_matchId. It also adds the "u" prefix in paths and the "
        /// (relative)" suffix in ToString.
        /// </summary>
        private bool m_isPortable = false;

        /// <summary>
        /// When true, m_matchId names a tagging template. MatchId then reads 0, CompareTo stops
        /// after the document level, and paths use "a" instead of "m".
        /// </summary>
        private bool m_isTaggingTemplate = false;

        /// <summary>
        /// Explicit layout lays the 16-byte Guid over the two longs. Writing uuid overwrites both
        /// id and id2, while writing id alone changes only the first eight bytes of the GUID;
        /// DocRefAreEqual compares the two longs and so covers both views.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct DocRef {
            [FieldOffset(0)] public Int64 id;
            [FieldOffset(8)] public Int64 id2;
            [FieldOffset(0)] public Guid uuid;
        };
        //-------------------------------------------
        // OPERATORS
        public override bool Equals(object obj)
        {
            // CompareTo(object) returns 1 for null or for any object that is not a DCPReference,
            // so those are never equal to this reference.
            return CompareTo(obj) == 0;
        }

        public bool Equals(DCPReference other)
        {
            if (other == (DCPReference)null)
            {
                return false;
            }
            return CompareTo(other) == 0;
        }
        /// <summary>
        /// Multiplies the non-zero ids from the pool downward, stops at the first level that is
        /// zero, and truncates the 64-bit product to int. Example: pool 2, collection 3, match 5,
        /// no scene gives 2*3*5 = 30. The tagging-template flag is not part of the product.
        /// </summary>
        public override int GetHashCode()
        {
            
            // a simple implementation.
            Int64 m = m_poolId;
            if (m_collectionId == 0)
                return (int)m;
            m *= m_collectionId;
            if (m_matchId.id == 0)
                return (int)m;
            m *= m_matchId.id;
            
            // A portable document also multiplies in the upper eight bytes of its GUID; the lower
            // eight bytes are already in m_matchId.id.
            if (m_isPortable)
                m *= m_matchId.id2;
            
            if (m_sceneId == 0)
            {
                if (m_textualCommentId != 0)
                {
                    m *= m_textualCommentId;
                }
                return (int)m;
            }
            m *= m_sceneId;
            if (m_segmentId == 0)
            {
                // A position is used only when it is defined and non-zero: 0 would zero the whole
                // product, and -1 would only flip its sign.
                if ((m_position != UndefinedPosition) && (m_position != 0))
                {
                    m *= m_position;
                }
                if (m_textualCommentId != 0)
                {
                    m *= m_textualCommentId;
                }
                return (int)m;
            }
            m *= m_segmentId;
            if (m_markerId == 0)
            {
                if ((m_position != UndefinedPosition) && (m_position != 0))
                {
                    m *= m_position;
                }
                if (m_textualCommentId != 0)
                {
                    m *= m_textualCommentId;
                }
                return (int)m;
            }
            m *= m_markerId;
            if (m_textualCommentId != 0)
            {
                m *= m_textualCommentId;
            }
            return (int)m;
            
        }

        /// <summary>
        /// returns true if two reference point to the same thing.
        /// if position matters (otherwise markers compare with scenes or comments compose wrongly, then m_position MUST be able to be compared either is 0 or UndefinedPosition
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator == (DCPReference a, DCPReference b)
        {
            // True when both sides are the same instance or both are null. The (object) casts
            // below avoid calling this operator again.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Value equality is exactly CompareTo == 0. This includes the case where a collection
            // of 0 matches a collection of NoCollection.
            return (a.CompareTo(b) == 0);
        }

        public static bool operator !=(DCPReference a, DCPReference b)
        {
            return !(a == b);
        }
        //-------------------------------------------

        public override string ToString()
        {
            // Builds a comma-separated description from the top level down. Example: pool 4,
            // collection 2, match 9, scene 1 gives "ContentPoolId = 4, CollectionId = 2, MatchId =
            // 9, SceneId = 1". A pool equal to LocalPoolId is left out, and nothing below the pool
            // is written when the collection is 0.
            StringBuilder sb = new StringBuilder();
            if (m_poolId != LocalPoolId)
                sb.AppendFormat("ContentPoolId = {0}", m_poolId);
            if (m_collectionId != 0)
            {
                if (m_poolId != LocalPoolId)
                    sb.Append(", ");

                // A collection of -1 (LocalPoolId or NoCollection) is not printed, but the levels
                // beneath it still are.
                if (m_collectionId != LocalPoolId)
                    sb.AppendFormat("CollectionId = {0}", m_collectionId);
          
                if (m_isPortable || m_matchId.id != 0)
                {
                    if (m_collectionId != LocalPoolId)
                        sb.Append(", ");
                    // A tagging template prints only its id or GUID; the scene branch below is
                    // skipped for it.
                    sb.Append(m_isTaggingTemplate ? "TaggingTemplateId" : "MatchId");
                    if (m_isPortable)
                    {
                        // The "N" format gives 32 hex digits with no hyphens, the same form used
                        // in paths.
                        sb.AppendFormat(" = {0}", m_matchId.uuid.ToString("N"));
                    }
                    else
                    {
                        sb.AppendFormat(" = {0}", m_matchId.id);
                    }
                    if (!m_isTaggingTemplate)
                    {
                        if (m_sceneId == 0)
                        {
                            ToStringCommentOrPosition(sb);
                        }
                        else
                        {
                            sb.AppendFormat(", SceneId = {0}", m_sceneId);
                            if (m_segmentId == 0)
                            {
                                ToStringCommentOrPosition(sb);
                            }
                            else
                            {
                                sb.AppendFormat(", SegmentId = {0}", m_segmentId);
                                if (m_markerId == 0)
                                {
                                    ToStringCommentOrPosition(sb);
                                }
                                else
                                {
                                    sb.AppendFormat(", MarkerId = {0}", m_markerId);
                                    ToStringCommentOrPosition(sb);
                                }
                            }
                        }
                        
                    }
                }
            }
            if(m_isPortable )
                sb.Append(" (relative)");
            return sb.ToString();
        }

        #region method
        /// <summary>
        /// Copies every field, including both flags, into an existing instance. m_matchId is a
        /// struct, so its 16 bytes are copied by value. Throws if target is null.
        /// </summary>
        public void DeepCopyTo(DCPReference target)
        {
            if (target == (DCPReference)null)
            {
                throw new ArgumentNullException("target parameter is null");
            }
            target.m_collectionId = this.m_collectionId;
            target.m_markerId = this.m_markerId;
            target.m_poolId = this.m_poolId;
            target.m_matchId = this.m_matchId;
            target.m_position = this.m_position;
            target.m_segmentId = this.m_segmentId;
            target.m_textualCommentId = this.m_textualCommentId;
            target.m_sceneId = this.m_sceneId;
            target.m_isPortable = m_isPortable;
            target.m_isTaggingTemplate = m_isTaggingTemplate;
        }

        #endregion
        //-------------------------------------------

        #region Constructors

        /// <summary>
        /// Creates a null reference
        /// </summary>
        public DCPReference()
        {
            // m_position initialized at its declaration
        }

        /// <summary>
        /// A pool id of 0 means "no pool" and is rejected. Negative ids, including LocalPoolId, are
        /// accepted.
        /// </summary>
        public DCPReference(long poolId)
        {
            if (poolId == 0)
            {
                throw new ArgumentException("pooldId cannot be 0");
            }

            this.m_poolId = poolId;
            // m_position initialized at its declaration
        }

        public DCPReference(long poolId, long collectionId)
        {
            if (poolId == 0 || collectionId == 0)
            {
                throw new ArgumentException("arguments cannot be 0");
            }
            this.m_poolId = poolId;
            this.m_collectionId = collectionId;
            // m_position initialized at its declaration
        }

        /// <summary>
        /// Creates a non-portable match reference; 0 in any argument throws.
        /// </summary>
        public DCPReference(long poolId, long collectionId, long docId)
        {
            if (poolId == 0 || collectionId == 0 || docId == 0)
            {
                throw new ArgumentException("arguments cannot be 0");
            }
            this.m_poolId = poolId;
            this.m_collectionId = collectionId;
            this.m_matchId.id = docId;
            // m_position initialized at its declaration
        }

        /// <summary>
        /// Creates a portable match reference from a GUID and up to three ids, taken in order as
        /// scene, segment and marker. Pool becomes LocalPoolId and collection NoCollection, so both
        /// are non-zero for the Is* checks. Example: (g, 3, 7) gives scene 3, segment 7, marker 0.
        /// </summary>
        public DCPReference(Guid docUuid, params long[] others)
        {
            if (others.Length > 3)
            {
                throw new ArgumentException("too many parameters");
            }
            if (docUuid == Guid.Empty)
            {
                throw new ArgumentException("no guid specified for document");
            }
            m_isPortable = true;
            m_poolId = LocalPoolId;
            m_collectionId = NoCollection;
            m_matchId.uuid = docUuid;
            if (others.Length >= 1)
            {
                // Unlike the numeric constructors, which reject only 0, this constructor also
                // rejects negative ids.
                if (others[0] <= 0) throw new ArgumentException("scene id <= 0");
                m_sceneId = others[0];
            }
            if (others.Length >= 2)
            {
                if (others[1] <= 0) throw new ArgumentException("segment id <= 0");
                m_segmentId = others[1];
            }
            if (others.Length == 3)
            {
                if (others[2] <= 0) throw new ArgumentException("marker id <= 0");
                m_markerId = others[2];
            }
        }


        public DCPReference(long poolId, long collectionId, long docId, long  sceneId)
        {
            if (poolId == 0 || collectionId == 0 || docId == 0 || sceneId == 0)
            {
                throw new ArgumentException("arguments cannot be 0");
            }
            this.m_poolId = poolId;
            this.m_collectionId = collectionId;
            this.m_matchId.id = docId;
            this.m_sceneId = sceneId;
            // m_position initialized at its declaration
        }

        public DCPReference(long poolId, long collectionId, long docId, long sceneId, long  segmentId)
        {
            if (poolId == 0 || collectionId == 0 || docId == 0 || sceneId == 0 || segmentId == 0)
            {
                throw new ArgumentException("arguments cannot be 0");
            }
            this.m_poolId = poolId;
            this.m_collectionId = collectionId;
            this.m_matchId.id = docId;
            this.m_sceneId = sceneId;
            this.m_segmentId = segmentId;
            // m_position initialized at its declaration
        }

        public DCPReference(long poolId, long collectionId, long docId, long sceneId, long segmentId, long  markerId)
        {
            if (poolId == 0 || collectionId == 0 || docId == 0 || sceneId == 0 || segmentId == 0 || markerId == 0)
            {
                throw new ArgumentException("arguments cannot be 0");
            }
            this.m_poolId = poolId;
            this.m_collectionId = collectionId;
            this.m_matchId.id = docId;
            this.m_sceneId = sceneId;
            this.m_segmentId = segmentId;
            this.m_markerId = markerId;
            // m_position initialized at its declaration
        }

        /// <summary>
        /// Deep copy constructor
        /// <param name="other">cannot be null</param>
        /// </summary>
        public DCPReference(DCPReference other)
        {
            // Copies the same fields as DeepCopyTo, but throws ArgumentException instead of
            // ArgumentNullException.
            if (other == (DCPReference)null)
            {
                throw new System.ArgumentException("other cannot be null");
            }
            this.m_poolId = other.m_poolId;
            this.m_collectionId = other.m_collectionId;
            this.m_matchId = other.m_matchId;
            this.m_sceneId = other.m_sceneId;
            this.m_segmentId = other.m_segmentId;
            this.m_markerId = other.m_markerId;
            this.m_textualCommentId = other.m_textualCommentId;
            this.m_position = other.m_position;
            this.m_isPortable = other.m_isPortable;
            this.m_isTaggingTemplate = other.m_isTaggingTemplate;
        }

        /// <summary>
        /// Build a DCP reference from a string in the path format.
        /// </summary>
        /// <param name="pathStringForm"> A string formated as defined in ReferenceToPath</param>
        public DCPReference(string pathStringForm)
        {
            // TryParsePath writes the fields in place, and the constructor throws on any path it
            // rejects.
            if (!TryParsePath(pathStringForm))
            {
                throw new ArgumentException(string.Format("Invalid path string form: \"{0}\"", pathStringForm));
            }
        }

        public DCPReference(Uri uri)
        {
            // Only the Uri's LocalPath is parsed; a leading '/' is skipped by TryParsePath.
            if (!TryParsePath(uri.LocalPath))
            {
                throw new ArgumentException(string.Format("Invalid uri: local path is not a DCP reference path\"{0}\"", uri.LocalPath));
            }
        }

        /// <summary>
        /// Builds a tagging template reference.
        /// <param name="ttUuid">the uuid of the tagging template</param>
        /// </summary>
        public static DCPReference CreateTaggingTemplateReference(Guid ttUuid)
        {
            // Sets fields directly instead of going through setters. The TaggingTemplateUuid
            // setter needs a non-zero pool and collection, and the PoolId and CollectionId setters
            // clear deeper fields.
            var r = new DCPReference();
            // we don't set it to zero as it means no pool is being referenced;
            r.m_poolId = DCPReference.LocalPoolId;
            r.m_collectionId = DCPReference.LocalPoolId;
            r.m_matchId.uuid = ttUuid;
            r.m_isPortable = true;
            r.m_isTaggingTemplate = true;
            return r;
        }

        /// <summary>
        /// Creates a tagging template reference for the local content pool
        /// </summary>
        /// <param name="id">the content id of the template</param>
        public static DCPReference CreateTaggingTemplateReferenceForLocalId(int id)
        {
            var r = new DCPReference();
            // we don't set it to zero as it means no pool is being referenced;
            r.m_poolId = DCPReference.LocalPoolId;
            r.m_collectionId = DCPReference.LocalPoolId;
            // The int id is widened to long. id2 keeps its default of 0 on the new instance.
            r.m_matchId.id = id;
            r.m_isPortable = false;
            r.m_isTaggingTemplate = true;
            return r;
        }
        #endregion

        //-------------------------------------------

        #region Properties

        public bool IsPool
        {
            get
            {
                // A reference from the tagging-template factories has collection -1, so it is not
                // a pool.
                return (PoolId != 0 && CollectionId == 0);
            }
        }
      
        public bool IsCollection
        {
            get
            {
                // Leaving out NoCollection keeps portable references, whose collection is -1, from
                // being seen as collections.
                return (PoolId != 0 && CollectionId != 0 && CollectionId != NoCollection && MatchId == 0 && TaggingTemplateId == 0);
            }
        }

        public bool IsMatch
        {
            get
            {
                // MatchId reads -1 for portable matches, so they count here, and 0 for tagging
                // templates, so those never count.
                return (PoolId != 0 && CollectionId != 0 && MatchId != 0 && SceneId == 0);
            }
        }

        public bool IsTaggingTemplate
        {
            get
            {
                // TaggingTemplateId reads -1 for portable templates and the numeric id otherwise,
                // so both forms pass.
                return (PoolId != 0 && CollectionId != 0 && TaggingTemplateId != 0);
            }
        }

        public bool IsScene
        {
            get
            {
                return (PoolId != 0 && CollectionId != 0 && MatchId != 0 && SceneId != 0 && SegmentId == 0);
            }
        }

        public bool IsSegment
        {
            get
            {
                return (PoolId != 0 && CollectionId != 0 && MatchId != 0 && SceneId != 0 && SegmentId != 0 && MarkerId == 0);
            }
        }

        public bool IsMarker
        {
            get
            {
                return (PoolId != 0 && CollectionId != 0 && MatchId != 0 && SceneId != 0 && SegmentId != 0 && MarkerId != 0);
            }
        }

        public bool IsPortable
        {
            get { return m_isPortable; }
        }

        #endregion
        //-------------------------------------------
        #region Path Builder / Parser

        #region static constants path marks
        // Arbitrarily chosen. 
        // We use '/' as the first separator to make the output look like a standard path.
        // However, alternative separators will be accepted while parsing.
        private const char PATH_SEPARATOR_1 = '/';
        /// <summary>
        /// While parsing, one '/' or '_' is allowed before each element. A single leading '/' is
        /// also skipped at the start.
        /// </summary>
        private const char PATH_SEPARATOR_2 = '_'; 
        #endregion

        /// <summary>
        /// Returns a string representing the 'path' of the reference.
        /// </summary>
        ///  <return>Use format "c7m43s11g2k5t1"  when DCPReference is assigned markerid and textcomp id. (e.g., "_c7_m43_s11_g2_k5_t1"). 
        ///  In other case, "c7m43s11g2k5" when DCPReference is assigned only markerid. (e.g., "_c7_m43_s11_g2_k5"). 
        ///  "c7m43s11t1" when DCPReference is assigned only textcomp id. (e.g., "_c7_m43_s11_t1"). 
        ///  "c7m43s11g2" when DCPReference is assigned only position (e.g., "_c7_m43_s11_g2") and so on
        ///  When ContentPool and Collection ids are both undefined, the path string has the following form:
        ///  "m43" (legacy DCP reference). 
        ///  leading "_" is discarded if ContentPool and Collection ids are both undefined. (e.g., "m43"). 
        ///  the legacy DCPReference "m43" is still supported.
        /// </return>
        public string ToPathStringForm()
        {
            // Chooses a format from the deepest non-zero level (marker, segment, scene, document,
            // collection, pool), then from whether a comment or position follows, then from
            // whether pool and collection hold LocalPoolId, in which case their p and c parts are
            // left out. Example: pool 4, collection 2, match 9, scene 1, segment 3, position 120
            // gives "p4c2m9s1g3i120". No separators are written.
            string matchIdStr = null;
            // A portable document becomes "u" followed by 32 hex digits. When the id is 0 and the
            // reference is not portable, matchIdStr stays null and formats as empty.
            if (m_isPortable)
                matchIdStr = "u" + m_matchId.uuid.ToString("N");
            else if (m_matchId.id != 0)
                matchIdStr = m_matchId.id.ToString();

            // The marker branch writes a trailing comment but never a position, since the Position
            // setter refuses a position once a marker is set.
            if (m_markerId != 0)
            {
                if (m_textualCommentId == 0)
                {
                    // The c part is left out only when the pool is local too. With a non-local
                    // pool, a collection of -1 is written as "c-1", which TryParseNumber reads
                    // back through its sign handling.
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            // For a reference from the GUID constructor (pool and collection both
                            // -1), this gives a form such as "mu<32 hex>s3g7k2".
                            return string.Format("m{0}s{1}g{2}k{3}", matchIdStr, m_sceneId, m_segmentId, m_markerId);
                        }
                        return string.Format("c{0}m{1}s{2}g{3}k{4}", m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_markerId);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}g{4}k{5}", m_poolId, m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_markerId);
                }
                else
                {
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}s{1}g{2}k{3}t{4}", matchIdStr, m_sceneId, m_segmentId, m_markerId, m_textualCommentId);
                        }
                        return string.Format("c{0}m{1}s{2}g{3}k{4}t{5}", m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_markerId, m_textualCommentId);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}g{4}k{5}t{6}", m_poolId, m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_markerId, m_textualCommentId);
                }
            }

            if (m_segmentId != 0)
            {
                if (m_textualCommentId != 0)
                {
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}s{1}g{2}t{3}", matchIdStr, m_sceneId, m_segmentId, m_textualCommentId);
                        }
                        return string.Format("c{0}m{1}s{2}g{3}t{4}", m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_textualCommentId);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}g{4}t{5}", m_poolId, m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_textualCommentId);
                }

                // A comment takes precedence over a position. A position of 0 is defined and is
                // written as "i0".
                if (m_position != UndefinedPosition)
                {
                    if (m_poolId == LocalPoolId)
                    {

                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}s{1}g{2}i{3}", matchIdStr, m_sceneId, m_segmentId, m_position);
                        }
                        return string.Format("c{0}m{1}s{2}g{3}i{4}", m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_position);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}g{4}i{5}", m_poolId, m_collectionId, matchIdStr, m_sceneId, m_segmentId, m_position);
                }
                else
                {
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}s{1}g{2}", matchIdStr, m_sceneId, m_segmentId);
                        }
                        return string.Format("c{0}m{1}s{2}g{3}", m_collectionId, matchIdStr, m_sceneId, m_segmentId);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}g{4}", m_poolId, m_collectionId, matchIdStr, m_sceneId, m_segmentId);

                }

            }

            if (m_sceneId != 0)
            {
                if (m_textualCommentId != 0)
                {
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}s{1}t{2}", matchIdStr, m_sceneId, m_textualCommentId);
                        }
                        return string.Format("c{0}m{1}s{2}t{3}", m_collectionId, matchIdStr, m_sceneId, m_textualCommentId);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}t{4}", m_poolId, m_collectionId, matchIdStr, m_sceneId, m_textualCommentId);
                }

                if (m_position != UndefinedPosition)
                {
                    if (m_poolId == LocalPoolId)
                    {

                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}s{1}i{2}", matchIdStr, m_sceneId, m_position);
                        }
                        return string.Format("c{0}m{1}s{2}i{3}", m_collectionId, matchIdStr, m_sceneId, m_position);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}i{4}", m_poolId, m_collectionId, matchIdStr, m_sceneId, m_position);
                }
                else
                {
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}s{1}", matchIdStr, m_sceneId);
                        }
                        return string.Format("c{0}m{1}s{2}", m_collectionId, matchIdStr, m_sceneId);
                    }
                    return string.Format("p{0}c{1}m{2}s{3}", m_poolId, m_collectionId, matchIdStr, m_sceneId);

                }
            }

            // The getters are used here so that portable documents, which read -1, count as
            // present. A tagging template is written with "a" and never takes a comment.
            if (MatchId != 0 || TaggingTemplateId != 0)
            {
                if (!m_isTaggingTemplate && m_textualCommentId != 0)
                {
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format("m{0}t{1}", matchIdStr, m_textualCommentId);
                        }
                        return string.Format("c{0}m{1}t{2}", m_collectionId, matchIdStr, m_textualCommentId);
                    }
                    return string.Format("p{0}c{1}m{2}t{3}", m_poolId, m_collectionId, matchIdStr, m_textualCommentId);
                }
                else
                {
                    if (m_poolId == LocalPoolId)
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format(m_isTaggingTemplate ? "a{0}" : "m{0}", matchIdStr);
                        }
                        return string.Format(m_isTaggingTemplate ? "c{0}a{1}" : "c{0}m{1}", m_collectionId, matchIdStr);
                    }
                    else
                    {
                        if (m_collectionId == LocalPoolId)
                        {
                            return string.Format(m_isTaggingTemplate ? "p{0}a{1}" : "p{0}m{1}", m_poolId, matchIdStr);
                        }
                        return string.Format(m_isTaggingTemplate ? "p{0}c{1}a{2}" : "p{0}c{1}m{2}", m_poolId, m_collectionId, matchIdStr);
                    }
                }
            }

            // Collection-only reference; a -1 collection falls through to the pool case.
            if (m_collectionId != 0 && m_collectionId != LocalPoolId)
            {
                if (m_poolId == LocalPoolId)
                {
                    if (m_collectionId == LocalPoolId)
                    {
                        return "";
                    }
                    return string.Format("c{0}", m_collectionId);
                }
                return string.Format("p{0}c{1}", m_poolId, m_collectionId);
            }

            // A local pool with nothing below it gives "", which TryParsePath turns back into a
            // LocalPoolId reference.
            if (m_poolId == LocalPoolId)
            {
                return "";
            }
            return string.Format("p{0}", m_poolId);
        }

        /// <summary>
        /// Try to build a reference from a path.
        /// </summary>
        /// <param name="pathStringForm">A string formated as defined in ReferenceToPath</param>
        public bool TryCreateFromPathStringForm(string pathStringForm)
        {
            // Unlike TryParsePath, which maps "" to a local pool reference, this method throws on
            // null or empty input. If parsing fails, the instance keeps whatever fields were read
            // before the failure.
            if (string.IsNullOrEmpty(pathStringForm))
                throw new ArgumentException("pathStringForm cannot be null or empty");

            return TryParsePath(pathStringForm);
        }
        #endregion
        //-------------------------------------------
        #region Navigation/Extraction

        public KindEnum Kind
        {
            // The deepest non-zero level decides the kind, checked from marker upward. A reference
            // with every field zero or -1 falls back to ContentPool. StaticPlayList is never
            // returned here.
            get
            {
                if (m_markerId != 0)
                {
                    return KindEnum.Marker;
                }
                if (m_segmentId != 0)
                {
                    return KindEnum.Segment;
                }
                if (m_sceneId != 0)
                {
                    return KindEnum.Scene;
                }
                if (MatchId != 0)
                {
                    return KindEnum.Match;
                }
                if (TaggingTemplateId != 0)
                {
                    return KindEnum.TaggingTemplate;
                }
                // A -1 collection is treated as absent, so such a reference with no document
                // reports ContentPool.
                if (m_collectionId != 0 && m_collectionId != NoCollection)
                {
                    return KindEnum.Collection;
                }
                return KindEnum.ContentPool;
            }
        }

        public enum KindEnum
        {
            ContentPool = 1,

            Collection = 2,

            Match = 3,

            Scene = 4,

            Segment = 5,

            Marker = 6,

            TaggingTemplate = 7,

            StaticPlayList = 8
        }

        /// <summary>
        /// Id of the pool.
        /// Can be LocalPoolId for non portable references.
        /// </summary>
        [DataMember(Order = 1)]
        public long PoolId
        {
            // Setting the pool resets every deeper field and both flags. A reference built through
            // properties therefore sets PoolId first, then CollectionId, then the document, scene,
            // segment and marker, because each setter clears the levels beneath it; setting
            // SceneId after SegmentId drops the segment. The DataMember Order values follow that
            // same top-down order.
            get { return m_poolId; }
            set
            {
                m_poolId = value;
                m_collectionId = 0;
                m_matchId.uuid =  Guid.Empty;
                m_segmentId = 0;
                m_sceneId = 0;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
                m_isPortable = false;
                m_isTaggingTemplate = false;
            }
        }

        /// <summary>
        /// Id of the collection.
        /// Can be NoCollection for non portable references.
        /// </summary>
        [DataMember(Order = 2)]
        public long CollectionId
        {
            get { return m_collectionId; }
            set
            {
                // The collection may be set to 0 at any time. A non-zero value needs a pool;
                // m_isTaggingTemplate is kept unchanged.
                if (value != 0 && m_poolId == 0)
                {
                    throw new InvalidOperationException("PoolId  must not be equal to 0");
                }
                m_collectionId = value;
                // Assigning Guid.Empty zeroes both id and id2 through the overlapping layout.
                m_matchId.uuid = Guid.Empty;
                m_sceneId = 0;
                m_segmentId = 0;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
                m_isPortable = false;
            }
        }

        /// <summary>
        /// Id of the match.
        /// Can be 0 to indicate the absence of a match.
        /// </summary>
        [DataMember(Order = 3)]
        public long MatchId
        {
            get
            {
                // Reads 0 for a tagging template, -1 for a portable match, and the numeric id
                // otherwise. Callers can therefore test "!= 0" for the presence of a match in
                // either form.
                if(m_isTaggingTemplate)
                {
                    return 0;
                }
                if(m_isPortable)
                {
                    return UndefinedPosition;
                }
                return m_matchId.id;
            }
            set
            {
                // 0 is accepted without checks and gives a collection-level reference. id2 is
                // cleared because it may still hold the upper half of a previous GUID.
                if (value != 0)
                {
                    if (m_poolId == 0 || m_collectionId == 0)
                    {
                        throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
                    }
                } 
                m_matchId.id = value;
                m_matchId.id2 = 0;
                m_sceneId = 0;
                m_segmentId= 0;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
                m_isPortable = false;
                m_isTaggingTemplate = false;
            }
        }

        public Guid MatchUuid
        {
            // Empty unless the reference is a portable match.
            get
            {
                if (m_isTaggingTemplate)
                {
                    return Guid.Empty;
                }
                if (!m_isPortable)
                {
                    return Guid.Empty;
                }
                return m_matchId.uuid;
            }
            set
            {
                // Setting a GUID switches the reference to the portable form. A non-zero pool and
                // collection are still required.
                if (value != Guid.Empty)
                {
                    if (m_poolId == 0 || m_collectionId == 0)
                    {
                        throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
                    }
                }
                m_matchId.uuid = value;
                m_sceneId = 0;
                m_segmentId = 0;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
                m_isPortable = true;
                m_isTaggingTemplate = false;
            }
        }

        /// <summary>
        /// Tagging template portable identifier.
        /// </summary>
        public long TaggingTemplateId
        {
            // Reads 0 unless the reference is a tagging template, then -1 if it is portable and
            // the numeric id if not.
            get
            {
                if (!m_isTaggingTemplate)
                {
                    return 0;
                }
                if (!m_isPortable)
                {
                    return m_matchId.id;
                }
                return UndefinedPosition;
            }
            set
            {
                if (value != 0)
                {
                    if (m_poolId == 0 || m_collectionId == 0)
                    {
                        throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
                    }
                }
                m_matchId.id = value;
                m_matchId.id2 = 0;
                m_sceneId = 0;
                m_segmentId = 0;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
                m_isPortable = false;
                m_isTaggingTemplate = true;
            }
        }

        /// <summary>
        /// Tagging template portable identifier.
        /// </summary>
        public Guid TaggingTemplateUuid
        {
            get
            {
                if (!m_isTaggingTemplate)
                {
                    return Guid.Empty;
                }
                if (!m_isPortable)
                {
                    return Guid.Empty;
                }
                return m_matchId.uuid;
            }
            // Switches to a portable tagging template. Scene and the levels below are cleared, as
            // with the other document setters.
            set
            {
                if (value != Guid.Empty)
                {
                    if (m_poolId == 0 || m_collectionId == 0)
                    {
                        throw new InvalidOperationException("PoolId and CollectionId must not be equal to 0");
                    }
                }
                m_matchId.uuid = value;
                m_sceneId = 0;
                m_segmentId = 0;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
                m_isPortable = true;
                m_isTaggingTemplate = true;
            }
        }

        /// <summary>
        /// Id of the scene.
        /// Can be 0 to indicate the absence of a scene.
        /// </summary>
        [DataMember(Order = 4)]
        public long SceneId
        {
            get { return m_sceneId; }
            set
            {
                // The MatchId getter is used, so a portable match (-1) passes. Tagging templates
                // are refused even when the value is 0.
                if (value != 0)
                {
                    if (m_poolId == 0 || m_collectionId == 0 || MatchId == 0)
                    {
                        throw new InvalidOperationException("PoolId, CollectionId or MatchId must not be equal to 0");
                    }
                }
                if(m_isTaggingTemplate)
                {
                    throw new InvalidOperationException("Cannot set SceneId on a TaggingTemplate reference");
                }

                m_sceneId = value;
                m_segmentId = 0;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
            }
        }

        /// <summary>
        /// Id of the segment.
        /// Can be 0 to indicate the absence of a segment.
        /// </summary>
        [DataMember(Order = 5)]
        public long SegmentId
        {
            get { return m_segmentId; }
            set
            {
                // A segment needs a scene; setting it clears the marker, position and comment.
                if (value != 0)
                {
                    if (m_poolId == 0 || m_collectionId == 0 || MatchId == 0 || m_sceneId == 0)
                    {
                        throw new InvalidOperationException("PoolId, CollectionId, MatchId and SceneId must not be equal to 0");
                    }
                }

                m_segmentId = value;
                m_markerId = 0;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
            }
        }

        /// <summary>
        /// Id of the marker.
        /// Can be 0 to indicate the absence of a marker.
        /// </summary>
        [DataMember(Order = 6)]
        public long MarkerId
        {
            get { return m_markerId; }
            set
            {
                if (value != 0)
                {
                    if (m_poolId == 0 || m_collectionId == 0 || MatchId == 0 || m_sceneId == 0 || m_segmentId == 0)
                    {
                        throw new InvalidOperationException("PoolId, CollectionId, MatchId, SceneId and SegmentId must not be equal to 0");
                    }
                }
                m_markerId = value;
                m_position = UndefinedPosition;
                m_textualCommentId = 0;
            }
        }

        /// <summary>
        /// Id of the textual comment.
        /// Can be 0 or an undefined position.
        /// </summary>
        [DataMember(Order = 7)]
        public long TextualCommentId
        {
            get { return m_textualCommentId; }
            set
            {
                // A comment may be set at match, scene, segment or marker level without clearing
                // those levels. It clears the position, as the path form has room for only one of
                // them.
                if (value != 0)
                {
                    if (m_poolId == 0 || m_collectionId == 0 || MatchId == 0)
                    {
                        throw new InvalidOperationException("TextualCommentId can only be set on valid Match, Scene, Segment or Marker path");
                    }
                }

                m_textualCommentId = value;
                m_position = UndefinedPosition;
            }
        }

        /// <summary>
        /// Position from the beginning of the video.
        /// Can be 0 or an undefined position.
        /// </summary>
        [DataMember(Order = 8)]
        public long Position
        {
            get { return m_position; }
            set
            {
                // A position is allowed at match, scene or segment level but not on a marker,
                // matching the path grammar, where no "i" follows "k".
                if (value != UndefinedPosition)
                {
                    if (m_poolId == 0 || m_collectionId == 0 || MatchId == 0 || m_markerId != 0)
                    {
                        throw new InvalidOperationException("Position can only be set on valid Match, Scene, Segment path");
                    }
                }

                // Position and comment are mutually exclusive. The comment setter clears the
                // position and a defined position clears the comment, which matches the path form,
                // where only one of "t" or "i" can follow.
                m_position = value;
                if (value != UndefinedPosition)
                {
                    m_textualCommentId = 0;
                }
            }
        }

        /// <summary>
        /// Extract a new reference to this content pool.
        /// </summary>
        public DCPReference PoolOf()
        {
            // Throws ArgumentException when PoolId is 0, because that constructor rejects 0.
            return new DCPReference(PoolId);
        }

        /// <summary>
        /// Extract a new reference to this collection.
        /// </summary>
        public DCPReference CollectionOf()
        {
            // Throws when either id is 0. A -1 collection, as on factory tagging templates, is
            // accepted.
            return new DCPReference(PoolId, CollectionId);
        }

        /// <summary>
        /// Extract a new reference to this match.
        /// Takes care of match portability.
        /// </summary>
        public DCPReference MatchOf()
        {
            // MatchId is 0 both when there is no document and for tagging templates, so both
            // return null.
            if (MatchId == 0)
            {
                return null;
            }

            if(m_isPortable)
            {
                // The GUID constructor sets pool and collection to LocalPoolId and NoCollection;
                // the pool and collection of this reference are not carried over.
                return new DCPReference(m_matchId.uuid);
            }
            return new DCPReference(PoolId, CollectionId, MatchId);
        }

        /// <summary>
        /// Extract a new reference to this scene.
        /// Takes care of match portability.
        /// </summary>
        public DCPReference SceneOf()
        {
            if (m_isPortable)
            {
                // Both constructors reject a scene of 0 (the GUID one also negatives), so calling
                // this above scene level throws ArgumentException.
                return new DCPReference(m_matchId.uuid, SceneId);
            }
            return new DCPReference(PoolId, CollectionId, MatchId, SceneId);
        }

        /// <summary>
        /// Extract a new reference to this segment.
        /// Takes care of match portability.
        /// </summary>
        public DCPReference SegmentOf()
        {
            if (m_isPortable)
            {
                return new DCPReference(m_matchId.uuid, SceneId, SegmentId);
            }
            return new DCPReference(PoolId, CollectionId, MatchId, SceneId, SegmentId);
        }

        /// <summary>
        /// Extract a new reference to this parent element.
        /// Takes care of match portability.
        /// </summary>
        public DCPReference ParentOf()
        {
            // The checks run from the top level down. Example: a portable scene reference has
            // collection NoCollection, so its parent is MatchOf, whose parent in turn is PoolOf
            // with pool -1.
            if (IsPool)
            {
                //There is no hierarchy above pool.
                return null;
            }
            if (IsCollection)
            {
                return PoolOf();
            }
            if (IsMatch || IsTaggingTemplate)
            {
                // A project tagging template is a child of the CollectionRef
                if (m_collectionId != NoCollection)
                {
                    return CollectionOf();
                }
                // A local tagging template is a child of the ContentPoolRef.
                return PoolOf();
            }
            if (IsScene)
            {
                return MatchOf();
            }
            if (IsSegment)
            {
                return SceneOf();
            }
            if (IsMarker)
            {
                return SegmentOf();
            }
            // Reached, for example, by a reference whose pool is 0, which matches none of the
            // predicates above.
            throw new InvalidOperationException("ParentOf() unexpected state");
        }
        
        #endregion
        //-------------------------------------------
        #region comparison functions

        /// <summary>
        /// return -1, 0, 1 as per strcmp rule
        /// <param name="obj"></param>
        /// </summary>
        public int CompareTo(object obj)
        {
            // Null or a non-DCPReference gives 1, so this reference sorts after them.
            DCPReference otherRef = obj as DCPReference;
            //If a NULL Reference is smaller than any other Reference, then any null reference will be smaller than all other references
            if (otherRef == (DCPReference)null)
            {
                return 1;
            }
            return CompareTo(otherRef);
            
        }

        /// <summary>
        /// Compares level by level: pool, collection (0 and NoCollection count as equal),
        /// tagging-template flag, portable flag, document (GUID or numeric id), then scene,
        /// segment, marker, comment and position. The first difference decides. Tagging templates
        /// stop after the document. Non-portable references sort before portable ones, because
        /// false &lt; true.
        /// </summary>
        public int CompareTo(DCPReference other)
        {
            if (other == (DCPReference)null)
            {
                return 1;
            }
            //if param is 0 but not m_pool then param it is less
            //if param is not 0 but m_polId is 0, then m_poolId is less
            int cmp = this.m_poolId.CompareTo(other.m_poolId);
            if (cmp != 0) return cmp;

            cmp = this.m_collectionId.CompareTo(other.m_collectionId);
            if ((m_collectionId == NoCollection && other.m_collectionId == 0)
                 || (m_collectionId == 0 && other.m_collectionId == NoCollection))
            {
                cmp = 0; // because Pool ref (CollectionId == 0) must be == to other collection-able ref with CollectionId == NoCollection
            }
            if (cmp != 0) return cmp;

            cmp = m_isTaggingTemplate.CompareTo(other.IsTaggingTemplate);
            if (cmp != 0) return cmp;

            cmp = m_isPortable.CompareTo(other.m_isPortable);
            if (cmp != 0) return cmp;

            if (m_isPortable)
            {
                cmp = m_matchId.uuid.CompareTo(other.m_matchId.uuid);
            }
            else
            {
                // Only the low eight bytes are compared for numeric documents; the setters keep
                // id2 at 0 in that form.
                cmp = m_matchId.id.CompareTo(other.m_matchId.id);
            }
            if (cmp != 0) return cmp;

            // Scene and deeper fields are not compared for tagging templates; those fields stay 0
            // through the setters anyway.
            if (m_isTaggingTemplate)
                return cmp;

            cmp = this.m_sceneId.CompareTo(other.m_sceneId);
            if (cmp != 0) return cmp;

            cmp = this.m_segmentId.CompareTo(other.m_segmentId);
            if (cmp != 0) return cmp;

            cmp = this.m_markerId.CompareTo(other.m_markerId);
            if (cmp != 0) return cmp;

            cmp = this.m_textualCommentId.CompareTo(other.m_textualCommentId);
            if (cmp != 0) return cmp;

            // An undefined position (-1) sorts before any position of 0 or more.
            return this.m_position.CompareTo(other.m_position);
        }

        public bool ReferToSamePool(DCPReference otherRef)
        {
            // A pool of 0 never matches, even against another reference whose pool is also 0.
            return (m_poolId != 0 && m_poolId == otherRef.m_poolId);
        }

        public bool ReferToSameCollection(DCPReference otherRef)
        {
            return (CollectionId != 0 && m_collectionId == otherRef.m_collectionId);
        }

        /// <summary>
        /// <para> when 'inSameCollection' is true --> both references must have exactly the same member IDs values</para>
        /// <para> when 'inSameCollection' is false  --> both references need to have only the same match ID</para>
        /// </summary>
        /// <param name="otherRef"></param>
        /// <param name="inSameCollection"></param>
        /// <returns></returns>
        public bool ReferToSameMatch(DCPReference otherRef, bool inSameCollection)
        {
            if (inSameCollection)
            {
                // The raw DocRef is compared, so the portable and tagging-template flags are not
                // checked. For a portable reference, m_matchId.id is the first eight bytes of the
                // GUID.
                return (m_collectionId != 0 && m_matchId.id != 0 && DocRefAreEqual(m_matchId,  otherRef.m_matchId) && m_collectionId == otherRef.m_collectionId);
            }

            return (m_matchId.id != 0 && DocRefAreEqual(m_matchId, otherRef.m_matchId));
        }

        /// <summary>
        /// Generate a collection reference by copying the current pool and collection IDs.
        /// </summary>
        /// <returns></returns>
        public DCPReference ExtractCollectionRef()
        {
            // Unlike CollectionOf, this rejects 0 and NoCollection up front with
            // InvalidOperationException.
            if (CollectionId == 0 || CollectionId == NoCollection)
            {
                throw new InvalidOperationException("cannot extract a collection when collection id is invalid");
            }
            return new DCPReference(m_poolId, m_collectionId);
        }

        public bool HasMatchRef
        {
            get
            {
                // Portable matches read -1 and count as present; tagging templates read 0 and do
                // not.
                return (this.MatchId != 0);
            }
        }

        public bool HasTaggingTemplateRef
        {
            get
            {
                return (this.TaggingTemplateId != 0);
            }
        }

        /// <summary>
        /// Strict ancestry: equal references return false, and the pools must match. A pool
        /// reference (collection 0) is parent of every reference in that pool with a non-zero
        /// collection. A match or scene reference is parent of deeper references in the same
        /// document and scene. At segment level and below the result is false.
        /// </summary>
        public bool IsParentOf(DCPReference other)
        {
            if (other == (DCPReference)null)
            {
                return false; // not parent parent of null
            }
            if (m_poolId != other.m_poolId)
            {
                return false;
            }
            // Any non-zero collection counts here, including NoCollection on portable references
            // in the same pool.
            if (CollectionId == 0 && other.CollectionId != 0)
            {
                return true;
            }
            if (CollectionId != other.CollectionId)
            {
                return false;
            }
            // MatchId is non-zero for both numeric and portable matches, so both take this branch,
            // and the DocRef bytes then have to match exactly.
            if (MatchId != 0)
                {
                if (other.TaggingTemplateId != 0 || other.MatchId == 0)
                    {
                    return false;
                    }
                if (!DocRefAreEqual(m_matchId, other.m_matchId))
                    {
                        return false;
                    }
                    if (SceneId == 0 && other.SceneId != 0)
                    {
                        return true;
                    }
                    if (SceneId != other.SceneId)
                    {
                        return false;
                    }
                    // A scene is parent of any segment or marker under it, because only the
                    // segment id is checked for presence.
                    if (SegmentId == 0 && other.SegmentId != 0)
                    {
                        return true;
                    }
                    return false;
                }
            // this is neither the contentpool nor the collection, but a doc or template has no child
            if (TaggingTemplateId != 0)
                {
                    return false;

                }
                // a collection is parent of any doc or template
             return other.MatchId != 0 || other.TaggingTemplateId != 0;
        }

        /// <summary>
        /// CompareTo(null) returns 1 and IsParentOf(null) returns false, so a null argument gives
        /// false.
        /// </summary>
        public bool IsEqualOrParentOf(DCPReference other)
        {
            if(CompareTo(other) == 0)
            {
                return true;
            }
            return IsParentOf(other);
        }
        #endregion
        //-------------------------------------------

        #region Private methods

        private static bool DocRefAreEqual(DocRef a, DocRef b)
        {
            // Comparing both longs covers the numeric view (id2 is 0) and the full 16-byte GUID
            // view.
            return a.id == b.id && a.id2 == b.id2;
        }

        /// <summary>
        /// Restores the state of a newly constructed instance, so a parse into a reused instance
        /// keeps no old levels.
        /// </summary>
        private void InitializeMembers()
        {
            m_poolId = 0;
            m_collectionId = 0;
            m_matchId.uuid = Guid.Empty;
            m_sceneId = 0;
            m_segmentId = 0;
            m_markerId = 0;
            m_textualCommentId = 0;
            m_position = UndefinedPosition;
            m_isPortable = false;
            m_isTaggingTemplate = false;
        }

        /// <summary>
        /// A comment wins over a position, in the same order as ToPathStringForm.
        /// </summary>
        private void ToStringCommentOrPosition(StringBuilder builder)
        {
            if (m_textualCommentId != 0)
            {
                builder.AppendFormat(", TextualCommentId = {0}", m_textualCommentId);
            }
            else if (m_position != UndefinedPosition)
            {
                builder.AppendFormat(", Position = {0}", m_position);
            }
        }


        /// <summary>
        /// Reads an optional '-' and then decimal digits, returning true if at least one digit was
        /// read. The index moves past everything consumed, even on failure: a lone '-' is consumed.
        /// Example: "-12k" from index 0 gives nbr -12 and index 3.
        /// </summary>
        private static bool TryParseNumber(string input, ref int index, out long nbr)
        {
            bool found = false;
            Int64 num = 0;
            int sign = 1;

            if (index < input.Length && (input[index] == '-'))
            {
                sign = -1;
                index++;
            }

            while (index < input.Length && char.IsDigit(input[index]))
            {
                found = true;
                num = num * 10 + (Convert.ToInt64(input[index]) - '0');
                index++;
            }
            nbr = num * sign;
            return found;
        }

        // returns 0 = nothing to parse, 1 = parsed a nubmer, 2 = parsed an uuid
        private static int TryParseUuidOrNbr(string input, ref int index, out long nbr, out Guid guid)
        {
            // Reads either a signed decimal number (returns 1) or 'u' followed by exactly 32 hex
            // digits in "N" form (returns 2). Any other character returns 0 and leaves index
            // unchanged.
            nbr = 0;
            guid = Guid.Empty;
            if (index >= input.Length)
            {
                return 0;
            }
            if (char.IsDigit(input[index]) || input[index] == '-')
            {
                int sign = 1;
                // Parse number
                if (input[index] == '-')
                {
                    sign = -1;
                    index++;
                }
                bool found = false;
                while (index < input.Length && char.IsDigit(input[index]))
                {
                    found = true;
                    nbr = nbr * 10 + (Convert.ToInt64(input[index]) - '0');
                    index++;
                }
                nbr *= sign;
                return found ? 1 : 0;
            }
            if(input[index] == 'u')
            {
                // The condition ensures the 32 characters after the 'u' exist, so Substring cannot
                // run past the end.
                if (index + 32 < input.Length) //'+32' because there are 32 hex chars in a Guid, and 'u' was already read
                {
                    if(Guid.TryParseExact(input.Substring(index + 1, 32), "N", out guid))
                    {
                        index += 32 + 1; //'+1' because of 'u'
                        return 2;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Skips one optional separator, requires pathMark, then reads a number or a GUID. The
        /// "index + 1" test refuses a mark that is the last character.
        /// </summary>
        private static int TryParseDocumentPathElement(string path, ref int index, char pathMark, ref long readId, ref Guid readUuid)
        {
            if (index >= path.Length)
            {
                return 0;
            }
            if (path[index] == PATH_SEPARATOR_1 || path[index] == PATH_SEPARATOR_2)
            {
                index++;
            }
            // index is advanced even when the mark does not match, so callers rewind to
            // startPathIndex after a 0 result.
            if (index + 1 >= path.Length || path[index++] != pathMark)
            {
                return 0;
            }
            return TryParseUuidOrNbr(path, ref index, out readId, out readUuid);
        }

        /// <summary>
        /// Same as TryParseDocumentPathElement, but only a signed number may follow the mark.
        /// </summary>
        private static bool TryParsePathElement(string path, ref int index, char pathMark, ref long readId)
        {
            if (index >= path.Length)
            {
                return false;
            }
            if (path[index] == PATH_SEPARATOR_1 || path[index] == PATH_SEPARATOR_2)
            {
                index++;
            }
            if (index >= path.Length || path[index++] != pathMark || !TryParseNumber(path, ref index, out readId))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Grammar: an optional leading '/', optional p, optional c, a required m (match) or a
        /// (template), then an optional ending of t, or s followed by an optional ending of t, i,
        /// or g, where g may be followed by t, i, or k, and k may be followed by t. Any characters
        /// left over make the parse fail. Example: "/p4_c2_m9_s1_g3_i120" gives pool 4, collection
        /// 2, match 9, scene 1, segment 3, position 120.
        /// </summary>
        private bool TryParsePath(string path)
        {
            InitializeMembers();
            if(path == null)
            {
                return false;
            }
            // Inverse of ToPathStringForm's "" for a bare local pool.
            if (path == "")
            {
                m_poolId = LocalPoolId;
                return true;
            }
            int i = 0;
            if (path[i] == PATH_SEPARATOR_1)
            {
                ++i;
            }
            int startPathIndex = i;
            if (TryParsePathElement(path, ref i, 'p', ref m_poolId))
            {
                // "p4" alone is a complete pool reference.
                if (i >= path.Length)
                {
                    return true;
                }
            }
            else
            {
                // A missing p element means the local pool, and the index is rewound so the same
                // characters are tried as a collection.
                m_poolId = LocalPoolId;
                i = startPathIndex;
            }
            startPathIndex = i;
            if (TryParsePathElement(path, ref i, 'c', ref m_collectionId))
            {
                if (i >= path.Length)
                {
                    return true;
                }
            }
            else
            {
                // A missing c element stores -1, the same value ToPathStringForm omits.
                m_collectionId = LocalPoolId;
                i = startPathIndex;
            }
            startPathIndex = i;
            // Both views of m_matchId are passed. A number fills id, and a GUID fills all 16 bytes
            // through uuid.
            int readType = TryParseDocumentPathElement(path, ref i, 'm', ref m_matchId.id, ref m_matchId.uuid);
            if (readType == 0)
            {
                i = startPathIndex;
                // With no "m", an "a" element is tried as a tagging template; a GUID makes it
                // portable. The result is returned straight away.
                readType = TryParseDocumentPathElement(path, ref i, 'a', ref m_matchId.id, ref m_matchId.uuid);
                if (readType != 0)
                {
                    m_isTaggingTemplate = true;
                    m_isPortable = (readType == 2);
                }
                return readType != 0;
            }
            m_isPortable = (readType == 2);
            if (i >= path.Length)
            {
                return true;
            }
            startPathIndex = i;
            // A comment right after the document ends the path; anything after it fails the parse.
            if (TryParsePathElement(path, ref i, 't', ref m_textualCommentId))
            {
                if (i >= path.Length)
                {
                    return true;
                }
                return false;
            }
            i = startPathIndex;
            if (!TryParsePathElement(path, ref i, 's', ref m_sceneId))
            {
                return false;
            }
            if (i >= path.Length)
            {
                return true;
            }
            startPathIndex = i;
            if (TryParsePathElement(path, ref i, 't', ref m_textualCommentId))
            {
                if (i >= path.Length)
                {
                    return true;
                }
                return false;
            }
            i = startPathIndex;
            startPathIndex = i;
            // A position directly under a scene ends the path.
            if (TryParsePathElement(path, ref i, 'i', ref m_position))
            {
                if (i >= path.Length)
                {
                    return true;
                }
                return false;
            }
            i = startPathIndex;
            if (!TryParsePathElement(path, ref i, 'g', ref m_segmentId))
            {
                return false;
            }
            if (i >= path.Length)
            {
                return true;
            }
            startPathIndex = i;
            if (TryParsePathElement(path, ref i, 't', ref m_textualCommentId))
            {
                if (i >= path.Length)
                {
                    return true;
                }
                return false;
            }
            i = startPathIndex;
            startPathIndex = i;
            if (TryParsePathElement(path, ref i, 'i', ref m_position))
            {
                if (i >= path.Length)
                {
                    return true;
                }
                return false;
            }
            i = startPathIndex;
            // A marker can only follow a segment.
            if (!TryParsePathElement(path, ref i, 'k', ref m_markerId))
            {
                return false;
            }
            if (i >= path.Length)
            {
                return true;
            }
            // Only a comment may follow a marker, and it must end the path.
            if (TryParsePathElement(path, ref i, 't', ref m_textualCommentId) && i >= path.Length)
            {
                return true;
            }
            return false;
        }

        #endregion
        //-------------------------------------------
    }
}
