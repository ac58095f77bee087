using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Renmevik.Library.Base;


namespace Renmevik.Library.Common {

    /// <summary>
    /// Set if the client code is running on Silverlight client, in a browser embedded application or in a 
    ///  Silverlight out-of-browser application
    /// Out-of-browser could be a client installed on the users machine or a session hosted on a server that is  
    ///  accessible by the client over the LAN/WAN
    /// </summary>
    public enum ApplicationType { Hosted, Embedded, OutOfBrowser, StandAlone = Hosted };


    public interface IContextBase
    {
        void SerializeBinaryTo(BinaryWriter writer);

        void DeserializeBinaryFrom(BinaryReader reader);

        bool ReferToSameContext(IContextBase context);
    }


    public interface IApplicationContext : IContextBase
    {
        long ChannelId
        {
            get;
        }

        ApplicationMode ApplicationMode
        {
            get;
        }

        IPlayerContext PlayerContext
        {
            get;
        }

        IContentContext ContentContext
        {
            get;
        }

        string Serialize();
    }

    /// <summary>
    /// Context that stores all data that can possibly changed player contents content
    /// </summary>
    public interface IContentContext : IContextBase
    {
        /// <summary>
        /// Specified search and its current resulting state. Search context is also updated on server
        /// side in case of server re-initialization.
        /// </summary>
        Renmevik.Library.Base.SearchContext SearchContext
        {
            get;
        }

        /// <summary>
        /// Specifies if supplied player content reference from external source is a document ( the whole
        /// scene pool or channel ) or a content item ( storyboard item, instant replay item or subsection ).
        /// </summary>
        bool DocumentIsTarget
        {
            get;
        }

        /// <summary>
        /// Cross-client identifier of set of videos
        /// Videos in one match or collection
        /// </summary>
        long? ContentCollectionId
        {
            get;
        }

        /// <summary>
        /// Start index in results
        /// </summary>
        int ContentStartIndex
        {
            get;
        }

        /// <summary>
        /// Index ofg a NavigationTreeDefinition which is referred as preferred NavigationTreeDefinition to be opened
        /// (i.e. can differ from the NAV context)
        /// </summary>
        short? PreferedNavigationTreeIndex
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Context that stores all data that can possibly changed player states
    /// </summary>
    public interface IPlayerContext : IContextBase
    {
        /// <summary>
        /// Currently selected player content reference including content id, content type, channel id, sesion id
        /// </summary>
        DCPReference PlayerContentReference
        {
            get;
            set;
        }

        /// <summary>
        /// True if storyboard opens (storyboard, playlist)
        /// </summary>
        bool IsStoryboardOpen
        {
            get;
            set;
        }

        /// <summary>
        /// Storyboard filter
        /// </summary>
        string StoryboardFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Keyword filter applied to the storyboard.
        /// </summary>
        Base.KeywordList StoryboardKeywordListFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Filter mask that matches the storyboard filter term.
        /// Combination of Renmevik.Library.Base.Kernel.Scene.SceneFilterMask enum flags.
        /// </summary>
        int FilterMask
        {
            get;
            set;
        }

        /// <summary>
        /// True if commented segments should be shown in storyboard
        /// <remarks>!!!DEPRECATED : was only useful on SL client side, use FilterMask instead</remarks>
        /// </summary>
        [Obsolete("ShowCommentedSegments is deprecated (only used in Silverlight). Use FilterMask instead.")]
        bool ShowCommentedSegments
        {
            get;
            set;
        }

    }


    [DataContract]
    public class PlayerContext : IPlayerContext
    {
        private DCPReference m_playerContentReference;
        private bool m_isStoryboardOpen;
        private string m_storyboardFilter = string.Empty;
        private KeywordList m_storyboardKeywordListFilter;
        /// <summary>
        /// This is the mask used when nothing sets it, including when a version 1 or 2 stream is
        /// read, since those streams carry no mask.
        /// </summary>
        private int m_filterMask = 4094;
        private bool m_showCommentedSegments = true;

        public PlayerContext()
            : this(null)
        {
        }

        public PlayerContext(DCPReference playerContentReference)
        {
            m_playerContentReference = playerContentReference;
        }

        #region IPlayerContext Members

        [DataMember]
        public DCPReference PlayerContentReference
        {
            get
            {
                return m_playerContentReference;
            }
            set
            {
                m_playerContentReference = value;
            }
        }

