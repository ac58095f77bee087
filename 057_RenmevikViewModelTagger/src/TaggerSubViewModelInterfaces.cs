namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The playback controls and timelines below the tagger's video.
	/// </summary>
	public interface IPlaybackControlsViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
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
