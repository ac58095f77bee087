/*
 * Code-behind for a keyword list editor. When its view model asks for focus on the last keyword,
 * it scrolls to the bottom and then focuses the head text box of the next KeywordManualEditControl
 * that loads.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	public partial class KeywordListManualEditControl : DFUserControl
	{
		public KeywordListManualEditControl()
		{
			InitializeComponent();

			new MouseWheelController(m_scrollViewer);
		}

		public void Init(IKeywordListManualEditViewModel keywordListManualEditViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(keywordListManualEditViewModel, commandBindings);

			keywordListManualEditViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(keywordListManualEditViewModel_PropertyChanged);

			SetDataContext();
		}

		private void keywordListManualEditViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "FocusProperty"))
			{
				if (DataContext is IFocusableViewModel focusableViewModel)
				{
					if (focusableViewModel.FocusProperty == "LastKeyword")
					{
						Dispatcher.BeginInvoke(
							new Action(
								delegate ()
								{
									m_scrollViewer.ScrollToVerticalOffset(Double.MaxValue);
								}
							)
						);

						// Focus is not moved here. The flag carries the request to the Loaded
						// handler of a KeywordManualEditControl.
						m_focusOnNewKeywordManualEditControlPending = true;
					}
				}
			}
		}

		private void KeywordManualEditControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Only the first editor that loads while the flag is set gets focus, because the flag
			// is cleared right after.
			if (sender is KeywordManualEditControl keywordManualEditControl && m_focusOnNewKeywordManualEditControlPending)
			{
				keywordManualEditControl.m_headTextBox.Focus();
				m_focusOnNewKeywordManualEditControlPending = false;
			}
		}

		private bool m_focusOnNewKeywordManualEditControlPending = false;

	}
}
