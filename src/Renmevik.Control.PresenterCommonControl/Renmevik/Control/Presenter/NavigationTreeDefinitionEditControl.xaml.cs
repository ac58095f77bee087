using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// The levels of the navigation tree being edited (NavigationTreeDefinitionListEditControl):
	/// one NavigationTreeLevelControl per level, each taking a keyword dropped on it.
	/// </summary>
	public partial class NavigationTreeDefinitionEditControl : DFUserControl
	{
		public NavigationTreeDefinitionEditControl()
		{
			InitializeComponent();
		}

		public void Init(INavigationTreeDefinitionEditViewModel navigationTreeDefinitionEditViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(navigationTreeDefinitionEditViewModel, commandBindings);
			SetDataContext();
		}
	}
}
