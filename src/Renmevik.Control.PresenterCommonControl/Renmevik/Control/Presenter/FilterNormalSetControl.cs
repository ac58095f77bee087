/*
 * Wraps one keyword normal tree. Init passes the view model and command bindings to the base,
 * initialises the tree with its child view model without a null check, and then calls
 * SetDataContext.
 */
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	public partial class FilterNormalSetControl : DFUserControl
	{
		public FilterNormalSetControl()
		{
			this.InitializeComponent();
		}

		public void Init(IFilterNormalSetViewModel filterNormalSetViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(filterNormalSetViewModel, commandBindings);

			this.m_keywordNormalTreeControl.Init(filterNormalSetViewModel.KeywordNormalTreeViewModel, commandBindings);

			SetDataContext();
		}
	}
}
