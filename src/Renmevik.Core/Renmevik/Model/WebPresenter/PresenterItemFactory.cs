/*
 * Builds the in-memory presenter items (channels, collections, matches, scenes, segments, tagging
 * templates and static and smart playlists) that wrap content data or content references. Every
 * concrete creator follows the same steps: construct the concrete item, attach the shared
 * presenter context, then attach an extension from the extension factory only when the caller asks
 * for one and a factory is present. Two dispatch methods pick the creator, one from the flags on a
 * DCPReference and one from the runtime type of a ContentBase. Playlists get generated references
 * whose ids come from one static counter shared by every factory instance. A number of
 * IPresenterItemFactory members are not supported and always throw NotSupportedException.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using System;
using System.Collections.Generic;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// <para>
    /// Implementation of <see cref="IPresenterItemFactory"/>
    /// </para>
    /// </summary>
    public class PresenterItemFactory : ICommonPresenterItemFactory, IPresenterItemFactory
    {

        /// <summary>
        /// <para>
        /// Constructor
        /// </para>
        /// </summary>
        /// <param name="presenterItemExtensionFactory">
        /// <para>
        /// <see cref="IPresenterItem"/>'s extensions factory.
        /// Specified at construction are the required extension builder used dependency injection design pattern.
        /// </para>
        /// </param>
        /// <param name="presenterContext">
        /// <para>
        /// <see cref="IPresenterContext"/>
        /// </para>
        /// </param>
        /// <param name="configuration">
        /// <para>
        /// PresenterItemFactory's configuration.
        /// It expects a specific configuration for each PresenterItem derived class
        /// </para>
        /// </param>
        internal PresenterItemFactory(IPresenterItemExtensionFactory presenterItemExtensionFactory
            , IPresenterContext presenterContext
            , PresenterItemFactoryConfiguration configuration)
        {
            // No argument is checked here. A null configuration only shows up when a match, scene
            // or segment is created, because only those creators read its sub-configurations. A
            // null extension factory turns off extension creation, since every creator tests it
            // before use.
            _presenterItemExtensionFactory = presenterItemExtensionFactory;
            _presenterContext = presenterContext;
            _configuration = configuration;
        }


        #region ICommonPresenterItemFactory members

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItem CreatePresenterItem(DCPReference contentReference, bool bCreateExtension)
        {
            // Forwards with a null item context, so both overloads share one dispatch path and
            // behave the same on null or unsupported references.
            return CreatePresenterItem(contentReference, bCreateExtension, null);
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItem CreatePresenterItem(DCPReference contentReference, bool bCreateExtension, object itemContext)
        {
            // Stays null when the reference is null, so a null reference returns null instead of
            // throwing.
            IPresenterItem pi = null;
            if (contentReference != null)
            {
                // The flags are tested in this fixed order and the first true one decides the
                // type. A pool reference becomes a channel. Each branch calls an empty-item
                // creator, so the new item holds no basic data, only the reference assigned below.
                if (contentReference.IsPool)
                    pi = CreateChannel(bCreateExtension);
                else if (contentReference.IsCollection)
                    pi = CreateCollection(bCreateExtension);
                else if (contentReference.IsMatch)
                    pi = CreateMatch(bCreateExtension);
                else if (contentReference.IsScene)
                    pi = CreateScene(bCreateExtension);
                else if (contentReference.IsSegment)
                    pi = CreateSegment(bCreateExtension);
                else
                    throw new ArgumentException("Unsupported contentReference in PresenterItemFactory.CreatePresenterItem");

                // Runs only after a supported branch has built an item, because the unsupported
                // case has already thrown. This ties the empty item to the content it stands for.
                pi.ContentReference = contentReference;
            }

            // This is null only when contentReference was null.
            return pi;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItem CreatePresenterItem(ContentBase contentBase, bool bCreateExtension)
        {
            // Dispatch uses runtime type tests, and the first match wins. A null contentBase fails
            // every `is` test and ends in the ArgumentException below. Scenes, segments and
            // playlists are not handled here and also throw.
            IPresenterItem pi = null;
            if (contentBase is MatchBasic)
            {
                // The `as` cast cannot give null here because the `is` test just above already
                // confirmed the type. The same holds for each branch below.
                pi = CreateMatch(contentBase as MatchBasic, bCreateExtension);
            }
            else if (contentBase is CollectionBasic)
            {
                pi = CreateCollection(contentBase as CollectionBasic, bCreateExtension);
            }
            else if (contentBase is ChannelBasic)
            {
                pi = CreateChannel(contentBase as ChannelBasic, bCreateExtension);
            }
            else if (contentBase is TaggingTemplateBasic)
            {
                pi = CreateTaggingTemplate(contentBase as TaggingTemplateBasic, bCreateExtension);
            }
            else
                throw new ArgumentException("Cannot CreatePresenterItem for contentBase \n          different than match/collection/channel. Argument are misssing.");

            // Always non-null at this point, since every unmatched input has thrown.
            return pi;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemChannel CreateChannel(ChannelBasic channelBasic, bool bCreateExtension)
        {
            // Wraps the given channel data. Unlike matches, scenes and segments, channels take no
            // per-type configuration.
            PIChannel pic = new PIChannel(channelBasic);

            // The context is assigned before the extension is built, so the extension factory
            // receives an item whose context is already set.
            pic.PresenterContext = _presenterContext;

            // An extension is attached only when the caller asks for one and a factory exists.
            // Otherwise the item's Extension is left as the item's own default.
            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pic);
                pic.Extension = extension;
            }

            return pic;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemCollection CreateCollection(CollectionBasic collectionBasic, bool bCreateExtension)
        {
            // Builds the collection item from its basic data. Like channels, collections take no
            // per-type configuration.
            PICollection pic = new PICollection(collectionBasic);

            pic.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pic);
                pic.Extension = extension;
            }

            return pic;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemMatch CreateMatch(MatchBasic matchBasic, bool bCreateExtension)
        {
            // Matches are built with the match-specific part of the factory configuration. A null
            // configuration therefore fails here.
            PIMatch pim = new PIMatch(matchBasic, _configuration.MatchConfiguration);

            pim.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pim);
                pim.Extension = extension;
            }

            return pim;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemMatch CreateMatch(MatchBasic matchBasic, MatchExtended matchExtended, bool bCreateExtension)
        {
            // The match, including any extension, is fully built before MatchExtended is attached.
            // An extension factory that reads MatchExtended during creation would see it unset.
            // The PIMatch cast is sound because CreateMatch always builds a PIMatch.
            IPresenterItemMatch presenterCommonMatch = CreateMatch(matchBasic, bCreateExtension);
            (presenterCommonMatch as PIMatch).MatchExtended = matchExtended;
            return presenterCommonMatch;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemScene CreateScene(SceneBasic sceneBasic, long poolId, long collectionId, long matchId, bool bCreateExtension)
        {
            // The scene receives the pool, collection and match ids of its parent content along
            // with the scene-specific configuration.
            PIScene pis = new PIScene(sceneBasic, poolId, collectionId, matchId, _configuration.SceneConfiguration);

            pis.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pis);
                pis.Extension = extension;
            }

            return pis;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemSegment CreateSegment(SegmentBasic segmentBasic, long poolId, long collectionId, bool bCreateExtension)
        {
            // Segments carry their pool and collection ids but no match id, and use the
            // segment-specific configuration.
            PISegment pis = new PISegment(segmentBasic, poolId, collectionId, _configuration.SegmentConfiguration);

            pis.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pis);
                pis.Extension = extension;
            }

            return pis;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemTaggingTemplate CreateTaggingTemplate(TaggingTemplateBasic taggingTemplateBasic, bool bCreateExtension)
        {
            // Tagging templates take no configuration. Apart from that they follow the same
            // context-then-extension steps.
            PITaggingTemplate pis = new PITaggingTemplate(taggingTemplateBasic);

            pis.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pis);
                pis.Extension = extension;
            }

            return pis;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public IStaticPlaylist CreateStaticPlaylist(StaticPlaylistBasic staticPlaylistBasic, bool bCreateExtension)
        {
            // Static playlists wrap their basic data and are not backed by a caller-supplied
            // reference.
            var pis = new PIStaticPlaylist(staticPlaylistBasic);
            pis.PresenterContext = _presenterContext;
            // The reference uses the pool and collection of PlaylistBaseReference and takes its id
            // from the shared counter, which is post-decremented. The first playlist gets
            // -2000001000 and the next gets -2000001001.
            pis.ContentReference = new DCPReference(PlaylistBaseReference.PoolId, PlaylistBaseReference.CollectionId, g_nextPlaylistId--);
            // Every static playlist gets this same fixed display name.
            pis.Name = "Static Playlist";

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pis);
                pis.Extension = extension;
            }

            return pis;
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public ISmartPlaylist CreateSegmentSmartPlaylist(SearchContext searchContext, int totalItemsCount, int contentStartIndex, int itemsPerPage, bool bCreateExtension)
        {
            // Passing false marks segments as the target of the search, not whole documents.
            return CreateSmartPlaylist(false, searchContext, totalItemsCount, contentStartIndex, itemsPerPage, bCreateExtension);
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        public ISmartPlaylist CreateMatchSmartPlaylist(SearchContext searchContext, int totalItemsCount, int contentStartIndex, int itemsPerPage, bool bCreateExtension)
        {
            // Passing true marks documents (matches) as the target of the search.
            return CreateSmartPlaylist(true, searchContext, totalItemsCount, contentStartIndex, itemsPerPage, bCreateExtension);
        }

        /// <summary>
        /// <see cref="ICommonPresenterItemFactory"/>
        /// </summary>
        protected ISmartPlaylist CreateSmartPlaylist(bool documentIstarget, SearchContext searchContext, int totalItemsCount, int contentStartIndex, int itemsPerPage, bool bCreateExtension)
        {
            // The constructor takes the start index before the total count, which is the reverse
            // of this method's parameter order. Keep the arguments in this order if the call is
            // edited.
            var pis = new PISmartPlaylist(documentIstarget, searchContext, contentStartIndex, totalItemsCount );
            pis.PresenterContext = _presenterContext;
            // Shares the same counter as static playlists, so static and smart playlists never get
            // the same generated id from one counter value.
            pis.ContentReference = new DCPReference(PlaylistBaseReference.PoolId, PlaylistBaseReference.CollectionId, g_nextPlaylistId--);
            pis.Name = "Smart Playlist";
            // The page size is set after construction because the constructor does not take it.
            pis.ItemsPerPage = itemsPerPage;

            // An extension is built only after the reference, name and page size are set, so the
            // extension factory sees a fully described playlist.
            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pis);
                pis.Extension = extension;
            }

            return pis;
        }
        #endregion //ICommonPresenterItemFactory members

        #region IPresenterItemFactory members

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemMatch, string> DefaultNameSetterForPIMatch
        {
            // This and the other delegate properties below are plain auto-properties with no
            // default value. Each stays null until a caller assigns it.
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemMatch, bool> DefaultNameCheckerForPIMatch
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemScene, string> DefaultNameSetterForPIScene
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemScene, bool> DefaultNameCheckerForPIScene
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemSegment, string> DefaultNameSetterForPISegment
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemSegment, bool> DefaultNameCheckerForPISegment
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemTaggingTemplate, string> DefaultNameSetterForPITaggingTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public Func<IPresenterItemTaggingTemplate, bool> DefaultNameCheckerForPITaggingTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemExtensionFactory PresenterItemExtensionFactory
        {
            // Replacing the extension factory only affects items created afterwards. Setting it to
            // null turns off extensions even when callers pass true.
            get { return _presenterItemExtensionFactory; }
            set { _presenterItemExtensionFactory = value; }
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate, IEnumerable<long> collectionIds)
        {
            // Temporary matches are not supported by this factory. Each CreateTempMatch overload
            // throws, whatever its arguments.
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate, long collectionId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemScene CreateTempScene(bool bCreateExtension)
        {
            // Temporary scenes are not supported here. Only temporary segments can be created.
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public IPresenterItemSegment CreateTempSegment(bool bCreateExtension)
        {
            // Builds an empty segment through the plain creator, including its extension, and then
            // fills in its parts. The cast is sound because that creator always builds a
            // PISegment.
            var segmentPI = CreateSegment(bCreateExtension) as PISegment;
            // Fresh empty basic data, extended data and annotation list give the caller a
            // temporary segment whose parts are non-null objects ready to edit.
            segmentPI.SegmentBasic = new SegmentBasic();
            segmentPI.SegmentExtended = new SegmentExtended();
            segmentPI.AnnotationList = new TextualAnnotationList();

            return segmentPI;
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemCollection CreateTempCollection(bool bCreateExtension, string collectionName)
        {
            // Temporary collections and tagging templates are not supported and throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemTaggingTemplate CreateTempTaggingTemplate(bool bCreateExtension, string serializedForm)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IStoryboard CreateStoryboard(IPresenterItemMatch container, bool bCreateExtension)
        {
            // Storyboards of either kind are not supported by this factory and throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IDirectStoryboard CreateDirectStoryboard(bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CloneMatch_NoGlobalCache(IPresenterItemMatch presenterItemMatch)
        {
            // Cloning, loading and saving matches are not supported here and throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch LoadMatch(string serializationFile, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public void SaveMatch(IPresenterItemMatch document, string serializationFile)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemSegment CreateSegment(IPresenterItemScene scene, long cueIn, long cueOut, string name)
        {
            // Cutting a segment out of a scene by cue points is not supported here, and neither
            // are single-scene documents.
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CreateSingleSceneDocument()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CreateSingleSceneDocument(long collectionId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public IPresenterItemMatch CreateSingleSceneDocument(DateTimeOffset createdDate, long collectionId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public ISmartPlaylist CreateSegmentSmartPlaylist(SearchContext searchContext, int totalItemsCount, SegmentSearchInfo[] firstPageSegmentList, bool bCreateExtension)
        {
            // The page size is taken from the length of the first page, and only that length is
            // used. For example, 25 segments give 25 items per page, while a null or empty array
            // gives 1. This keeps the page size at least 1. The start index is always 0.
            var itemsPerPage = firstPageSegmentList != null && firstPageSegmentList.Length > 0 ? firstPageSegmentList.Length : 1;

            return CreateSmartPlaylist(false, searchContext, totalItemsCount, 0, itemsPerPage, bCreateExtension);
        }

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        public ISmartPlaylist CreateMatchSmartPlaylist(SearchContext searchContext, int totalItemsCount, MatchBasic[] firstPageVideoList, bool bCreateExtension)
        {
            // Same sizing rule as the segment overload. For example, 10 matches give 10 items per
            // page, and null or empty gives 1. Passing true makes documents the search target.
            var itemsPerPage = firstPageVideoList != null && firstPageVideoList.Length > 0 ? firstPageVideoList.Length : 1;

            return CreateSmartPlaylist(true, searchContext, totalItemsCount, 0, itemsPerPage, bCreateExtension);
        }

        /// <summary>
        /// Creates an empty channel item.
        /// </summary>
        public IPresenterItemChannel CreateChannel(bool bCreateExtension)
        {
            // Builds a channel with no data and no reference. CreatePresenterItem(DCPReference)
            // assigns the reference after calling this.
            PIChannel pic = new PIChannel();

            pic.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pic);
                pic.Extension = extension;
            }

            return pic;
        }

        /// <summary>
        /// Creates an empty collection item.
        /// </summary>
        public IPresenterItemCollection CreateCollection(bool bCreateExtension)
        {
            // Builds a collection with no data. The reference, if any, is supplied by the caller
            // afterwards.
            PICollection pic = new PICollection();

            pic.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pic);
                pic.Extension = extension;
            }

            return pic;
        }

        /// <summary>
        /// Creates an empty match item.
        /// </summary>
        public IPresenterItemMatch CreateMatch(bool bCreateExtension)
        {
            // Even an empty match needs the match configuration, so a null configuration fails
            // here.
            PIMatch pim = new PIMatch(_configuration.MatchConfiguration);

            pim.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pim);
                pim.Extension = extension;
            }

            return pim;
        }

        /// <summary>
        /// Creates an empty scene item.
        /// </summary>
        public IPresenterItemScene CreateScene(bool bCreateExtension)
        {
            // Builds an empty scene with the scene configuration but no parent ids.
            PIScene pis = new PIScene(_configuration.SceneConfiguration);

            pis.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pis);
                pis.Extension = extension;
            }

            return pis;
        }

        /// <summary>
        /// Creates an empty segment item.
        /// </summary>
        public IPresenterItemSegment CreateSegment(bool bCreateExtension)
        {
            // Builds an empty segment. CreateTempSegment relies on this creator to make the
            // segment before filling in its parts.
            PISegment pis = new PISegment(_configuration.SegmentConfiguration);

            pis.PresenterContext = _presenterContext;

            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                var extension = _presenterItemExtensionFactory.CreateExtension(pis);
                pis.Extension = extension;
            }

            return pis;
        }


        #endregion //IPresenterItemFactory members

        #region Private fields

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        IPresenterItemExtensionFactory _presenterItemExtensionFactory = null;

        /// <summary>
        /// <see cref="IPresenterItemFactory"/>
        /// </summary>
        IPresenterContext _presenterContext = null;

        /// <summary>
        /// <para>
        /// PresenterItemFactory's configuration.
        /// It expects a specific configuration for each <see cref="PresenterItemBase"/> derived class
        /// </para>
        /// </summary>
        PresenterItemFactoryConfiguration _configuration;

        /// <summary>
        /// <para>
        /// Playlist base DCP Referece.
        /// </para>
        /// </summary>
        public static DCPReference PlaylistBaseReference = new DCPReference(-2000000001L, -2000000002L);

        /// <summary>
        /// The static counter is shared by every instance for the life of the process. Each static
        /// or smart playlist takes its current value and then lowers it by one, so generated ids
        /// count down from this start value.
        /// </summary>
        static long g_nextPlaylistId = -2000001000L;
        #endregion //Private fields

    }
}
