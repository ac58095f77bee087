/*
 * Builds the filter edit screen from a manage set and a define set, passing each its child view
 * model and the shared command bindings before SetDataContext runs.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	public partial class FilterEditSetControl : DFUserControl
	{
		public FilterEditSetControl()
		{
			this.InitializeComponent();
		}

		public void Init(IFilterEditSetViewModel filterEditSetViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(filterEditSetViewModel, commandBindings);

            // There is no null check here, so both child view models are passed on as they are.
            this.m_filterManageSetControl.Init(filterEditSetViewModel.FilterManageSetViewModel, commandBindings);
			this.m_filterDefineSetControl.Init(filterEditSetViewModel.FilterDefineSetViewModel, commandBindings);

			SetDataContext();
		}
	}
}
