/*
 * Navigation group for one presenter-item collection: its name comes from the collection, and
 * groups sort by collection Id.
 */
using System;

using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Organizer
{
    public class LocalCollectionNavigationGroup : LocalNavigationGroupBase
	{
		public LocalCollectionNavigationGroup(IPresenterItemCollection piCollection)
		{
			// The guarded value is stored as is; GroupName and CompareTo dereference Collection
			// without further checks.
			Collection = Guard.ArgumentNull<IPresenterItemCollection>("piCollection", piCollection);
		}

		public IPresenterItemCollection Collection
		{
			get;
			private set;
		}

		public override string GroupName
		{
			get
			{
				string groupName = Collection.Name;

				// Null or empty collection names fall back to a fixed English label rather than a
				// resource string.
				if (string.IsNullOrEmpty(groupName))
				{
					groupName = "Local collection";
				}

				return groupName;
			}
		}


		#region IComparable

		public override int CompareTo(object obj)
		{
			// This is a hard cast, so comparing with a group of another type throws
			// InvalidCastException.
			LocalCollectionNavigationGroup other = (LocalCollectionNavigationGroup)obj;

			return Collection.Id.CompareTo(other.Collection.Id);
		}

		#endregion
	}

}