        [DataMember]
        public bool IsStoryboardOpen
        {
            get
            {
                return m_isStoryboardOpen;
            }
            set
            {
                m_isStoryboardOpen = value;
            }
        }

        [DataMember]
        public string StoryboardFilter
        {
            get
            {
                return m_storyboardFilter;
            }
            // Null is stored as an empty string, so StoryboardFilter never returns null.
            // ReferToSameContext relies on this, because null and empty would otherwise compare as
            // different.
            set
            {
                m_storyboardFilter = value;
                if(m_storyboardFilter == null)
                {
                    //Only used in Sl and was expected to never be null even when null
                    //Setting it here for backward compatibility at PresenterModel level
                    m_storyboardFilter = string.Empty;
                }
            }
        }

        [DataMember]
        public KeywordList StoryboardKeywordListFilter
        {
            get
            {
                return m_storyboardKeywordListFilter;
            }
            set
            {
                m_storyboardKeywordListFilter = value;
            }
        }

        [DataMember]
        public int FilterMask
        {
            get
            {
                return m_filterMask;
            }
            set
            {
                m_filterMask = value;
            }
        }

        [Obsolete("ShowCommentedSegments is deprecated (only used in Silverlight). Use FilterMask instead.")]
        [DataMember]
        public bool ShowCommentedSegments
        {
            get
            {
                return m_showCommentedSegments;
            }
            set
            {
                m_showCommentedSegments = value;
            }
        }
        #endregion



        #region IContextBase Members

        /// <summary>
        /// Writes the fields in a fixed order that DeserializeBinaryFrom reads back field by field.
        /// Any new field must go at the end and bump the version byte, otherwise older streams will
        /// be misread.
        /// </summary>
        public void SerializeBinaryTo(System.IO.BinaryWriter writer)
        {
            // Raise this value whenever a field is appended, and add a matching "version >= n"
            // branch in DeserializeBinaryFrom.
            byte version = 3;
            // Version 2 : added writer of m_storyboardKeywordListFilter
            // Version 3 : added writer of m_filterMask
            
            writer.Write(version);

            // A null reference is written as an empty string, which the reader turns back into
            // null.
            writer.Write(SerializePlayerContentReference());
            writer.Write(m_isStoryboardOpen);
            writer.Write(m_storyboardFilter);

            writer.Write(m_showCommentedSegments);

            // version 2
            bool storyboardFilterNotNull = m_storyboardKeywordListFilter != null;
            // This presence flag lets the reader tell a null keyword filter apart from a
            // serialized one. Without it the reader could not know whether keyword list bytes
            // follow.
            writer.Write(storyboardFilterNotNull);
            if (storyboardFilterNotNull)
            {
                m_storyboardKeywordListFilter.SerializeBinaryTo(writer);
            }

            // version 3
            writer.Write(m_filterMask);
        }

        /// <summary>
        /// The version byte decides which trailing fields exist: a version 1 stream stops after the
        /// commented-segments flag, so the keyword filter keeps its current value and the filter
        /// mask keeps its default. New fields must be appended after the filter mask and read
        /// behind a higher version check.
        /// </summary>
        public void DeserializeBinaryFrom(System.IO.BinaryReader reader)
        {
            // Version 2 : added reader of m_storyboardKeywordListFilter
            // Version 3 : added reader of m_filterMask
            
            byte version = reader.ReadByte();

            // This always consumes the string, even when it cannot be parsed into a reference, so
            // the following fields stay aligned.
            DeserializePlayerContentReference(reader.ReadString());
            m_isStoryboardOpen = reader.ReadBoolean();
            // The writer never emits null here, because the setter maps null to an empty string.
            // Assigning the field directly therefore keeps that rule.
            m_storyboardFilter = reader.ReadString();

            m_showCommentedSegments = reader.ReadBoolean();

            if (version >= 2)
            {
                if (reader.ReadBoolean())
                {
                    m_storyboardKeywordListFilter = new KeywordList();
                    m_storyboardKeywordListFilter.DeserializeBinaryFrom(reader);
                }
                else
                {
                    m_storyboardKeywordListFilter = null;
                }
            }

            if (version >= 3)
            {
                m_filterMask = reader.ReadInt32();
            }
        }

