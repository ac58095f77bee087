/*
 * Contract for one level of a navigation tree definition, with an index fixed in Init. Update
 * takes a whole definition, UpdateNavigationTreeLevel sets one level keyword with its filter
 * source, and Reset is offered separately.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
	public interface INavigationTreeLevelViewModel
	{
		int Index { get; }
		Keyword NavigationTreeLevel { get; }
		bool IsDocumentNavigationTreeLevel { get; }
		bool IsSegmentNavigationTreeLevel { get; }
		bool HasDropLevelHint { get; }
		bool IsDroppable { get; }
		bool HasBeenUpdated { get; set; }
		bool ShowVerticalConnector { get; }

		void Init(int index);

		void Update(NavigationTreeDefinition navigationTreeDefinition);
		void UpdateNavigationTreeLevel(Keyword navigationTreeLevel, FilterSourceEnum filterSource);

		void Reset();
	}
}
