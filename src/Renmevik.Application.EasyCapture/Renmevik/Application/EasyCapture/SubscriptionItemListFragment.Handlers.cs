using Android.Widget;

namespace Renmevik.Application.EasyCapture
{
	public partial class SubscriptionItemListFragment
	{
		/// <summary>
		/// A subscription row opens nothing on its own: the click is left unhandled, so the list
		/// keeps its default behaviour. Sharing goes through the row's ellipsis menu.
		/// </summary>
		private void OnListViewChildClicked(object sender, ExpandableListView.ChildClickEventArgs e)
		{
			e.Handled = false;
		}
	}
}
