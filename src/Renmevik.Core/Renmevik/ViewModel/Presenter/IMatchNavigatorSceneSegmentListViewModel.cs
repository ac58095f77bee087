/*
 * Groups one scene with an observable segment list for display in the match navigator.
 */
using Renmevik.Model.Presenter;
using System.Collections.ObjectModel;

namespace Renmevik.ViewModel.Presenter
{
	public interface IMatchNavigatorSceneSegmentListViewModel
	{
		IPresenterItemScene Scene { get; }
		ObservableCollection<IPresenterItemSegment> SegmentList { get; }
	}
}
