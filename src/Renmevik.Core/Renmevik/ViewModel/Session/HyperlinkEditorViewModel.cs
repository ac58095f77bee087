/*
 * Edits a hyperlink that replaces a selected span of text. Open records the id, the original text
 * and the selected range, pre-fills the URL and shows the editor. SaveHyperlink builds the link,
 * splices it in place of the range and raises HyperlinkSaved with the id, the new text and the
 * caret position after the link. DiscardHyperlink hides the editor and raises HyperlinkDiscarded.
 * The constructor binds both shared PresenterCommands, and saving is enabled only while Url parses
 * as an absolute URI.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public class HyperlinkEditorViewModel : ViewModelBase, IHyperlinkEditorViewModel, INotifyPropertyChanged
	{
		public event HyperlinkSavedHandler HyperlinkSaved;
		public event HyperlinkDiscardedHandler HyperlinkDiscarded;

		public HyperlinkEditorViewModel()
		{
			InitCommandBindings();
		}

		/// <summary>
		/// Returns false while the editor is already visible, so an edit in progress is not
		/// overwritten. Substring throws ArgumentOutOfRangeException when the range falls outside
		/// the text.
		/// </summary>
		public bool Open(string id, string text, int startIndex, int length)
		{
			if (IsVisible)
				return false;
			Url = "http://";
			DisplayedText = text.Substring(startIndex, length);
			IsVisible = true;
			m_id = id;
			m_orgText = text;
			m_startIndex = startIndex;
			m_orgLength = length;
			FocusProperty = "DisplayedText";
			return true;
		}

		public bool Close()
		{
			if (!IsVisible)
				return false;
			IsVisible = false;
			return true;
		}

		public string DisplayedText
		{
			get { return m_displayedText; }
			set
			{
				m_displayedText = value;
				RaisePropertyChanged("DisplayedText");
			}
		}

		public string Url
		{
			get { return m_url; }
			set
			{
				m_url = value;
				RaisePropertyChanged("Url");
				// Re-evaluates the save command, because CanSaveHyperlink depends on the URL.
				RaiseCanExecuteChanged(SaveHyperlinkCommand);
			}
		}

		public bool OpenNewBrowserWindow
		{
			get { return m_openNewBrowserWindow; }
			set
			{
				m_openNewBrowserWindow = value;
				RaisePropertyChanged("OpenNewBrowserWindow");
			}
		}

		public bool IsVisible
		{
			get { return m_isVisible; }
			set
			{
				m_isVisible = value;
				RaisePropertyChanged("IsVisible");
			}
		}

		#region SaveHyperlinkCommand
		public ICommand SaveHyperlinkCommand
		{
			get { return PresenterCommands.SaveHyperlinkCommand; }
		}

		void SaveHyperlink_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			SaveHyperlink();
			e.Handled = true;
		}

		void SaveHyperlink_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanSaveHyperlink;
		}

		public void SaveHyperlink()
		{
			string displayedText = DisplayedText;
			string url = Url;
			if (displayedText.Length > 0 || !m_openNewBrowserWindow)
			{
				string target = m_openNewBrowserWindow ? "_blank" : "_self";
				if (displayedText.Length == 0)
				{
					displayedText = url;
				}
				url = DataFormatter.CreateHyperlinkCode(url, displayedText, target);
			}
			string textUpToHyperlink = m_orgText.Substring(0, m_startIndex);
			string textStartingAtHyperlink = m_orgText.Substring(m_startIndex + m_orgLength);
			string result = textUpToHyperlink + url + textStartingAtHyperlink;
			int caretPos = m_startIndex + url.Length;
			IsVisible = false;
			if (HyperlinkSaved != null)
			{
				HyperlinkSaved(m_id, result, caretPos);
			}
		}

		/// <summary>
		/// Uri.TryCreate with UriKind.Absolute rejects relative strings, so a URL without a scheme
		/// keeps Save disabled.
		/// </summary>
		public bool CanSaveHyperlink
		{
			get
			{
				System.Uri uri;
				return System.Uri.TryCreate(m_url, System.UriKind.Absolute, out uri);
			}
		}
		#endregion

		#region DiscardHyperlinkCommand
		public ICommand DiscardHyperlinkCommand
		{
			get { return PresenterCommands.DiscardHyperlinkCommand; }
		}

		void DiscardHyperlink_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			DiscardHyperlink();
			e.Handled = true;
		}

		void DiscardHyperlink_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDiscardHyperlink;
		}

		public void DiscardHyperlink()
		{
			IsVisible = false;
			if (HyperlinkDiscarded != null)
			{
				HyperlinkDiscarded(m_id);
			}
		}

		public bool CanDiscardHyperlink
		{
			// Discarding is always allowed.
			get { return true; }
		}
		#endregion

		void InitCommandBindings()
		{
			// The handlers are attached as local bindings to the shared command instances that
			// SaveHyperlinkCommand and DiscardHyperlinkCommand expose.
			AddLocalCommandBinding(PresenterCommands.SaveHyperlinkCommand,
				SaveHyperlink_Execute, SaveHyperlink_CanExecute);
			AddLocalCommandBinding(PresenterCommands.DiscardHyperlinkCommand,
				DiscardHyperlink_Execute, DiscardHyperlink_CanExecute);
		}

		private string m_id;
		private string m_orgText;
		int m_startIndex;
		int m_orgLength;

		private string m_displayedText = string.Empty;
		private string m_url = string.Empty;
		/// <summary>
		/// Opening in a new window is the default, which gives the target "_blank".
		/// </summary>
		private bool m_openNewBrowserWindow = true;
		private bool m_isVisible;
	}
}
