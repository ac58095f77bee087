/*
 * Builds the presenter items of the remote presenter (channels, collections, matches, scenes,
 * segments and smart playlists), either empty, from a content reference, or from basic content
 * records. Each creation method follows the same path: construct the concrete item, copy the
 * factory's current PresenterContext onto it, then attach an extension when the caller asks for
 * one and an extension factory is set. The two CreatePresenterItem dispatchers pick a concrete
 * creator by reference kind or by content type. Smart playlists get synthetic references drawn
 * from a static counter, and tagging segments get negative ids from another static counter; both
 * counters are shared by every factory instance. The PresenterContext property should be set
 * before items are created, because it is copied into each item only at creation time.
 */
using System;
using System.Linq;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using Renmevik.Library;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.WebPresenter;
using Renmevik.Common;

namespace Renmevik.Model.RemotePresenter
{
    /// <summary>
    /// Match, scene and segment creation read sub-configurations from m_configuration, so the
    /// configuration passed to the constructor must be non-null for those kinds. Channel,
    /// collection and smart playlist creation do not read it.
    /// </summary>
    public class PresenterItemFactory : ICommonPresenterItemFactory, IPresenterItemFactory
    {
        // Next playlist_(pool_id, collection_id, match_id) to use to ensure that
        // the playlist_id is not the same as match_id.
        // pool_id = 44000000, collection_id = 45000000
        // This field is needed almost exclusively at ContentsBase and PresenterItem level
        // and therfore it will be defined here but all PresenterItem factories of different
        // kind will use the same field.
        private static long m_nextPlaylistId = 46000000;

        // Factory of extensions of IPresenter Item
        // It is possible for PresenterItem Factory that do not use extensions to have this
        // member not initialized/set
        private IPresenterItemExtensionFactory m_presenterItemExtensionFactory;

        // The PresenterContext member to inialize the corresponding PrentationContext member
        // in the new PresenterItem being creaded
        private IPresenterContext m_presenterContext;

        /// <summary>
        /// Supplies the per-kind settings handed to PIMatch, PIScene and PISegment constructors.
        /// </summary>
        private PresenterItemFactoryConfiguration m_configuration;

        /// <summary>
        /// The extension factory may be null, in which case no item gets an extension. The
        /// presenter context is not set here and stays null until the PresenterContext property is
        /// assigned.
        /// </summary>
        public PresenterItemFactory(
            IPresenterItemExtensionFactory presenterItemExtensionFactory,
            PresenterItemFactoryConfiguration configuration)
        {
            m_presenterItemExtensionFactory = presenterItemExtensionFactory;
            m_configuration = configuration;
        }

       #region Interface PresenterItemContext{get;set;}
        /// <summary>
        /// Items keep the context they were given at creation, so assigning a new value later does
        /// not change items created earlier.
        /// </summary>
        public IPresenterContext PresenterContext
        {
            get { return m_presenterContext; }
            set { m_presenterContext = value; }
        }
        #endregion

        #region Interface IPresenterItemFactory.CreatePresenterItem

        /// <summary>
        /// Same as the three-argument overload with a null item context.
        /// </summary>
        public IPresenterItem CreatePresenterItem(DCPReference contentReference, Boolean bCreateExtension)
        {
            return CreatePresenterItem(contentReference, bCreateExtension, null);
        }

        /// <summary>
        /// Reference flags are tested in the order pool, collection, match, scene, segment, and the
        /// first true flag decides the item kind. A pool reference yields a channel. A null
        /// reference returns null without throwing, and a reference with none of the flags throws
        /// ArgumentException.
        /// </summary>
        public IPresenterItem CreatePresenterItem(DCPReference contentReference, Boolean bCreateExtension, Object itemContext)
        {
            IPresenterItem presenterItem = null;

            if (contentReference != null)
            {
                if (contentReference.IsPool)
                {
                    presenterItem = CreateChannel(bCreateExtension);
                }
                else if (contentReference.IsCollection)
                {
                    presenterItem = CreateCollection(bCreateExtension);
                }
                else if (contentReference.IsMatch)
                {
                    presenterItem = CreateMatch(bCreateExtension);
                }
                else if (contentReference.IsScene)
                {
                    presenterItem = CreateScene(bCreateExtension);
                }
                else if (contentReference.IsSegment)
                {
                    presenterItem = CreateSegment(bCreateExtension);
                }
                else
                {
                    throw new ArgumentException("Unsupported contentReference in PresenterItemFactory.CreatePresenterItem");
                }

                // The reference is attached only after creation, so an extension built inside the
                // Create call sees the item before its ContentReference is set.
                presenterItem.ContentReference = contentReference;
            }

            return presenterItem;
        }

