/*
 * Read-only item state: an overall state, busy flags for retrieve and update, and the last outcome
 * of each.
 */
namespace Renmevik.Model.Presenter
{
    /// <summary>Information about state for presenter item</summary>
    public interface IPresenterItemState
    {
        PresenterItemStateEnum State { get; }
        bool IsRetrievingData { get; }
        bool IsUpdatingData { get; }
        PresenterItemPropertyState LastRetrieveState { get; }
        PresenterItemPropertyState LastUpdateState { get; }
    }
}
