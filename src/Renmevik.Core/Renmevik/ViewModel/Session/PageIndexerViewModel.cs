/*
 * Turns the state of a wrapped paging view model into a flat, bindable list of page links: an
 * optional Previous entry, one numbered entry per page index, and an optional Next entry. The list
 * is rebuilt when a paging view model is attached and whenever that view model reports a change to
 * PageIndexList or PageIndexListMaxSize. The first and last entries get flags so a view can style
 * the ends differently.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.ViewModel.Session.Resources;

namespace Renmevik.ViewModel.Session
{
    public class PageIndexerViewModel : ViewModelBase, IPageIndexerViewModel
    {
        #region Properties
		private IPagingViewModel m_pagingViewModel;

        public IPagingViewModel WrappedPagingViewModel
        {
			set
            {
				// The handler is detached from the old view model before the field is replaced, so
				// the old instance stops triggering rebuilds of this list.
				if (m_pagingViewModel != null)
                {
					m_pagingViewModel.PropertyChanged -= new PropertyChangedEventHandler(PagingViewModel_PropertyChanged);
                }

				m_pagingViewModel = value;

				if (m_pagingViewModel != null)
                {
					BuildPageIndexList();
					m_pagingViewModel.PropertyChanged += new PropertyChangedEventHandler(PagingViewModel_PropertyChanged);
                }
			}

			get { return m_pagingViewModel; }
        }

        private ObservableCollection<PageIndex> m_pageIndexList = new ObservableCollection<PageIndex>();
        public ObservableCollection<PageIndex> PageIndexList
        {
			get { return m_pageIndexList; }
        }

		#endregion

		#region Event Handlers

		private void PagingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			// PagingViewModel raises "PageIndexList" from both its page-index notifications and
			// its PageIndexListMaxSize setter, so either change lands here.
			if (IsProperty(sender, e, "PageIndexList") || IsProperty(sender, e, "PageIndexListMaxSize"))
            {
				BuildPageIndexList();
			}
		}

		#endregion

		#region Implementation

		/// <devdoc>
		/// Depending on the current state of the paging view model, builds the list of existing pages and populates it
		/// with any "Next" or "Previous" commands that should be there.
		/// </devdoc>
		private void BuildPageIndexList()
		{
			// The list is rebuilt from scratch on every call; entries are never updated in place.
			m_pageIndexList.Clear();

			if (!m_pagingViewModel.IsFirstPage)
            {
				m_pageIndexList.Add(new PageIndex()
				{
					Label = SessionCommonViewModelStrings.IDS_PREVIOUS_PAGE,
					SelectPageCommand = m_pagingViewModel.DecrementPageIndexCommand
				});
			}

			// Labels are 1-based while parameters stay 0-based, e.g. page index 2 shows "3".
			foreach (long pageIndex in m_pagingViewModel.PageIndexList)
			{
				PageIndex p = new PageIndex()
				{
					Label = (pageIndex + 1).ToString(),
					SelectPageCommand = m_pagingViewModel.SelectPageCommand,
					SelectPageCommandParameter = pageIndex
				};

				m_pageIndexList.Add(p);
			}

			if (!m_pagingViewModel.IsLastPage)
			{
				m_pageIndexList.Add(new PageIndex()
				{
					Label = SessionCommonViewModelStrings.IDS_NEXT_PAGE,
					SelectPageCommand = m_pagingViewModel.IncrementPageIndexCommand
				});
			}

			// Example: page indexes {0,1,2} on a middle page give Previous, "1", "2", "3", Next;
			// IsFirst goes on Previous and IsLast on Next. A single entry gets both flags.
			if (m_pageIndexList.Count != 0)
			{
				m_pageIndexList[0].IsFirst = true;
				m_pageIndexList[m_pageIndexList.Count - 1].IsLast = true;
			}
		}

        #endregion

	}
}
