namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Read-only browsing settings. Each value is fixed at construction, and the constructor does
    /// not validate it.
    /// </summary>
    public class BrowsingViewSettings : Renmevik.ViewModel.ISettings,
                                        Renmevik.ViewModel.Session.IBrowsingViewSettings
	{
		public BrowsingViewSettings(System.Boolean isItemViewPaged,
				                    System.Int64 itemPerPage_LargeLayout,
		                            System.Int64 itemPerPage_SmallLayout,
				                    System.Int64[] itemPerPageList,
                                    System.Int32 pageIndexCount_LargeLayout,
                                    System.Int32 pageIndexCount_SmallLayout)
        {
            m_isItemViewPaged = isItemViewPaged;
            m_itemPerPage_LargeLayout = itemPerPage_LargeLayout;
            m_itemPerPage_SmallLayout = itemPerPage_SmallLayout;
            // The array is stored as given, so later changes made through the caller's reference
            // show through ItemPerPageList.
            m_itemPerPageList = itemPerPageList;
            m_pageIndexCount_LargeLayout = pageIndexCount_LargeLayout;
            m_pageIndexCount_SmallLayout = pageIndexCount_SmallLayout;
        }

        //
        // Gets whether the item view is paged
        //
        public System.Boolean IsItemViewPaged { get { return m_isItemViewPaged; } }

        //
        // Gets the number of items per page when on large layout
        //
        public System.Int64 ItemPerPage_LargeLayout { get { return m_itemPerPage_LargeLayout; } }

        //
        // Gets the number of items per page when on small layout
        //
        public System.Int64 ItemPerPage_SmallLayout { get { return m_itemPerPage_SmallLayout; } }

        //
        // Gets the list of item per page available
        //
        public System.Int64[] ItemPerPageList { get { return m_itemPerPageList; } }

        //
        // Gets the number of page index to display on the pager when on large layout
        //
        public System.Int32 PageIndexCount_LargeLayout { get { return m_pageIndexCount_LargeLayout; } }

        //
        // Gets the number of page index to display on the pager when on small layout
        //
        public System.Int32 PageIndexCount_SmallLayout { get { return m_pageIndexCount_SmallLayout; } }

        #region Privates

        private System.Boolean m_isItemViewPaged;
        private System.Int64 m_itemPerPage_LargeLayout;
        private System.Int64 m_itemPerPage_SmallLayout;
        private System.Int64[] m_itemPerPageList;
        private System.Int32 m_pageIndexCount_LargeLayout;
        private System.Int32 m_pageIndexCount_SmallLayout;

        #endregion
	}
}
