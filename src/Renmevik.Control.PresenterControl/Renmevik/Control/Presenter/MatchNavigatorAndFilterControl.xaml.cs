using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// The match navigator and the keyword filter editor in one place, the view model's mode
	/// showing one of them; its buttons switch between selecting, managing and defining.
	/// </summary>
	public partial class MatchNavigatorAndFilterControl : DFUserControl
	{
		public MatchNavigatorAndFilterControl()
		{
			InitializeComponent();
		}

		public void Init(IMatchNavigatorAndFilterViewModel matchNavigatorAndFilterViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(matchNavigatorAndFilterViewModel, commandBindings);

			m_matchNavigatorControl.Init(matchNavigatorAndFilterViewModel.MatchNavigatorViewModel, commandBindings);
			// The embedded presenter has no filter editor.
			if (matchNavigatorAndFilterViewModel.FilterEditSetViewModel != null)
				m_filterEditSetControl.Init(matchNavigatorAndFilterViewModel.FilterEditSetViewModel, commandBindings);

			SetDataContext();
		}
	}
}
