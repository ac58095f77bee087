/*
 * Relays filter changes: NotifyFiltersModified calls every FiltersModified subscriber with no
 * arguments, and does nothing when there are none.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.SessionCommon
{
	public class FilterManager : IFilterManager
	{
		public FilterManager()
		{
		}

		#region IFilterManager Members

		public event FiltersModifiedHandler FiltersModified;

		public void NotifyFiltersModified()
		{
			FiltersModifiedHandler handler = FiltersModified;
			if (handler != null)
			{
				handler();
			}
		}
		#endregion
	}
}
