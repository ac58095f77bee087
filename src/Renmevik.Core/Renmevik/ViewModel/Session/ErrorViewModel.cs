/*
 * Bindable state for an error display: a message, its visibility and whether a link is shown. Each
 * setter raises PropertyChanged even when the value is unchanged.
 */
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public class ErrorViewModel : ViewModelBase, IErrorViewModel
	{
		public ErrorViewModel()
		{
		}

		public string Message
		{
			get
			{
				return m_message;
			}
			set
			{
				m_message = value;
				RaisePropertyChanged("Message");
			}
		}

		public bool IsVisible
		{
			get
			{
				return m_isVisible;
			}
			set
			{
				m_isVisible = value;
				RaisePropertyChanged("IsVisible");
			}
		}

		public bool ShowRenmevikTVLink
		{
			get
			{
				return m_showRenmevikTVLink;
			}
			set
			{
				m_showRenmevikTVLink = value;
				RaisePropertyChanged("ShowRenmevikTVLink");
			}
		}

		private bool m_isVisible;
		private string m_message;
		private bool m_showRenmevikTVLink;
	}
}
