namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Creates the editing tools of a tagger.
	/// </summary>
	public interface IEditingToolFactory
	{
	}

	/// <summary>
	/// View model of an editing tool.
	/// </summary>
	public interface IEditingToolViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
	}

	/// <summary>
	/// Gives a text input handler the text node being edited.
	/// </summary>
	public interface IEditedTextNodeProvider
	{
	}
}
