/*
 * Combines the keyword-manager retrieval and update contracts with change notification, exposing
 * the current document and segment managers, bool-returning Get methods and a KeywordUpdated
 * event.
 */
using System.ComponentModel;

namespace Renmevik.Model.Session
{
    public interface IKeywordManagerHolder : INotifyPropertyChanged, IKeywordManagerDataRetriever, IKeywordManagerDataUpdater
    {
        KeywordManager DocumentKeywordManager { get; }
        KeywordManager SegmentKeywordManager { get; }

        bool GetDocumentKeywordManager();
        bool GetSegmentKeywordManager();

        event KeywordUpdatedHandler KeywordUpdated;
    }
}