        /// <summary>
        /// Compares the storyboard state, the content reference and the keyword filter. The content
        /// reference counts as matching when match, collection and pool are equal. Segment and
        /// position are compared as well only when both sides are in single mode. The
        /// commented-segments flag is ignored.
        /// </summary>
        public bool ReferToSameContext(IContextBase context)
        {
            PlayerContext ctx = context as PlayerContext;
            if (ctx == null)
            {
                return false;
            }

            if (IsStoryboardOpen != ctx.IsStoryboardOpen)
            {
                return false;
            }

            if (StoryboardFilter != ctx.StoryboardFilter)
            {
                return false;
            }

            if (FilterMask != ctx.FilterMask)
            {
                return false;
            }
            
            // If both references are null they match and the check moves on to the keyword filter.
            // If only one is null the contexts differ.
            if (ctx.PlayerContentReference != null || PlayerContentReference != null)
            {
                if (ctx.PlayerContentReference == null || PlayerContentReference == null)
                {
                    return false;
                }

                if (ctx.PlayerContentReference.MatchId != PlayerContentReference.MatchId ||
                    ctx.PlayerContentReference.CollectionId != PlayerContentReference.CollectionId ||
                    ctx.PlayerContentReference.PoolId != PlayerContentReference.PoolId)
                {
                    return false;
                }

                bool ctxSingleMode = IsPlayerSingleMode(ctx.PlayerContentReference);
                bool thisSingleMode = IsPlayerSingleMode(PlayerContentReference);

                if (ctxSingleMode != thisSingleMode)
                {
                    return false;
                }
                // The inner check always holds here, because the single-mode values were just
                // found to be equal.
                if (ctxSingleMode)
                {
                    if (thisSingleMode)
                    {
                        if (ctx.PlayerContentReference.SegmentId != PlayerContentReference.SegmentId || ctx.PlayerContentReference.Position != PlayerContentReference.Position)
                        {
                            return false;
                        }
                    }
                }
            }

            if (StoryboardKeywordListFilter == null)
            {
                return ctx.StoryboardKeywordListFilter == null;
            }
            else
            {
                // This relies on KeywordList.Equals treating a null argument as not equal.
                return StoryboardKeywordListFilter.Equals(ctx.StoryboardKeywordListFilter);
            }
        }

        #endregion

        /// <summary>
        /// Single mode needs a positive segment id and a position other than -1. For example,
        /// segment 5 at position 0 is single mode, while segment 0 or position -1 is not.
        /// </summary>
        private bool IsPlayerSingleMode(DCPReference playerContentReference)
        {
            return (playerContentReference != null) && (playerContentReference.SegmentId > 0) && (playerContentReference.Position != -1);
        }

        private string SerializePlayerContentReference()
        {
            if (m_playerContentReference != null)
            {
                return m_playerContentReference.ToPathStringForm();
            }

            return string.Empty;
        }

        private void DeserializePlayerContentReference(string contentReferenceString)
        {
            // Starts from null so that an empty or unparsable string leaves no stale reference
            // behind.
            m_playerContentReference = null;

            if (!string.IsNullOrEmpty(contentReferenceString))
            {
                // A malformed path string yields a null reference instead of aborting the whole
                // context load.
                try
                {
                    m_playerContentReference = new DCPReference(contentReferenceString);
                }
                catch (Exception)
                {
                    m_playerContentReference = null;
                }
            }
        }
    }

}



namespace Renmevik.Library.Common
{
    /// <summary>
    /// This class provides a way to convert a NavigationContext to a Serialized String and a SerializedString to a NavigationContext
    /// </summary>
    public static class JsonSerializerHelper
    {
        private static int MAX_LENGTH_STRING_TO_ESCAPE = 32766;
        /// <summary>
        /// Produces the JSON in percent-encoded form. Strings of 32766 characters or more are
        /// escaped in chunks of at most that size and joined, so a 70000-character string becomes
        /// three chunks: 32766, 32766 and 4468. Escaping each chunk on its own gives the same
        /// output as escaping the whole string, so Deserialize can unescape the joined result in
        /// one call.
        /// </summary>
        public static string Serialize<T>(T obj)
        {
            // The runtime type is used rather than T, so derived members are written. A null obj
            // throws here.
            var serializer = new DataContractJsonSerializer(obj.GetType());
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, obj);
            byte[] json = ms.ToArray();
            string jsonString = Encoding.UTF8.GetString(json, 0, json.Length);
            ms.Close();

