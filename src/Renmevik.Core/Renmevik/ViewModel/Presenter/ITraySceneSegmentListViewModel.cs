/*
 * Groups one scene with an observable list of segments for the tray.
 */
using Renmevik.Model.Presenter;
using System.Collections.ObjectModel;

namespace Renmevik.ViewModel.Presenter
{
	public interface ITraySceneSegmentListViewModel
	{
		IPresenterItemScene Scene { get; }
		ObservableCollection<IPresenterItemSegment> SegmentList { get; }
	}
}
