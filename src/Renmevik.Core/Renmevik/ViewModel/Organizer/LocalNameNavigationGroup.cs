/*
 * Navigation group for a name range with start and end keys; it displays the start key followed by
 * an ellipsis and only stores and exposes the end key. It keeps the base CompareTo, so every pair
 * of name groups compares equal.
 */
using Renmevik.Common;
using System.Linq;
using System.Text;

namespace Renmevik.ViewModel.Organizer
{
    public class LocalNameNavigationGroup : LocalNavigationGroupBase
	{
		private string m_startNameQuery;
		private string m_endNameQuery;

		public LocalNameNavigationGroup(string startNameQuery, string endNameQuery)
		{
			m_startNameQuery = Guard.ArgumentNull<string>("startNameQuery", startNameQuery);
			m_endNameQuery = Guard.ArgumentNull<string>("endNameQuery", endNameQuery);
		}

		public string StartNameQuery
		{
			get
			{
				return m_startNameQuery;
			}
		}

		public string EndNameQuery
		{
			get
			{
				return m_endNameQuery;
			}
		}

		public override string GroupName
		{
			get
			{
				StringBuilder groupName = new StringBuilder();
				// The start key is used as given, e.g. "A" becomes "A...".
				groupName.Append(m_startNameQuery);
				groupName.Append("...");
				return groupName.ToString();
			}
		}
	}
}