            if (jsonString.Length < MAX_LENGTH_STRING_TO_ESCAPE)
            {
                //  To convert the content to make it fit in the InitParam
                jsonString = Uri.EscapeDataString(jsonString);
                return jsonString;
            }
            else
            {
                string segId = string.Empty;

                while (jsonString.Length > 0)
                {
                    int index = System.Math.Min(MAX_LENGTH_STRING_TO_ESCAPE, jsonString.Length);
                    string tmp = jsonString.Substring(0, index);
                    segId = segId + Uri.EscapeDataString(tmp);
                    jsonString = jsonString.Substring(index, jsonString.Length - index);
                }
                return segId;
            }
        }

        /// <summary>
        /// Expects the escaped form that Serialize produces. T must have a public parameterless
        /// constructor, because the instance is created only to obtain its runtime type for the
        /// serializer.
        /// </summary>
        public static T Deserialize<T>(string jsonString)
        {
            T obj = Activator.CreateInstance<T>();

            jsonString = Uri.UnescapeDataString(jsonString);
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            obj = (T)(new DataContractJsonSerializer(obj.GetType())).ReadObject(ms);
            ms.Close();
            ms.Dispose();

            return obj;
        }
    }

    public interface IPlayerContextFactory
    {
        IPlayerContext CreatePlayerContext(DCPReference contentReference);
    }

    /// <summary>
    /// This singleton class has methods used to help load the specified NavigatonTree Context and a list of NavigationTreeDefinition
    /// </summary>
    public static class NavigationContextLoader
    {
        /// <summary>
        /// Get the first most compatible definition. If a preferred definition is specified and compatible it is picked,
        /// otherwise defaults to the first compatible.
        /// </summary>
        /// <param name="navigationContext">navigation context</param>
        /// <param name="preferredNavigationTreeIndex">optional preferred nav tree definition, null otherwise</param>
        /// <param name="navigationTreeDefinitionList">nav tree definition list</param>
        /// <returns></returns>
        public static NavigationTreeDefinition FindFirstMostCompatibleNavigationTreeDefinition(NavigationContext navigationContext, short? preferredNavigationTreeIndex, NavigationTreeDefinitionList navigationTreeDefinitionList)
        {
            // Returns null when there is no navigation or no definitions. Otherwise the candidates
            // are narrowed level by level along the path.
            if (null != navigationContext && navigationContext.HasNavigation && null != navigationTreeDefinitionList && navigationTreeDefinitionList.Count > 0)
            {
                List<NavigationTreeDefinition> navigationTreeDefinitionCandidateList = new List<NavigationTreeDefinition>(navigationTreeDefinitionList);
                int navigationPathNavigationLevel = 0;
                for (var navigationPathIndex = 0; navigationPathIndex < navigationContext.NavigationPath.NavigationLevel; navigationPathIndex++)
                {
                    var navigationTreeDefinitionCandidateCompatibleToCurrentLevelShallowList = RemoveIncompatibleNavigationTreeDefinition(navigationTreeDefinitionCandidateList, navigationContext.NavigationPath[navigationPathIndex].NavigationHeader, navigationPathIndex);
                    // At level 0 the filtered list is always taken, even if it is empty, so that
                    // no match at the root ends with null. At deeper levels an empty result keeps
                    // the previous candidates and stops the narrowing, which gives the best
                    // partial match.
                    if (navigationPathIndex == 0 || navigationTreeDefinitionCandidateCompatibleToCurrentLevelShallowList.Count > 0)
                    {
                        navigationTreeDefinitionCandidateList = navigationTreeDefinitionCandidateCompatibleToCurrentLevelShallowList;
                    }
                    if (0 == navigationTreeDefinitionCandidateCompatibleToCurrentLevelShallowList.Count)
                    {
                        break;
                    }
                    navigationPathNavigationLevel++;
                }
                // The current header is matched one level below the path only if every path level
                // matched and the header has keywords. A filter that leaves no candidates is
                // ignored.
                if (navigationPathNavigationLevel == navigationContext.NavigationPath.NavigationLevel && !navigationContext.NavigationHeader.KeywordHeader.IsEmpty)
                {
                    var navigationTreeDefinitionCandidateCompatibleToNonEmptyNavigationHeaderShallowList = RemoveIncompatibleNavigationTreeDefinition(navigationTreeDefinitionCandidateList, navigationContext.NavigationHeader, navigationContext.NavigationPath.NavigationLevel);
                    if (navigationTreeDefinitionCandidateCompatibleToNonEmptyNavigationHeaderShallowList.Count > 0)
                    {
                        navigationTreeDefinitionCandidateList = navigationTreeDefinitionCandidateCompatibleToNonEmptyNavigationHeaderShallowList;
                    }
                }
                if (0 == navigationTreeDefinitionCandidateList.Count)
                {
                    return null;
                }
                if (1 == navigationTreeDefinitionCandidateList.Count)
                {
                    return navigationTreeDefinitionCandidateList[0];
                }
                // The preferred index points into the full definition list, not into the
                // candidates. It is only used when that definition survived the filtering, and is
                // compared by reference. Otherwise the first candidate is returned.
                if(preferredNavigationTreeIndex != null &&
                    preferredNavigationTreeIndex < navigationTreeDefinitionList.Count)
                {
                    for (int i = 0; i < navigationTreeDefinitionCandidateList.Count; i++)
                    {
                        if (navigationTreeDefinitionCandidateList[i] == 
                            navigationTreeDefinitionList[(int)preferredNavigationTreeIndex])
                        {
                            return navigationTreeDefinitionCandidateList[i];
                        }
                    }
                }
                return navigationTreeDefinitionCandidateList[0];
            }
            return null;
        }

