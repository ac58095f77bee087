/*
 * Parses and holds absolute URIs with the dcpl scheme whose path is a chain of up to six prefixed
 * numeric ids, such as /p12/c3/m7, each level nested under the previous one. The string and Uri
 * constructors and TryCreate run ValidatePath, a character state machine, and keep the deepest
 * level reached as Kind and the element count as PathLength. TryCreate returns null instead of
 * throwing, and CreateFromDCPReference maps a reference's ids onto DCPUriBuilder calls. The copy
 * constructor and the (string, KindEnum, int) constructor take kind and length as given, without
 * parsing.
 */
using System;
using Renmevik.Library.Base;

namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// DCP URI to identify a DCP unit by its URI (mirroring a DCP Reference)
    /// </summary>
    public class DCPUri : Uri
    {
        // DCP stands for DataCoreProcessingServices

        #region Constants

        public const string DCP_URI_SCHEME = "dcpl"; // lower case required

        #endregion
        #region Public types

        /// <summary>
        /// Levels in path order, numbered 1 to 6, with path prefixes p, c, m, s, g and k; for a
        /// validated URI the numeric value equals PathLength, since /p1/c2 has Kind Collection (2)
        /// and length 2.
        /// </summary>
        public enum KindEnum
        {
            ContentPool = 1, // first one for Kind+1
            Collection,
            Match,
            Scene,
            Segment,
            Marker,
        };

        #endregion
        #region Constructors

        /// <summary>
        /// Checks scheme and path through the checking protected constructor and throws
        /// ArgumentException if either fails.
        /// </summary>
        public DCPUri(string uri) : this(uri, true)
        {
        }

        /// <summary>
        /// Builds on the given Uri through the base (Uri, string) constructor with an empty
        /// relative part, then applies the same scheme and path checks as the string constructor,
        /// filling m_kind and m_length from ValidatePath.
        /// </summary>
        public DCPUri(Uri uri) : base(uri, string.Empty)
        {
            if (Scheme != DCP_URI_SCHEME)
                throw new ArgumentException("Bad Scheme for the provided URI");
            if (!ValidatePath(this.LocalPath, out m_kind, out m_length, null))
                throw new ArgumentException("Bad Path for the provided URI");
        }

        /// <summary>
        /// Reuses the source's already computed kind and length instead of parsing the path again.
        /// </summary>
        public DCPUri(DCPUri uri) : base(uri, string.Empty)
        {
            m_kind = uri.m_kind;
            m_length = uri.m_length;
        }

        #endregion
        #region Success-Failure constructor

        /// <summary>
        /// Returns null rather than throwing when the string is not an absolute URI, has another
        /// scheme or fails ValidatePath; on success it builds through the non-checking constructor
        /// and sets kind and length from this parse, so the path is parsed only once.
        /// </summary>
        public static DCPUri TryCreate(string uri)
        {
            Uri u;
            if (!Uri.TryCreate(uri, UriKind.Absolute, out u))
                return null;
            if (u.Scheme != DCP_URI_SCHEME)
                return null;
            KindEnum kind;
            int length;
            return ValidatePath(u.LocalPath, out kind, out length, null)
                              ? new DCPUri(uri, false) { m_kind = kind, m_length = length }
                              : null;
        }

        #endregion
        #region DCPRef factory

        /// <summary>
        /// Picks the deepest non-zero id, testing segment, scene, match and collection in turn, and
        /// otherwise builds a content pool URI; for example SegmentId 0 with SceneId 4 yields a
        /// scene URI from the pool, collection, match and scene ids.
        /// </summary>
        public static DCPUri CreateFromDCPReference(DCPReference reference)
        {
            if (reference == null)
                throw new ArgumentNullException("ref parameter is null in DCPUri.CreateFromDCPReference()");

            return
                reference.MarkerId != 0 // is a precise marker ?
                    ? throw new NotImplementedException()
                    : reference.SegmentId != 0
                          ? DCPUriBuilder.CreateSegmentUri(reference.PoolId, reference.CollectionId, reference.MatchId, reference.SceneId, reference.SegmentId)
                          : reference.SceneId != 0
                                ? DCPUriBuilder.CreateSceneUri(reference.PoolId, reference.CollectionId, reference.MatchId, reference.SceneId)
                                : reference.MatchId != 0
                                      ? DCPUriBuilder.CreateMatchUri(reference.PoolId, reference.CollectionId, reference.MatchId)
                                      : reference.CollectionId != 0
                                            ? DCPUriBuilder.CreateCollectionUri(reference.PoolId, reference.CollectionId)
                                            : DCPUriBuilder.CreateContentPoolUri(reference.PoolId);
        }

        #endregion

        public KindEnum Kind { get { return m_kind; } }
        public int PathLength { get { return m_length; } }

        /// <summary>
        /// Takes kind and length as given and does no scheme or path check, so the caller must keep
        /// them consistent with the path.
        /// </summary>
        public DCPUri(string uri, KindEnum kind, int length) : base(uri)
        {
            m_kind = kind;
            m_length = length;
        }

        #region Constructor cross KindEnum type

        /// <summary>
        /// With withCheck false nothing is validated and m_kind and m_length keep their defaults,
        /// so the caller has to set them, as TryCreate does in its object initializer.
        /// </summary>
        protected DCPUri(string uri, bool withCheck) : base(uri)
        {
            if (withCheck) // only if it's the public constructor
            {
                if (Scheme != DCP_URI_SCHEME)
                    throw new ArgumentException("Bad Scheme for the provided URI");
                if (!ValidatePath(this.LocalPath, out m_kind, out m_length, null))
                    throw new ArgumentException("Bad Path for the provided URI");
            }
        }

        #endregion
        #region URI path validator

        /// <summary>
        /// Receives each parsed element as a zero-based position, its numeric id and its level.
        /// </summary>
        protected delegate void StoreParsedItemDelegate(int elementIndex, long id, KindEnum kind);

        /// <param name="storeParsedItem">Can be null to avoid id collection</param>
        protected static bool ValidatePath(string path, out KindEnum kind, out int length, StoreParsedItemDelegate storeParsedItem)
        {
            // Scans the path once: a separator ('/' or '_'), the prefix letter of the next
            // expected level, then one or more digits, with levels in order from content pool to
            // marker and the path ending inside a digit run. Tracing /p12/c3: the pool element
            // yields id 12, the '/' ends it, c3 runs to the end, so kind is Collection, length 2,
            // and storeParsedItem gets (0, 12, ContentPool) then (1, 3, Collection). An empty
            // path, a trailing separator, a skipped level or a wrong letter returns false.
            ParserStateEnum state = ParserStateEnum.Before;
            KindEnum kindInner = KindEnum.ContentPool;
            kind = KindEnum.ContentPool;
            length = 0;

            long id = 0;
            int elementIndex = 0;
            int charIndex = 0;
            while (charIndex < path.Length)
            {
                switch (state)
                {
#region Before
                    case ParserStateEnum.Before:
                        // Each element starts with one separator; elementIndex counts elements, so
                        // at the end it is the path length.
                        if (path[charIndex] == '/' || path[charIndex] == '_')
                        {
                            state = ParserStateEnum.Prefix;
                            charIndex++;
                            elementIndex++;
                        }
                        else
                            return false;
                        break;
#endregion
#region Prefix
                    case ParserStateEnum.Prefix:
                        switch (kindInner)
                        {
                            case KindEnum.ContentPool:
                                if (path[charIndex] == 'p')
                                {
                                    state = ParserStateEnum.BodyFirst;
                                    charIndex++;
                                }
                                break;
                            case KindEnum.Collection:
                                if (path[charIndex] == 'c')
                                {
                                    state = ParserStateEnum.BodyFirst;
                                    charIndex++;
                                }
                                break;
                            case KindEnum.Match:
                                if (path[charIndex] == 'm')
                                {
                                    state = ParserStateEnum.BodyFirst;
                                    charIndex++;
                                }
                                break;
                            case KindEnum.Scene:
                                if (path[charIndex] == 's')
                                {
                                    state = ParserStateEnum.BodyFirst;
                                    charIndex++;
                                }
                                break;
                            case KindEnum.Segment:
                                if (path[charIndex] == 'g')
                                {
                                    state = ParserStateEnum.BodyFirst;
                                    charIndex++;
                                }
                                break;
                            case KindEnum.Marker:
                                if (path[charIndex] == 'k')
                                {
                                    state = ParserStateEnum.BodyFirst;
                                    charIndex++;
                                }
                                break;
                            default:
                                return false;
                        }
                        // State still Prefix means the character was not the letter of the
                        // expected level, such as 'm' where 'c' belongs.
                        if (state == ParserStateEnum.Prefix) // unexpected prefix
                            return false;
                        break;
#endregion
#region BodyFirst
                    case ParserStateEnum.BodyFirst:
                        if (!char.IsDigit(path[charIndex]))
                            return false;
                        else
                        {
                            if (storeParsedItem != null)
                            {
                                // The id is only accumulated when a callback wants it; validation
                                // alone needs just the digit test.
                                id = Convert.ToInt64(path[charIndex]) - '0';
                            }
                            state = ParserStateEnum.Body;
                            charIndex++;
                        }
                        break;
#endregion
#region Body
                    case ParserStateEnum.Body:
                        // A non-digit closes the element without consuming the character, so the
                        // Before state sees it next and requires it to be a separator.
                        if (!char.IsDigit(path[charIndex])) // end of field
                        {
                            state = ParserStateEnum.Before;
                            if (storeParsedItem != null)
                            {
                                storeParsedItem(elementIndex - 1, id, kindInner);
                            }
                            // Moves the expected level one step deeper; the marker is the last
                            // level, so any character after its digits makes the path invalid.
                            if (kindInner == KindEnum.ContentPool)
                                kindInner = KindEnum.Collection;
                            else if (kindInner == KindEnum.Collection)
                                kindInner = KindEnum.Match;
                            else if (kindInner == KindEnum.Match)
                                kindInner = KindEnum.Scene;
                            else if (kindInner == KindEnum.Scene)
                                kindInner = KindEnum.Segment;
                            else if (kindInner == KindEnum.Segment)
                                kindInner = KindEnum.Marker;
                            else if (kindInner == KindEnum.Marker) // last element?
                                return false;
                        }
                        else
                        {
                            if (storeParsedItem != null)
                            {
                                id = (id*10) + ( Convert.ToInt64(path[charIndex]) - '0');
                            }
                            charIndex++;
                        }
                        break;
#endregion
#region Final reporting
                    default:
                        return false;
#endregion
                }
            }
            // The last element has no trailing separator, so it is reported here; ending in any
            // other state means a missing prefix or digits.
            if (state == ParserStateEnum.Body) // check if this was the last element
            {
                kind = kindInner;
                length = elementIndex;
                if (storeParsedItem != null)
                {
                    storeParsedItem(elementIndex - 1, id, kindInner);
                }
            }
            else
                return false;
            return true;
        }

        #endregion

        #region Private type

        /// <summary>
        /// Before expects a separator, Prefix the level letter, BodyFirst the required first digit,
        /// and Body more digits or the end of the element.
        /// </summary>
        private enum ParserStateEnum
        {
            Before = 0,
            Prefix = 1,
            BodyFirst = 2,
            Body = 3,
        }

        #endregion

        #region Member variables

        private KindEnum m_kind;
        private int m_length;

        #endregion
    }
}
