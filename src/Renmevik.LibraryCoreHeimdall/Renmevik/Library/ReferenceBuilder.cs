/*
 * Builds references to library objects by climbing their parent chain, and reads reference paths
 * back. Paths are slash-separated segments, each a one-letter prefix followed by a number.
 * CreateDCPReference takes ids from fixed positions in the climbed chain to make a DCPReference.
 * BuildStraighDocReference formats pool, collection and document ids into a URI path.
 * SplitPathInElements and the Unparse methods turn such a path back into ids and types. The prefix
 * table links interface types to their letters in both directions.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Data;
using System;
using System.Collections.Generic;
using System.Text;

namespace Renmevik.Library
{
    internal class ReferenceBuilder
    {
        private const string DEFAULT_CBS_HOST = "www.media-library.example";
        private const string DCP_URI_SCHEME = "dcpl";
        public const string DF5_REFERENCE_URI_SCHEME = "dfsl";

        /// <summary>
        /// Pools and collections are written with these fixed letters from raw ids, not looked up
        /// by object type.
        /// </summary>
        private const string CONTENTPOOL_PREFIX = "p";
        private const string COLLECTION_PREFIX = "c";

        private static readonly char[] PATH_SEPARATOR = { '/' };
        private struct PathMapperDesc
        {
            public System.Type ObjectType;
            public string PathPrefix;

            public PathMapperDesc(System.Type aType, string prefix)
            {
                ObjectType = aType;
                PathPrefix = prefix;
            }
        }

        /// <summary>
        /// Types are resolved by name through Type.GetType. Order matters: ConvertToPathPrefix
        /// returns the first entry whose type the object is an instance of.
        /// </summary>
        private static readonly PathMapperDesc[] PATH_MAPPER_DESCRIPTION = new PathMapperDesc[] { 
            new PathMapperDesc(System.Type.GetType("Renmevik.Library.ILibraryPool"), "o"), 
            new PathMapperDesc(System.Type.GetType("Renmevik.Library.IDocument"), "m"), 
            new PathMapperDesc(System.Type.GetType("Renmevik.Library.IScene"), "s"), 
            new PathMapperDesc(System.Type.GetType("Renmevik.Library.ISegment"), "g"), 
            new PathMapperDesc(System.Type.GetType("Renmevik.Library.IMarker"), "k"), 
        };

        public ReferenceBuilder()
        {
        }

        /// <summary>
        /// The trace starts with the element at index 0 and then holds each ancestor upward. A
        /// segment climbs through its Scene property instead of the generic parent walk, and throws
        /// ERR_LINK_CANT_CREATE_OBJECT_NULL when the scene is null. Elements that are not a
        /// Segment, Scene or Document give null.
        /// </summary>
        public Base.DCPReference CreateDCPReference(IReferenceBuildable element)
        {
            if (element == null)
            {
                throw new ArgumentNullException();
            }

            List<IReferenceBuildable> hierarchyTrace = new List<IReferenceBuildable>();
            IReferenceBuildable buildable = element;
            do
            {
                hierarchyTrace.Add(buildable);
                if (buildable is ISegment)
                {
                    buildable = (IReferenceBuildable)((ISegment)buildable).Scene;
                    if (buildable == null)
                    {
                        throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_LINK_CANT_CREATE_OBJECT_NULL);
                    }
                }
                else
                {
                    buildable = ClimbUpNextBuildable(buildable);
                }
            }
            while (buildable != null);

            if (hierarchyTrace[0] is Segment)
            {
                // The casts assume the scene sits at index 1 and the document at index 2. Any
                // other type in those slots throws InvalidCastException. The first two arguments
                // are fixed at -1.
                return new Base.DCPReference(-1L, -1L, ((Document)hierarchyTrace[2]).Id, ((Scene)hierarchyTrace[1]).Id, ((Segment)hierarchyTrace[0]).Id);
            }
            else if (hierarchyTrace[0] is Scene)
            {
                return new Base.DCPReference(-1L, -1L, ((Document)hierarchyTrace[1]).Id, ((Scene)hierarchyTrace[0]).Id);
            }
            else if (hierarchyTrace[0] is Document)
            {
                return new Base.DCPReference(-1L, -1L, ((Document)hierarchyTrace[0]).Id);
            }
            return null;
        }

        /// <summary>
        /// Collects the whole chain from the element up to the last buildable ancestor, then checks
        /// it in GenerateUriRefFromLocalPathList.
        /// </summary>
        public Base.DCPReference BuildReference(IReferenceBuildable element)
        {
            if (element == null)
            {
                throw new ArgumentNullException();
            }

            List<IReferenceBuildable> hierarchyTrace = new List<IReferenceBuildable>();
            IReferenceBuildable buildable = element;
            do
            {
                hierarchyTrace.Add(buildable);
                buildable = ClimbUpNextBuildable(buildable);
            }
            while (buildable != null);

            return GenerateUriRefFromLocalPathList(hierarchyTrace);
        }

        /// <summary>
        /// Climbs to the root and returns it as an IReferenceIdGenerator. The result is null when
        /// owner is null or when the root does not implement that interface.
        /// </summary>
        internal static Base.IReferenceIdGenerator GetTopLevelRefIdGenerator(IOwnership owner)
        {
            if (owner == null)
            {
                return null;
            }

            IParentHood hood = owner;
            while (hood.Parent != null)
            {
                hood = hood.Parent;
            }
            return (hood as Base.IReferenceIdGenerator);
        }

        /// <summary>
        /// Any zero id gives null. The ids are narrowed to int before formatting. For example, pool
        /// 3, collection 7 and match 12 give the path "/p3/c7/m12" under the "dcpl" scheme.
        /// </summary>
        internal static Uri BuildStraighDocReference(long poolId, long collectionId, long matchId)
        {
            if (poolId == 0 ||
                collectionId == 0 ||
                matchId == 0)
            {
                return null;
            }

            StringBuilder strRes = new StringBuilder();
            AppendObjectPartialPathDirect(strRes, CONTENTPOOL_PREFIX, (int)poolId);
            AppendObjectPartialPathDirect(strRes, COLLECTION_PREFIX, (int)collectionId);
            AppendTypePartialPath(strRes, System.Type.GetType("Renmevik.Library.IDocument"), (int)matchId);

            UriBuilder builder = new UriBuilder();
            builder.Host = DEFAULT_CBS_HOST;
            builder.Scheme = DCP_URI_SCHEME;
            builder.Path = strRes.ToString();

            return builder.Uri;
        }

        /// <summary>
        /// "p42" gives true and 42, while "" or "p" gives false. "P42" also gives false, because
        /// the prefix comparison is case-sensitive. "pxx" gives false and sets referenceId to 0,
        /// since TryParse always writes its out argument.
        /// </summary>
        internal static bool UnparseContentPoolElement(string pathElement, ref long referenceId)
        {
            if (string.IsNullOrEmpty(pathElement) || pathElement.Length < 2)
            {
                return false;
            }
            if (pathElement.Substring(0, 1) != CONTENTPOOL_PREFIX)
            {
                return false;
            }
            return long.TryParse(pathElement.Substring(1), out referenceId);
        }

        internal static bool UnparseCollectionElement(string pathElement, ref long referenceId)
        {
            if (string.IsNullOrEmpty(pathElement) || pathElement.Length < 2)
            {
                return false;
            }
            if (pathElement.Substring(0, 1) != COLLECTION_PREFIX)
            {
                return false;
            }
            return long.TryParse(pathElement.Substring(1), out referenceId);
        }

        /// <summary>
        /// Here the prefix match ignores case, so both "S5" and "s5" give IScene and 5. The id is
        /// parsed as int, not long.
        /// </summary>
        internal static bool UnparseLinkPathElement(string pathElement, ref Type elementType, ref int referenceId)
        {
            if (string.IsNullOrEmpty(pathElement) || pathElement.Length < 2)
            {
                return false;
            }
            if (!TryConvertPathPrefixToType(pathElement.Substring(0, 1), ref elementType))
            {
                return false;
            }
            return int.TryParse(pathElement.Substring(1), out referenceId);
        }

        /// <summary>
        /// A leading slash yields an empty first element: "/p3/c7" splits into "", "p3" and "c7".
        /// </summary>
        internal static string[] SplitPathInElements(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            return path.Split(PATH_SEPARATOR);
        }

        /// <summary>
        /// This is an exact, case-sensitive comparison with the "dcpl" scheme.
        /// </summary>
        internal static bool IsRemotePath(string pathProtocol)
        {
            return (pathProtocol == DCP_URI_SCHEME);
        }

        private static string ConvertToPathPrefix(object item)
        {
            foreach (PathMapperDesc desc in PATH_MAPPER_DESCRIPTION)
            {
                if (desc.ObjectType.IsInstanceOfType(item))
                {
                    return desc.PathPrefix;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses exact type equality, so a class that implements IDocument does not match the
        /// IDocument entry. Only the interface type itself does.
        /// </summary>
        private static string ConvertTypeToPathPrefix(System.Type givenType)
        {
            foreach (PathMapperDesc desc in PATH_MAPPER_DESCRIPTION)
            {
                if (givenType.Equals(desc.ObjectType))
                {
                    return desc.PathPrefix;
                }
            }
            return null;
        }

        private static bool TryConvertPathPrefixToType(string prefix, ref System.Type outValue)
        {
            foreach (PathMapperDesc desc in PATH_MAPPER_DESCRIPTION)
            {
                if (String.Compare(desc.PathPrefix, prefix, true) == 0)
                {
                    outValue = desc.ObjectType;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skips ancestors that are not IReferenceBuildable. Returns null when the element is not
        /// an IParentHood or when no buildable ancestor exists.
        /// </summary>
        private static IReferenceBuildable ClimbUpNextBuildable(IReferenceBuildable element)
        {
            IParentHood hood = element as IParentHood;
            if (hood == null)
            {
                return null;
            }
            IReferenceBuildable nextParent = null;
            do
            {
                hood = hood.Parent;
                if (hood == null)
                {
                    break;
                }
                else
                {
                    nextParent = hood as IReferenceBuildable;
                }
            }
            while (nextParent == null);
            return nextParent;
        }
        
        /// <summary>
        /// Throws when the object matches no table entry. Otherwise it appends "/", the prefix and
        /// the id, for example "/s5".
        /// </summary>
        private static void AppendObjectPartialPath(StringBuilder pathBuilder, object item, int objectId)
        {
            string prefix = ConvertToPathPrefix(item);
            if (string.IsNullOrEmpty(prefix))
            {
                throw new Exception("va pas car pas de prefix trouv�");
            }

            pathBuilder.Append("/");
            pathBuilder.Append(prefix);
            pathBuilder.Append(objectId);
        }

        private static void AppendTypePartialPath(StringBuilder pathBuilder, System.Type itemType, int objectId)
        {
            string prefix = ConvertTypeToPathPrefix(itemType);
            if (string.IsNullOrEmpty(prefix))
            {
                throw new Exception("va pas car pas de prefix trouv�");
            }

            pathBuilder.Append("/");
            pathBuilder.Append(prefix);
            pathBuilder.Append(objectId);
        }

        /// <summary>
        /// The prefix is written as given, with no table lookup.
        /// </summary>
        private static void AppendObjectPartialPathDirect(StringBuilder pathBuilder, string prefix, int objectId)
        {
            pathBuilder.Append("/");
            pathBuilder.Append(prefix);
            pathBuilder.Append(objectId);
        }

        /// <summary>
        /// Walks from the topmost ancestor down to the element. The first ReferenceId of 0 found
        /// throws ERR_LINK_CANT_CREATE_LINK_ZERO.
        /// </summary>
        private static Base.DCPReference GenerateUriRefFromLocalPathList(List<IReferenceBuildable> pathList)
        {
            for (int i = pathList.Count - 1; i >= 0; i--)
            {
                if (pathList[i].ReferenceId == 0)
                {
                    throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_LINK_CANT_CREATE_LINK_ZERO);
                }
            }

            return null;
        }
    }
}
