/*
 * Hyperlink editing contract: Open and Close report success as bool, commands and Can* flags drive
 * Save and Discard, and outcomes leave through two events.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Renmevik.ViewModel.Session
{
	public interface IHyperlinkEditorViewModel : INotifyPropertyChanged
	{
		ICommand SaveHyperlinkCommand { get; }
		ICommand DiscardHyperlinkCommand { get; }
		
		bool IsVisible { get; }
		bool CanSaveHyperlink { get; }
		bool CanDiscardHyperlink { get; }
		
		event HyperlinkSavedHandler HyperlinkSaved;
		event HyperlinkDiscardedHandler HyperlinkDiscarded;
			
		bool Open(string id, string text, int startIndex, int length);
		bool Close();

		void SaveHyperlink();
		void DiscardHyperlink();
	}
	
	/// <summary>
	/// Saved handlers get the link id, new text and an end index; discarded handlers get only the
	/// id.
	/// </summary>
	public delegate void HyperlinkSavedHandler(string id, string newText, int endOfLinkIndex);
	public delegate void HyperlinkDiscardedHandler(string id);
}