        /// <summary>
        /// given a list of navigation tree definition game r frame, remove all incompatible games
        /// from the list and return it
        /// </summary>
        /// <param name="navigationTreeDefinitionList">the list of game r frame to be considered</param>
        /// <param name="navigationHeader">the nav header given us as the target of our test</param>
        /// <param name="navigationLevel">the desired navigationLevel for the candidate</param>
        /// <returns>a copy of the list given with all incompatible navigation tree definition removed</returns>
        private static List<NavigationTreeDefinition> RemoveIncompatibleNavigationTreeDefinition(List<NavigationTreeDefinition> navigationTreeDefinitionList, NavigationHeader navigationHeader, int navigationLevel)
        {
            if (null != navigationTreeDefinitionList)
            {
                var navigationTreeDefinitionCompatibleList = new List<NavigationTreeDefinition>(navigationTreeDefinitionList);
                // Iterates backwards so that RemoveAt does not shift the entries that are still to
                // be visited. The caller's list is copied, so it is never changed.
                for (int navigationTreeDefinitionIndex = navigationTreeDefinitionCompatibleList.Count - 1; navigationTreeDefinitionIndex >= 0; navigationTreeDefinitionIndex--)
                {
                    if (!IsCompatibleNavigationTreeDefinition(navigationTreeDefinitionCompatibleList[navigationTreeDefinitionIndex], navigationHeader, navigationLevel))
                    {
                        navigationTreeDefinitionCompatibleList.RemoveAt(navigationTreeDefinitionIndex);
                    }
                }
                return navigationTreeDefinitionCompatibleList;
            }
            return new List<NavigationTreeDefinition>();
        }

        /// <summary>
        /// return true if a nav tree definition is compatible (can display) a given nav tree context
        /// </summary>
        /// <param name="navigationTreeDefinition">the nav tree definition being evaluated</param>
        /// <param name="navigationHeader">the nav header being considered</param>
        /// <param name="navigationLevel">the navigation level (identify the kwh index to be compared to)</param>
        /// <returns>true if the navigation tree definition can display the nav tree context, false otherwise</returns>
        private static bool IsCompatibleNavigationTreeDefinition(NavigationTreeDefinition navigationTreeDefinition, NavigationHeader navigationHeader, int navigationLevel)
        {
            // A definition is compatible only if it has a level at this index whose search source
            // and keyword header both match the header.
            return null != navigationHeader && null != navigationTreeDefinition && null != navigationTreeDefinition.Levels && navigationTreeDefinition.Levels.Count > navigationLevel && NavigationHeaderCorrespondsToNavigationTreeDefinitionItem(navigationHeader, navigationTreeDefinition.Levels[navigationLevel]);
        }

