using System.Windows.Controls;

using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	public partial class ShareControl : DFUserControl
	{
		#region Constructor / Destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public ShareControl()
		{
			InitializeComponent();
			// The wheel controllers are created once, against named parts that exist only after
			// InitializeComponent.
			new MouseWheelController(m_userListScrollViewer);
			new MouseWheelController(m_mailMessageTextBox);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Initializes the control
		/// </summary>
		public void Init(IShareViewModel shareViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(shareViewModel, commandBindings);
			// The view model is kept alongside the data context that the base Init uses.
			m_shareViewModel = shareViewModel;
			SetDataContext();
		}   
		#endregion

		/// <summary>
		/// Selects all the text in the TextBox when it gets the focus
		/// </summary>
		private void TextBoxLink_GotFocus(object sender, RoutedEventArgs e)
		{
			// Selecting the whole link on focus lets the user copy it in one step.
			TextBoxLink.SelectAll();
		}

		private IShareViewModel m_shareViewModel;
	}
}
