namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The tagger's presentation mode: one item at a time with its audio comment.
	/// </summary>
	public interface IPresentationViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
	}
}