        /// <summary>
        /// MatchBasic is tested first, then CollectionBasic, then ChannelBasic. A null argument
        /// fails every is test and ends in the ArgumentException, as do scene and segment records,
        /// which this overload does not handle.
        /// </summary>
        public IPresenterItem CreatePresenterItem(ContentBase contentBase, Boolean bCreateExtension)
        {
            IPresenterItem presenterItem = null;

            if (contentBase is MatchBasic)
            {
                presenterItem = CreateMatch(contentBase as MatchBasic, bCreateExtension);
            }
            else if (contentBase is CollectionBasic)
            {
                presenterItem = CreateCollection(contentBase as CollectionBasic, bCreateExtension);
            }
            else if (contentBase is ChannelBasic)
            {
                presenterItem = CreateChannel(contentBase as ChannelBasic, bCreateExtension);
            }
            else
            {
                throw new ArgumentException(@"Cannot CreatePresenterItem for contentBase 
          different than match/collection/channel. Argument are misssing.");
            }

            return presenterItem;
        }
        #endregion

        #region Interface IPresenterItemFactory.CreateContent ChannelBasic/CollectionBasic/MatchBasic
        /// <summary>
        /// Wraps the given channel record. The item gets the factory context first, so an extension
        /// factory can read it when building the extension.
        /// </summary>
        public IPresenterItemChannel CreateChannel(ChannelBasic channelBasic, Boolean bCreateExtension)
        {
            PIChannel presenterItemChannel = new PIChannel(channelBasic);
            presenterItemChannel.PresenterContext = m_presenterContext;

            // An extension needs both the caller's flag and a configured extension factory; if
            // either is missing the item is returned without one.
            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemChannel);
                presenterItemChannel.Extension = extension;
            }

