/*
 * Contract for the match navigator. It holds a match, lists its scenes with their segments, tracks
 * scene expansion, and narrows segments by kind and by search text. It is freezable, editable and
 * activatable, and it raises property changes so bound views follow its state.
 */
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface IMatchNavigatorViewModel : INotifyPropertyChanged, IFreezableViewModel, IEditableViewModel, IActivatableViewModel
	{
		ICommand ToggleExpandSceneCommand { get; }
		ICommand ToggleExpandAllScenesCommand { get; }

		IPresenterItemMatch Match { get; set; }
		IExpandableItem<IPresenterItemMatch> MatchEx { get; }
		ObservableCollection<IMatchNavigatorSceneSegmentListViewModel> SceneList { get; }
		/// <summary>
		/// Typed only as DependencyObject, so callers must cast it to reach anything more specific.
		/// </summary>
		DependencyObject PresenterItemListCVS { get; }
		IPresenterItemSegment SpecialSegment { get; set; }
		IPresenterItem CurrentPresenterItem { get; }

		bool UsePresenterItemList { get; }
		bool CanToggleExpandAllScenes { get; }
		bool ExpandAllScenesState { get; set; }
		bool ShowNormalSegments { get; set; }
		bool ShowAnnotationSegments { get; set; }
		bool ShowCommentedSegments { get; set; }
		bool ShowWaitMessage { get; }
		bool IsShowAnnotationSegmentsVisible { get; }
		bool IsShowNormalSegmentsVisible { get; }
		bool IsShowCommentedSegmentsVisible { get; }
		bool HasOneSceneAndNoSegments { get; }

		string SearchText { get; set; }

		/// <summary>
		/// Single-scene toggling takes the scene explicitly, while the all-scenes toggle uses
		/// ExpandAllScenesState.
		/// </summary>
		bool CanToggleExpandScene(IPresenterItemScene scene);
		void ToggleExpandScene(IPresenterItemScene scene);
		void ToggleExpandAllScenes();
	}
}
