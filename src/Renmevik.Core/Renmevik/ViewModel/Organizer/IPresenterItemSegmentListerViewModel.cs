/*
 * Specializes the presenter item lister for segments, adding only an initializer for the segment
 * list data retriever.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    public interface IPresenterItemSegmentListerViewModel : IPresenterItemListerViewModel
    {
        void InitPresenterItemSegmentListDataRetriever(IPresenterItemSegmentListDataRetriever presenterItemSegmentListDataRetriever);
    }
}