        private static bool NavigationHeaderCorrespondsToNavigationTreeDefinitionItem(NavigationHeader navigationHeader, NavigationTreeDefinitionItem navigationTreeDefinitionItem)
        {
            return navigationHeader != null && navigationTreeDefinitionItem != null && navigationHeader.NavigationSource == NavigationHeader.CreateNavigationSource(navigationTreeDefinitionItem.SearchSource) && null != navigationTreeDefinitionItem.Level && navigationHeader.KeywordHeader.CompareTo(navigationTreeDefinitionItem.Level) == 0;
        }

        /// <summary>
        /// given a navigation tree definition (more often than not, the next one that will be displayed and the wanted
        /// navigation context to be loaded, return a new version of the navigation context to be loaded that will be
        /// compatible with the nav tree definition to be used to display it.  The resulting navigationContext will
        /// always be a least as large as the one given (no level or kwh will be dropped, but some level can be altered
        /// to comply to the navigation definition
        /// </summary>
        /// <param name="navigationTreeDefinition">the navigation tree definition we want the navigation context to be compatible to</param>
        /// <param name="navigationContextToLoad">the navigation context that should be updated (or not) to be compatible with the nav tree definition given</param>
        /// <returns>a new nav context compatible with the nav tree definition given but that still matches the requirements of the input nav context</returns>
        public static NavigationContext BuildCompatibleNavigationContext(NavigationTreeDefinition navigationTreeDefinition, NavigationContext navigationContextToLoad)
        {
            var navigationContextToLoadAdapted = new NavigationContext();
            if (navigationContextToLoad != null)
            {
                var navigationLevelToLoadCompatible = 0;
                // Keeps the longest prefix of the path that the definition can display and drops
                // every level after the first mismatch. The header is then placed at the first
                // level that was not kept.
                for (var navigationLevel = 0; navigationLevel < navigationContextToLoad.NavigationPath.NavigationLevel; navigationLevel++)
                {
                    if (!IsCompatibleNavigationTreeDefinition(navigationTreeDefinition, navigationContextToLoad.NavigationPath[navigationLevel].NavigationHeader, navigationLevel))
                    {
                        break;
                    }
                    navigationContextToLoadAdapted.NavigationPath.Add(navigationContextToLoad.NavigationPath[navigationLevel]);
                    navigationLevelToLoadCompatible++;
                }
                // The adapted header is copied into the context's own header instance rather than
                // assigned to it.
                BuildCompatibleNavigationHeader(navigationTreeDefinition, navigationContextToLoad.NavigationHeader, navigationLevelToLoadCompatible).DeepCopyTo(navigationContextToLoadAdapted.NavigationHeader);
            }
            return navigationContextToLoadAdapted;
        }

        /// <summary>
        /// given a nav tree definition, an input navigation header and a file level, check if they fit well together, i.e. if the nav tree definition
        /// can display the navigation header. If anything matches load the navigation header given or build a new one based on the nav tree definition
        /// if nothing matches
        /// </summary>
        /// <param name="navigationTreeDefinition">the nav tree definition to be matched on</param>
        /// <param name="navigationHeaderToLoad">the nav tree definition given that may match</param>
        /// <param name="navigationLevel">the level being evaluated for matching and update if necessary</param>
        /// <returns>a nav header equal to the one given or updated to be compatible with the nav tree definition (with other navigation sources)</returns>
        private static NavigationHeader BuildCompatibleNavigationHeader(NavigationTreeDefinition navigationTreeDefinition, NavigationHeader navigationHeaderToLoad, int navigationLevel)
        {
            var navigationHeader = new NavigationHeader();
            // A header that does not fit gets replaced by an empty header carrying a source the
            // definition accepts, so its keywords are lost.
            if (null != navigationTreeDefinition && null != navigationTreeDefinition.Levels && navigationTreeDefinition.Levels.Count > navigationLevel && IsCompatibleNavigationTreeDefinition(navigationTreeDefinition, navigationHeaderToLoad, navigationLevel )) 
            {
                navigationHeaderToLoad.DeepCopyTo(navigationHeader);
            }
            else
            {
                return new NavigationHeader(BuildCompatibleNavigationSource(navigationTreeDefinition, navigationLevel));
            }
            return navigationHeader;
        }

