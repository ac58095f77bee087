/*
 * Wraps one navigation tree definition with its list position and name-editing state. Init sets
 * the index and the definition together, and RefreshDisplayedName updates the shown name on
 * demand.
 */
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Presenter
{
	public interface INavigationTreeDefinitionViewModel
	{
		int Index { get; set; }
		NavigationTreeDefinition NavigationTreeDefinition { get; set; }
		string DisplayedName { get; }
		string EditedName { get; set; }
		bool IsEditing { get; set; }
		bool IsDirty { get; set; }

		void Init(int index, NavigationTreeDefinition navigationTreeDefinition);

		void RefreshDisplayedName();
	}
}
