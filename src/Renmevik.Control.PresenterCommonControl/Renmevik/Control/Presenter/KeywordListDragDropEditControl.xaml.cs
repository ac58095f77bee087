/*
 * Code-behind for a keyword list editor that forwards text box input and focus changes to an
 * IKeywordListDragDropEditViewModel found in DataContext. Init registers the view model with the
 * base control, listens for its PropertyChanged and then sets the data context. When the view
 * model asks for focus on the last keyword, the scroll viewer moves to the end. On load, the
 * control asks the view model to re-check whether two presenter commands can run, and HasHeader
 * shows or collapses the header element.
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
	public partial class KeywordListDragDropEditControl : DFUserControl
	{
		public static readonly DependencyProperty HasHeaderProperty =
			DependencyProperty.Register(
			"HasHeader",
			typeof(bool),
			typeof(KeywordListDragDropEditControl),
			new PropertyMetadata(new PropertyChangedCallback(HasHeaderPropertyChanged)));


		public KeywordListDragDropEditControl()
		{
			InitializeComponent();

			Loaded += new RoutedEventHandler(KeywordListDragDropEditControl_Loaded);
			m_manualKeywordTextBox.KeyDown += new KeyEventHandler(m_manualKeywordTextBox_KeyDown);
			m_manualKeywordTextBox.GotFocus += new RoutedEventHandler(m_manualKeywordTextBox_GotFocus);
			m_manualKeywordTextBox.LostFocus += new RoutedEventHandler(m_manualKeywordTextBox_LostFocus);

			new MouseWheelController(m_scrollViewer);
		}

		private void m_manualKeywordTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Pressing Return adds whatever ManualKeyword currently holds. Nothing happens if
			// DataContext is not the expected view model.
			if (e.Key == Key.Return)
			{
				if (this.DataContext is IKeywordListDragDropEditViewModel keywordListDragDropEditViewModel)
				{
					keywordListDragDropEditViewModel.AddKeyword(keywordListDragDropEditViewModel.ManualKeyword);
				}
			}
		}

		private void m_manualKeywordTextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			if (this.DataContext is IKeywordListDragDropEditViewModel keywordListDragDropEditViewModel)
			{
				// The manual text box's focus state is mirrored into the view model on both gain
				// and loss.
				keywordListDragDropEditViewModel.IsManualKeywordTextBoxFocused = true;
			}
		}

		private void m_manualKeywordTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			if (this.DataContext is IKeywordListDragDropEditViewModel keywordListDragDropEditViewModel)
			{
				keywordListDragDropEditViewModel.IsManualKeywordTextBoxFocused = false;
			}
		}

		public void Init(IKeywordListDragDropEditViewModel keywordListDragDropEditViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(keywordListDragDropEditViewModel, commandBindings);

			keywordListDragDropEditViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(keywordListDragDropEditViewModel_PropertyChanged);

			SetDataContext();
		}

		private void keywordListDragDropEditViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a FocusProperty change whose value is LastKeyword is acted on; other values and
			// properties are ignored.
			if (IsProperty(sender, e, "FocusProperty"))
			{
				if (this.DataContext is IFocusableViewModel focusableViewModel)
				{
					if (focusableViewModel.FocusProperty == "LastKeyword")
					{
						// The scroll is queued on the dispatcher rather than run inline, so it
						// happens after this change notification has returned. The scroll viewer
						// clamps Double.MaxValue to its bottom.
						Dispatcher.BeginInvoke(
							new Action(
								delegate ()
								{
									m_scrollViewer.ScrollToVerticalOffset(Double.MaxValue);
								}
							)
						);
					}
				}
			}
		}

		private void KeywordListDragDropEditControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.DataContext is IViewModelBase viewModelBase)
			{
				viewModelBase.RaiseCanExecuteChangedEx(PresenterCommands.ActivateKeywordManageTreeCommand);
				viewModelBase.RaiseCanExecuteChangedEx(PresenterCommands.FilterKeywordCommand);
			}
		}

		public bool HasHeader
		{
			get
			{
				return (bool)GetValue(HasHeaderProperty);
			}
			set
			{
				SetValue(HasHeaderProperty, value);
			}
		}

		public static void HasHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is KeywordListDragDropEditControl keywordListDragDropEditControl)
			{
				keywordListDragDropEditControl.HasHeader_private = (bool)e.NewValue;
			}
		}

		protected bool HasHeader_private
		{
			set
			{
				// HasHeader defaults to false, so this runs only once the property is set to true
				// or toggled afterwards. Until then the header keeps its initial visibility.
				m_header.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
			}
		}
	}
}
