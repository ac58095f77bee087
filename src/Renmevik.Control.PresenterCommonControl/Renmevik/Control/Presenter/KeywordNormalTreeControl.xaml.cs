/*
 * Code-behind for the keyword tree list. Init sets the data context and creates a
 * FilterTreeController over the view model and the list box. Left-button-up events from
 * KeywordNormalControl items are forwarded to that controller with the item's filter view model.
 * Init must run before any click, because the controller is created only there.
 */
using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Interaction logic for KeywordNormalTreeControl.xaml
	/// </summary>
	public partial class KeywordNormalTreeControl : DFUserControl
	{
		FilterTreeController m_filterTreeController;

		public KeywordNormalTreeControl()
		{
			InitializeComponent();
			// The MouseWheelController is built around the list box and no reference to it is kept
			// in this class.
			new MouseWheelController(m_filterListBox);
		}

		public void Init(IKeywordNormalTreeViewModel keywordNormalTreeViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(keywordNormalTreeViewModel, commandBindings);
			SetDataContext();
			m_filterTreeController = new FilterTreeController(keywordNormalTreeViewModel, m_filterListBox);
		}

		void OnFilterMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var keywordControl = sender as KeywordNormalControl;
			if (keywordControl != null)
			{
				var filter = keywordControl.DataContext as IFilterViewModel;
				if (filter != null)
				{
					// Only senders that are KeywordNormalControl items with an IFilterViewModel
					// DataContext reach the controller; all other clicks are ignored.
					m_filterTreeController.OnFilterMouseLeftButtonUp(filter);
				}
			}
		}
	}
}
