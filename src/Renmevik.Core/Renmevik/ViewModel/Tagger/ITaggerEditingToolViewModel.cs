/*
 * Declares an editing tool view model whose boolean switches show or hide the match navigator, the
 * navigation bar, the drawing toolbar, the playback controls and both timelines. Another switch
 * allows or blocks sector navigation.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggerEditingToolViewModel : IEditingToolViewModel, IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
		bool ShowMatchNavigator
		{
			get;
			set;
		}
		bool ShowNavigationBar
		{
			get;
			set;
		}
		bool ShowDrawingToolbar
		{
			get;
			set;
		}
		bool ShowPlaybackControls
		{
			get;
			set;
		}
		bool ShowMiniTimeline
		{
			get;
			set;
		}
		bool ShowLargeTimeline
		{
			get;
			set;
		}
		bool ShowPlaybackToolbar
		{
			get;
			set;
		}
		bool AllowSectorNavigation
		{
			get;
			set;
		}
	}
}
