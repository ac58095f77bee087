/*
 * Base for local navigation groups: it holds the group's presenter items, a selection flag and a
 * thumbnail reference. It raises property-changed notifications so bindings re-read the count and
 * thumbnail when items are added or removed. Items either come from a slice of a lister's list or
 * start empty and are added one by one. Thumbnail uses PresenterItemForThumbnail when that is set,
 * and otherwise the first item with a known state. Derived groups supply GroupName and, where they
 * need one, an ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Renmevik.Library.Base;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using System.Windows.Input;

namespace Renmevik.ViewModel.Organizer
{
    public abstract class LocalNavigationGroupBase : ViewModelBase, INavigationGroupViewModelEx
	{
		/// <summary>
		/// AddPresenterItem keeps this list free of duplicates, but the slicing constructor copies
		/// whatever the lister holds.
		/// </summary>
		protected List<IPresenterItem> m_presenterItems;

		public abstract string GroupName
		{
			get;
		}

		public LocalNavigationGroupBase(IPresenterItemListerViewModel itemLister, int firstItemIndex, int count)
		{
			Guard.ArgumentNull<IPresenterItemListerViewModel>("itemLister", itemLister);
			// An int cannot be null, so these guards catch no bad index or count; negative or
			// oversized values just yield a shorter or empty slice.
			Guard.ArgumentNull<int>("firstItemIndex", firstItemIndex);
			Guard.ArgumentNull<int>("count", count);

			// Keeps positions from firstItemIndex up to but not including firstItemIndex+count, so
			// 10 and 5 keep positions 10–14; ToList copies them, so later changes to the lister's
			// list do not reach the group.
			m_presenterItems = itemLister.PresenterItemList.Where((item, index) => index >= firstItemIndex && index < (firstItemIndex + count)).ToList();
		}

		public LocalNavigationGroupBase()
		{
			m_presenterItems = new List<IPresenterItem>();
		}

		#region Group selection

		public bool IsNavGroupSelected
		{
			get
			{
				return m_isSelected;
			}
			set
			{
				// No notification is raised when the value is unchanged.
				if (m_isSelected == value)
				{
					return;
				}

				m_isSelected = value;
				RaisePropertyChanged("IsNavGroupSelected");
			}
		}
		bool m_isSelected;

		#endregion

		#region Group Thumbnail

		/// <summary>
		/// The PresenterItem from which we pick the thumbnail. Usually the ContentReference of a PI in the group.
		/// </summary>
		public DCPReference PresenterItemForThumbnail
		{
			get
			{
				return m_presenterItemForThumbnail;
			}
			set
			{
				// Unlike IsNavGroupSelected, this setter raises the notification even when the
				// value does not change.
				m_presenterItemForThumbnail = value;
				RaisePropertyChanged("PresenterItemForThumbnail");
			}
		}
		DCPReference m_presenterItemForThumbnail = null;

		#endregion

		public IEnumerable<IPresenterItem> PresenterItemList
		{
			get
			{
				return m_presenterItems;
			}
		}

		/// <summary>
		/// Add a presenter item to the group
		/// </summary>
		/// <param name="presenterItem"></param>
		public void AddPresenterItem(IPresenterItem presenterItem)
		{
			// Do not duplicate PresenterItems
			if (!m_presenterItems.Contains(presenterItem))
			{
				m_presenterItems.Add(presenterItem);
			}
			// Raised even for a duplicate that changed nothing; VideoCount, Thumbnail and
			// HasThumbnail are computed from the list, so bindings must be told to re-read them.
			RaisePropertyChanged("VideoCount");
			RaisePropertyChanged("Thumbnail");
			RaisePropertyChanged("HasThumbnail");
			RaisePropertyChanged("PresenterItemList");
        }

		public void RemovePresenterItem(IPresenterItem presenterItem)
		{
			// Removing an item that is absent leaves the list unchanged but still raises the
			// notifications.
			m_presenterItems.Remove(presenterItem);
			// If the PI is the reference for the thumbnail, we need to get another one in the group
			if (this.PresenterItemForThumbnail == presenterItem.ContentReference && m_presenterItems.Count() > 0)
			{
				// The first remaining item takes over the thumbnail reference; if the group is now
				// empty the old reference stays, and Thumbnail returns null because VideoCount is
				// zero.
				this.PresenterItemForThumbnail = m_presenterItems.First().ContentReference;
			}
			RaisePropertyChanged("VideoCount");
			RaisePropertyChanged("Thumbnail");
			RaisePropertyChanged("HasThumbnail");
			RaisePropertyChanged("PresenterItemList");
        }

		#region INavigationGroupViewModel

		public ICommand NavigationForwardCommand
		{
			get
			{
				// Local groups expose no forward command and no topic, and their content type is
				// Unknown; of these, only ContentType can be overridden.
				return null;
			}
		}

		public Keyword GroupTopic
		{
			get
			{
				return default(Keyword);
			}
		}

		public virtual NavigationGroupContentType ContentType
		{
			get
			{
				return NavigationGroupContentType.Unknown;
			}
		}

		public int VideoCount
		{
			get
			{
                // Counts only items whose state is not Unknown, so the count can be lower than the
                // size of the list.
                return PresenterItemList.Where(x => x.State != PresenterItemStateEnum.Unknown).Count();
            }
		}

        public string Thumbnail
        {
            get
            {
                string thumbnail = null;

                // With no known-state items there is no thumbnail, even when a reference is set.
                if (VideoCount > 0)
                {
                    IPresenterItem piForThumbnail = null;
                    if (PresenterItemForThumbnail != null)
                    {
                        // When a reference is set but no item carries it, the result is null with
                        // no fallback, and the match may be an item in Unknown state.
                        piForThumbnail = PresenterItemList.FirstOrDefault(x => x.ContentReference == PresenterItemForThumbnail);
                    }
                    else
                    {
                        piForThumbnail = PresenterItemList.FirstOrDefault(x => x.State != PresenterItemStateEnum.Unknown);
                    }
                    if (piForThumbnail != null)
                    {
                        thumbnail = piForThumbnail.Thumbnail;
                    }
                }

                return thumbnail;
            }
        }

		public bool HasThumbnail
		{
			get
			{
				// Recomputes Thumbnail on every read.
				return !string.IsNullOrEmpty(Thumbnail);
			}
		}

        public NavigationGroupLayoutEnum NavigationGroupLayout { get; set; }
        public bool ShowNameRightThumbnail
        {
            get
            {
                return false;
            }
        }

        public bool IsGroupRoot
        {
            get
            {
                return false;
            }
        }
        #endregion 

        #region IConparable

        /// <summary>
        /// Overrides assume that 'obj' is of the exact type in which we are in
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual int CompareTo(object obj)
		{
			// Every pair compares as 0 here, so groups without an override have no defined order
			// when sorted.
			return 0;
		}

		#endregion
	}
}
