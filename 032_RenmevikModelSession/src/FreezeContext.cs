namespace Renmevik.Model.Session
{
    /// <summary>
    /// Each value is a distinct power of two, so values can be combined into the int
    /// CombinedFreezeContext. A new value must use the next unused bit.
    /// </summary>
    public enum FreezeContext
    {
        None = 0,
        PresenterItemAddChild = 1,
        PresenterItemRemoveChild = 2,
        PresenterItemUpdateBaseInfo = 4,
        PresenterItemUpdateKeywordList = 8,
        PresenterItemAddAnnotation = 16,
        PresenterItemRemoveAnnotation = 32,
        PresenterItemUpdateAnnotation = 64,
        PresenterItemMatchAddAttachedFile = 128,
        PresenterItemMatchRemoveAttachedFile = 256,
        PresenterItemMatchListAddKeyword = 512,
        PresenterItemMatchListUnassignKeyword = 1024,
        OrganizerRetrievePresenterItemList = 2048,
        OrganizerUpdatePresenterItemMatchList = 4096,
        OrganizerRetrieveFilterList = 8192,
        OrganizerRetrieveCollectionList = 16384,
        OrganizerRetrieveNavigationGroupList = 32768,
        KeywordManagerRetrieve = 65536,
        KeywordManagerUpdate = 131072,
        KeywordManagerUpdate2 = 262144,
        NavigationTreeDefinitionListRetrieve = 524288,
        NavigationTreeDefinitionListUpdate = 1048576,
        PresenterRetrievingMatch = 2097152,
        PresenterLoggingIn = 4194304,
        UploadableChannelRetrieve = 8388608,
        UploadableCollectionRetrieve = 16777216,
        PresenterItemMoveChild=33554432
    }
}
