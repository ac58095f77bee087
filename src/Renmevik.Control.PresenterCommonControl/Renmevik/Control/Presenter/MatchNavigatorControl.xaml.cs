/*
 * Code-behind for a match navigator. Once Init has set the data context and subscribed to the view
 * model, it keeps the presenter item list box scrolled to the current item.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	public partial class MatchNavigatorControl : DFUserControl
	{
		public MatchNavigatorControl()
		{
			InitializeComponent();

			new MouseWheelController(m_scrollViewer);
			new MouseWheelController(m_presenterItemListBox);
		}

		public void Init(IMatchNavigatorViewModel matchNavigatorViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(matchNavigatorViewModel, commandBindings);

			SetDataContext();

			matchNavigatorViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(matchNavigatorViewModel_PropertyChanged);
		}

		private void matchNavigatorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "CurrentPresenterItem"))
			{
				if (DataContext is IMatchNavigatorViewModel matchNavigatorViewModel)
				{
					// Scrolling happens only when the item list is in use and the current item is
					// a scene or a segment. Other item kinds and a null item leave the list where
					// it is.
					if (matchNavigatorViewModel.UsePresenterItemList)
					{
						if (matchNavigatorViewModel.CurrentPresenterItem is Renmevik.Model.Presenter.IPresenterItemScene ||
							matchNavigatorViewModel.CurrentPresenterItem is Renmevik.Model.Presenter.IPresenterItemSegment)
						{
							m_presenterItemListBox.ScrollIntoView(matchNavigatorViewModel.CurrentPresenterItem);
						}
					}
				}
			}

		}
	}
}
