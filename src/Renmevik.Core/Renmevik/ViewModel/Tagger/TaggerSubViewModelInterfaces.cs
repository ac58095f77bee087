namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The playback controls and timelines below the tagger's video.
	/// </summary>
	public interface IPlaybackControlsViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Heights in pixels the view measures and gives the view model to lay the controls out.
		/// </summary>
		float StaticToolbarHeight { get; set; }
		float StaticTimecodeHeight { get; set; }
		float StaticThinTimelineHeight { get; set; }
		float StaticLargeTimelineHeight { get; set; }
		float DynamicTimelineHeight { get; }

		bool IsEditable { get; }
		bool IsExpanded { get; }
		bool IsToolbarExpanded { get; }
		bool IsThinTimelineExpanded { get; }
		bool IsLargeTimelineExpanded { get; }
		SectorEditorButtonDisplayMode SectorEditorButtonDisplayMode { get; }

		void RaiseTogglePlayPauseRequested();
		void RaiseOpenSectorEditorRequested();
	}

	/// <summary>
	/// The pages of the tagger's presenter item info editor.
	/// </summary>
	public interface IPresenterItemEditorPageControlViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
	}

	/// <summary>
	/// What the tagger's drawings are made on.
	/// </summary>
	public enum EditTarget
	{
	}
}
