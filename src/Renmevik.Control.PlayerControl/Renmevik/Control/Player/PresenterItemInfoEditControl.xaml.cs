/*
 * Edits a presenter item's name, description and keywords: Init hands the keyword view models to
 * the two keyword edit controls, and the view model moves keyboard focus by raising a change of
 * FocusProperty. On load the name box gets focus.
 */
namespace Renmevik.Control.Player
{
	public partial class PresenterItemInfoEditControl : Renmevik.Control.Common.DFUserControl
	{
		public PresenterItemInfoEditControl ()
		{
			InitializeComponent ();
			new Renmevik.Control.Common.MouseWheelController (this.m_descriptionTextBox);
			this.Loaded += new System.Windows.RoutedEventHandler (PresenterItemInfoEditControl_Loaded);
		}

		public void Init (Renmevik.ViewModel.Player.IPresenterItemInfoEditViewModel presenterItemInfoEditViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
		{
			base.Init (presenterItemInfoEditViewModel, commandBindings);
			this.m_keywordListManualEditControl.Init (presenterItemInfoEditViewModel.KeywordListManualEditViewModel, commandBindings);
			this.m_keywordListDragDropEditControl.Init (presenterItemInfoEditViewModel.KeywordListDragDropEditViewModel, commandBindings);
			// The handler reads the view model back from DataContext, so focus requests take
			// effect only once SetDataContext below has run.
			presenterItemInfoEditViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler (presenterItemInfoEditViewModel_PropertyChanged);
			this.SetDataContext ();
		}

		void PresenterItemInfoEditControl_Loaded (object sender, System.Windows.RoutedEventArgs e)
		{
			this.m_nameTextBox.Focus ();
		}

		void presenterItemInfoEditViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (Renmevik.Control.Common.DFUserControl.IsProperty (sender, e, "FocusProperty"))
			{
				Renmevik.ViewModel.IFocusableViewModel focusableViewModel = this.DataContext as Renmevik.ViewModel.IFocusableViewModel;
				if (focusableViewModel != null)
				{
					// Only "Name" and "Description" move focus; any other value, null included, is
					// ignored.
					if (focusableViewModel.FocusProperty == "Name")
					{
						this.m_nameTextBox.Focus ();
					}
					else if (focusableViewModel.FocusProperty == "Description")
					{
						this.m_descriptionTextBox.Focus ();
					}
				}
			}
		}
	}
}