        /// <summary>
        /// given a navigation tree definition and a level at which the NavigationHeader has been determined to not matching it, find or build a
        /// navigation source compatible with the definition and return it
        /// </summary>
        /// <param name="navigationTreeDefinition">the nav tree definition needed for the navigation header</param>
        /// <param name="navigationLevel">the level at which the navigation header will apply once rebuilt</param>
        /// <returns>a valid navigation source to be used for the navigation header which isn't compatible with the nav tree definition</returns>
        private static NavigationHeader.NavigationSourceEnum BuildCompatibleNavigationSource(NavigationTreeDefinition navigationTreeDefinition, int navigationLevel)
        {
            // The source is taken from the definition's level when one exists. Past the last level
            // the segment source is used if the definition searches in segments, and the
            // document source in every other case.
            if (null != navigationTreeDefinition && null != navigationTreeDefinition.Levels)
            {
                if (navigationTreeDefinition.Levels.Count > navigationLevel)
                {
                    return NavigationHeader.CreateNavigationSource(navigationTreeDefinition.Levels[navigationLevel].SearchSource);
                }
                else if (null != navigationTreeDefinition && navigationTreeDefinition.HasSearchInSegmentSource())
                {
                    return NavigationHeader.NavigationSourceEnum.SegmentNavigationSource;
                }
            }
            return NavigationHeader.NavigationSourceEnum.DocumentNavigationSource;
        }

        /// <summary>
        /// Document keywords along the path become one document filter and segment keywords become
        /// one segment filter, each combining its keywords with And. Filters with no keywords are
        /// skipped.
        /// </summary>
        private static List<KeywordFilter> ConvertNavigationContextToKeywordFilterList(NavigationContext navigationContext)
        {
            if (navigationContext != null && navigationContext.HasNavigation)
            {
                List<KeywordFilter> keywordFilterList = new List<KeywordFilter>();

                KeywordList nonTimedNavigationPathKeywordList = navigationContext.NavigationPath.GetNavigationPathFullKeywordList(NavigationHeader.NavigationSourceEnum.DocumentNavigationSource);
                if (nonTimedNavigationPathKeywordList != null && nonTimedNavigationPathKeywordList.Count > 0)
                {
                    KeywordFilter nonTimedKeywordFilter = new KeywordFilter(nonTimedNavigationPathKeywordList, IFilter.FilterSourceFlags.Document);
                    keywordFilterList.Add(nonTimedKeywordFilter);
                }
                KeywordList timedNavigationPathKeywordList = navigationContext.NavigationPath.GetNavigationPathFullKeywordList(NavigationHeader.NavigationSourceEnum.SegmentNavigationSource);
                if (timedNavigationPathKeywordList != null && timedNavigationPathKeywordList.Count > 0)
                {
                    KeywordFilter timedKeywordFilter = new KeywordFilter(timedNavigationPathKeywordList, IFilter.FilterSourceFlags.Segment);
                    keywordFilterList.Add(timedKeywordFilter);
                }
                return keywordFilterList;
            }
            return null;
        }

        /// <summary>
        /// Always returns a new SearchContext, or null for null input, so the caller's context is
        /// never changed. The navigation is turned into keyword filters that are placed ahead of
        /// the existing ones. The navigation context itself is not copied into the result.
        /// </summary>
        public static SearchContext ConvertNavigationContextToFilterContext(SearchContext searchContext)
        {
            if (searchContext == null)
            {
                return null;
            }

            if (searchContext.NavigationContext != null && searchContext.NavigationContext.HasNavigation)
            {
                SearchContext searchContextInFilter = new SearchContext();
                searchContext.FilterContext.DeepCopyTo(searchContextInFilter.FilterContext);
                searchContext.SortingContext.DeepCopyTo(searchContextInFilter.SortingContext);
                List<KeywordFilter> keywordFilterList = ConvertNavigationContextToKeywordFilterList(searchContext.NavigationContext);
                if (keywordFilterList != null)
                {
                    keywordFilterList.AddRange(searchContextInFilter.FilterContext.GetAllKeywordFilterList());
                    searchContextInFilter.FilterContext.ReplaceAllKeywordFilter(keywordFilterList);
                }
                return searchContextInFilter;
            }
            else
            {
                SearchContext searchContextCopy = new SearchContext();
                searchContext.DeepCopyTo(searchContextCopy);
                return searchContextCopy;
            }
        }
    }
}
