/*
 * Declares a retriever started by RetrieveData, whose outcome is reported through the Finished or
 * Error events.
 */
namespace Renmevik.Model.Presenter
{
    public interface IPresenterItemMatchDataRetriever
    {
        void RetrieveData();
        event MatchDataRetrieverFinishedHandler Finished;

        event MatchDataRetrieverErrorHandler Error;
    }
}