            return presenterItemChannel;
        }
        public IPresenterItemCollection CreateCollection(CollectionBasic collectionBasic, Boolean bCreateExtension)
        {
            PICollection presenterItemCollection = new PICollection(collectionBasic);
            presenterItemCollection.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemCollection);
                presenterItemCollection.Extension = extension;
            }

            return presenterItemCollection;
        }
        public IPresenterItemMatch CreateMatch(MatchBasic matchBasic, Boolean bCreateExtension)
        {
            // Matches, unlike channels and collections, also take the match configuration.
            PIMatch presenterItemMatch = new PIMatch(matchBasic, m_configuration.MatchConfiguration);
            presenterItemMatch.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemMatch);
                presenterItemMatch.Extension = extension;
            }

            return presenterItemMatch;
        }
        /// <summary>
        /// The pool, collection and match ids are passed straight to the scene item, which does not
        /// derive them from the scene record.
        /// </summary>
        public IPresenterItemScene CreateScene(SceneBasic sceneBasic, Int64 poolId, Int64 collectionId, Int64 matchId, Boolean bCreateExtension)
        {
            PIScene presenterItemScene = new PIScene(sceneBasic, poolId, collectionId, matchId, m_configuration.SceneConfiguration);
            presenterItemScene.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemScene);
                presenterItemScene.Extension = extension;
            }

            return presenterItemScene;
        }

        /// <summary>
        /// A segment needs only pool and collection ids alongside its record and the segment
        /// configuration.
        /// </summary>
        public IPresenterItemSegment CreateSegment(SegmentBasic segmentBasic, Int64 poolId, Int64 collectionId, Boolean bCreateExtension)
        {
            PISegment presenterItemSegment = new PISegment(segmentBasic, poolId, collectionId, m_configuration.SegmentConfiguration);
            presenterItemSegment.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemSegment);
                presenterItemSegment.Extension = extension;
            }

            return presenterItemSegment;
        }

        /// <summary>
        /// Segment searches go through the shared smart playlist builder with documentIstarget
        /// false.
        /// </summary>
        public ISmartPlaylist CreateSegmentSmartPlaylist(SearchContext searchContext,
            Int32 totalItemsCount,
            Int32 contentStartIndex,
            Int32 itemsPerpage,
            Boolean bCreateExtension)
        {
            return CreateSmartPlaylist(false, searchContext, totalItemsCount, contentStartIndex, bCreateExtension);
        }

        /// <summary>
        /// Match searches use documentIstarget true; otherwise identical to the segment variant.
        /// </summary>
        public ISmartPlaylist CreateMatchSmartPlaylist(SearchContext searchContext,
            Int32 totalItemsCount,
            Int32 contentStartIndex,
            Int32 itemsPerpage,
            Boolean bCreateExtension)
        {
            return CreateSmartPlaylist(true, searchContext, totalItemsCount, contentStartIndex, bCreateExtension);
        }

        #region NEW METHODS TO CREATE IPresenterItemSmartPlaylist
        /// <summary>
        /// Every smart playlist built by this factory passes through here. Note that the
        /// PISmartPlaylist constructor takes contentStartIndex before totalItemsCount, the reverse
        /// of this method's parameter order.
        /// </summary>
        protected ISmartPlaylist CreateSmartPlaylist(Boolean documentIstarget,
            SearchContext searchContext,
            Int32 totalItemsCount,
            Int32 contentStartIndex,
            Boolean bCreateExtension)
        {
            PISmartPlaylist presenterItemPlaylistResultSet = new PISmartPlaylist(
                documentIstarget,
                searchContext,
                contentStartIndex,
                totalItemsCount);
            presenterItemPlaylistResultSet.PresenterContext = m_presenterContext;

            // The reference uses the fixed pool 44000000 and collection 45000000 from the field
            // comment, with the next counter value as the third id. For example, if the counter is
            // 46000003, this playlist gets (44000000, 45000000, 46000003) and the counter becomes
            // 46000004.
            presenterItemPlaylistResultSet.ContentReference =
                new DCPReference(
                    44000000L,
                    45000000L,
                    m_nextPlaylistId++);

            // Every smart playlist gets the same fixed display name.
            presenterItemPlaylistResultSet.Name = "Smart Playlist";


            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemPlaylistResultSet);
                presenterItemPlaylistResultSet.Extension = extension;
            }

            return presenterItemPlaylistResultSet;
        }


        #endregion

        /// <summary>
        /// Overloads that take a first-page list always start the playlist at content index 0.
        /// </summary>
        public ISmartPlaylist CreateSegmentSmartPlaylist(SearchContext searchContext,
            Int32 totalItemsCount,
            SegmentSearchInfo[] firstPageSegmentList,
            Boolean bCreateExtension)
        {
            return CreateSmartPlaylist(false, searchContext, totalItemsCount, 0, bCreateExtension);
        }

        /// <summary>
        /// Match counterpart of the overload above, also starting at index 0.
        /// </summary>
        public ISmartPlaylist CreateMatchSmartPlaylist(SearchContext searchContext,
            Int32 totalItemsCount,
            MatchBasic[] firstPageVideoList,
            Boolean bCreateExtension)
        {
            return CreateSmartPlaylist(true, searchContext, totalItemsCount, 0, bCreateExtension);
        }
        #endregion

        #region Interface IPresenterItemFactory.CreateContent Channel/Collection/Match

        /// <summary>
        /// Parameterless creators build items with no content record;
        /// CreatePresenterItem(DCPReference, ...) uses them and then sets the reference.
        /// </summary>
        public IPresenterItemChannel CreateChannel(Boolean bCreateExtension)
        {
            PIChannel presenterItemChannel = new PIChannel();
            presenterItemChannel.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemChannel);
                presenterItemChannel.Extension = extension;
            }

            return presenterItemChannel;
        }

        public IPresenterItemCollection CreateCollection(Boolean bCreateExtension)
        {
            PICollection presenterItemCollection = new PICollection();
            presenterItemCollection.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemCollection);
                presenterItemCollection.Extension = extension;
            }

            return presenterItemCollection;
        }

        public IPresenterItemMatch CreateMatch(Boolean bCreateExtension)
        {
            // An empty match still receives the match configuration.
            PIMatch presenterItemMatch = new PIMatch(m_configuration.MatchConfiguration);
            presenterItemMatch.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemMatch);
                presenterItemMatch.Extension = extension;
            }

            return presenterItemMatch;
        }

        public IPresenterItemScene CreateScene(Boolean bCreateExtension)
        {
            // An empty scene still receives the scene configuration.
            PIScene presenterItemScene = new PIScene(m_configuration.SceneConfiguration);
            presenterItemScene.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemScene);
                presenterItemScene.Extension = extension;
            }

            return presenterItemScene;
        }
        public IPresenterItemSegment CreateSegment(Boolean bCreateExtension)
        {
            // An empty segment still receives the segment configuration; CreateTempSegment relies
            // on this method returning a PISegment.
            PISegment presenterItemSegment = new PISegment(m_configuration.SegmentConfiguration);
            presenterItemSegment.PresenterContext = m_presenterContext;

            if (bCreateExtension && m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemSegment);
                presenterItemSegment.Extension = extension;
            }

            return presenterItemSegment;
        }
        #endregion


        #region Interface ICommonPresenterItemFactory.Values
        /// <summary>
        /// Name setters return a default name for an item, and checkers test an item's name. They
        /// start null until a caller assigns them. The tagging CreateSegment reads the segment
        /// setter through the scene's context rather than from this instance.
        /// </summary>
        public Func<IPresenterItemMatch, string> DefaultNameSetterForPIMatch { get; set; }
        public Func<IPresenterItemMatch, bool> DefaultNameCheckerForPIMatch { get; set; }
        public Func<IPresenterItemScene, string> DefaultNameSetterForPIScene { get; set; }
        public Func<IPresenterItemScene, bool> DefaultNameCheckerForPIScene { get; set; }
        public Func<IPresenterItemSegment, string> DefaultNameSetterForPISegment { get; set; }
        public Func<IPresenterItemSegment, bool> DefaultNameCheckerForPISegment { get; set; }
        public Func<IPresenterItemTaggingTemplate, string> DefaultNameSetterForPITaggingTemplate { get; set; }
        public Func<IPresenterItemTaggingTemplate, bool> DefaultNameCheckerForPITaggingTemplate { get; set; }
        /// <summary>
        /// Setting this replaces the extension factory for later creations; items created earlier
        /// keep their extensions.
        /// </summary>
        public IPresenterItemExtensionFactory PresenterItemExtensionFactory { get { return m_presenterItemExtensionFactory; } set { m_presenterItemExtensionFactory = value; } }
        #endregion


        #region Temporary items
        /// <summary>
        /// CreateSegment(bool) always builds a PISegment, so the cast succeeds. The temporary
        /// segment then gets an empty basic record, an empty extended record and an empty
        /// annotation list, so none of these start null.
        /// </summary>
        public IPresenterItemSegment CreateTempSegment(bool bCreateExtension)
        {
            PISegment ret = CreateSegment(bCreateExtension) as PISegment;

            ret.SegmentBasic = new SegmentBasic();
            ret.SegmentExtended = new SegmentExtended();
            ret.AnnotationList = new TextualAnnotationList();

            return ret;
        }
        #endregion

        #region METHODS ADDED SPECIFICALLY TO SUPPORT TAGGING

        /// <summary>
        /// Builds a new segment inside an existing scene for tagging. The scene must be non-null
        /// and a PIScene, or the Guard calls reject it. The cue points and name are written to both
        /// a Segment and a SegmentBasic so the two records agree.
        /// </summary>
        public IPresenterItemSegment CreateSegment(IPresenterItemScene scene, long cueIn, long cueOut, string name)
        {
            Guard.ArgumentNull("scene", scene);

            Guard.ArgumentWrongType<PIScene>("scene", scene);

            string workingName = name;

            // Create SegmentBasic
            Segment segment = new Segment();
            segment.CueIn = cueIn;
            segment.CueOut = cueOut;
            segment.Name = workingName;
            // The new segment starts with an empty drawing rather than none.
            segment.Drawing = new Renmevik.Library.Base.Drawing();

            SegmentBasic segmentBasic = new SegmentBasic();
            // The shared static counter is pre-decremented, so the first tagging segment gets id
            // -1, the second -2, across all factory instances.
            segmentBasic.Id = --s_segmentIdGenerator;
            segmentBasic.CueIn = cueIn;
            segmentBasic.CueOut = cueOut;
            segmentBasic.Name = workingName;
            segmentBasic.Description = string.Empty;
            segmentBasic.SceneId = scene.Id;
            // The scene must have a parent document, since its id is read here without a null
            // check.
            segmentBasic.DocumentId = scene.ParentDocument.Id;

            // The segment takes its pool and collection ids from the scene's content reference, so
            // the scene must already have one.
            PISegment presenterItemSegment = new PISegment(segment, segmentBasic, scene.ContentReference.PoolId, scene.ContentReference.CollectionId, m_configuration.SegmentConfiguration);
            presenterItemSegment.PresenterContext = m_presenterContext;

            // Unlike the other creators there is no caller flag here; an extension is built
            // whenever an extension factory is set.
            if (m_presenterItemExtensionFactory != null)
            {
                IAggregatedObject extension = m_presenterItemExtensionFactory.CreateExtension(presenterItemSegment);
                presenterItemSegment.Extension = extension;
            }

            // The segment is added to the scene before it is named, so a default name setter
            // already sees it attached to its scene.
            scene.AddSegment(presenterItemSegment);

            // The modified date is recorded in UTC at creation time.
            presenterItemSegment.ModifiedDate = DateTime.UtcNow;

            // Update the name property of the IPresenterSegment.
            // If the user gave one use it
            // else get one from the extension if available
            if (string.IsNullOrEmpty(workingName) && scene.PresenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPISegment != null)
            {
                // The default name comes from the factory reached through the scene's context, not
                // from this instance's DefaultNameSetterForPISegment, and is used only when the
                // caller passed a null or empty name.
                presenterItemSegment.Name = scene.PresenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPISegment(presenterItemSegment);
            }

            return presenterItemSegment;
        }

        #endregion

        #region Items this factory does not build
        /// <summary>
        /// MatchExtended is assigned after any extension has already been created.
        /// </summary>
        public IPresenterItemMatch CreateMatch(MatchBasic matchBasic, MatchExtended matchExtended, Boolean bCreateExtension)
        {
            // CreateMatch(MatchBasic, bool) always returns a PIMatch, so the cast on the next line
            // succeeds.
            IPresenterItemMatch presenterItemMatch = CreateMatch(matchBasic, bCreateExtension);
            (presenterItemMatch as PIMatch).MatchExtended = matchExtended;
            return presenterItemMatch;
        }

        // Remote items come from the server: local, temporary and stored items are not built here.
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension) { throw new NotSupportedException(); }
        /// <summary>
        /// Like the overload above it, every creator in this region throws NotSupportedException
        /// regardless of arguments, so callers must obtain these items from another factory.
        /// </summary>
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate) { throw new NotSupportedException(); }
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate, long collectionId) { throw new NotSupportedException(); }
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate, System.Collections.Generic.IEnumerable<long> collectionIds) { throw new NotSupportedException(); }
        public IPresenterItemScene CreateTempScene(bool bCreateExtension) { throw new NotSupportedException(); }
        public IPresenterItemCollection CreateTempCollection(bool bCreateExtension, string collectionName) { throw new NotSupportedException(); }
        public IStoryboard CreateStoryboard(IPresenterItemMatch container, bool bCreateExtension) { throw new NotSupportedException(); }
        public IDirectStoryboard CreateDirectStoryboard(bool bCreateExtension) { throw new NotSupportedException(); }
        public IPresenterItemMatch CloneMatch_NoGlobalCache(IPresenterItemMatch presenterItemMatch) { throw new NotSupportedException(); }
        public IPresenterItemMatch LoadMatch(string serializationFile, bool bCreateExtension) { throw new NotSupportedException(); }
        /// <summary>
        /// Saving is not supported either; the call throws before touching the file.
        /// </summary>
        public void SaveMatch(IPresenterItemMatch document, string serializationFile) { throw new NotSupportedException(); }
        public IPresenterItemMatch CreateSingleSceneDocument() { throw new NotSupportedException(); }
        public IPresenterItemMatch CreateSingleSceneDocument(long collectionId) { throw new NotSupportedException(); }
        public IPresenterItemMatch CreateSingleSceneDocument(DateTimeOffset createdDate, long collectionId) { throw new NotSupportedException(); }
        #endregion

        /// <summary>
        /// Used only by the tagging CreateSegment. It starts at 0 and moves down by one per tagging
        /// segment, so the ids it issues are always negative.
        /// </summary>
        private static int s_segmentIdGenerator = 0;
    }
}
