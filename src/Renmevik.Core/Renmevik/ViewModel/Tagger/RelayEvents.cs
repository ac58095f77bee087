/*
 * Declares the delegate signatures for tagger events: filter stats permission requests, segments
 * deleted or added (with SegmentEventArgs), and opened presenter item matches.
 */
using System.Linq.Expressions;

namespace Renmevik.ViewModel.Tagger
{
    #region Handlers

    /// <param name="sender">The afected filter stats</param>
    public delegate void FilterPermissionRequestedHandler(IFilterStatsViewModel sender);

    public delegate void SegmentDeletedOrAddedEventHandler(object sender, SegmentEventArgs e);

    public delegate void MedialessMatchOpenedHandler(Model.Presenter.IPresenterItemMatch match);
   

    #endregion
}
