/*
 * Exercises QueryManagerBase with a minimal owner that counts Refresh calls and lets the test
 * switch CanRefresh. The tests check that searching, clearing and sorting change the search
 * context and call the owner's Refresh only when allowed. A last test checks one formatted
 * resource string.
 */
using Renmevik.Library.Base;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Organizer.Resources;
using Renmevik.ViewModel.Session;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 036: the query manager of local browsing (the organizer's own search context). The view
    /// models around it derive from ViewModelBase and need PresentationCore, which Mono lacks.
    /// </summary>
    public class ViewModelOrganizerTests
    {
        /// <summary>
        /// Counts Refresh calls, and its settable CanRefresh lets a test forbid refreshing.
        /// </summary>
        private class Owner : IRefreshableViewModel
        {
            public int RefreshCount;
            public bool CanRefresh { get; set; } = true;
            public void Refresh() { RefreshCount++; }
        }

        [Fact]
        public void LocalSearch_FiltersTheSearchContextAndRefreshesTheBrowsing()
        {
            var owner = new Owner();
            var queryManager = new QueryManagerBase(owner);

            queryManager.Search("final");

            Assert.Equal("final", queryManager.StringToSearch);
            Assert.True(queryManager.HasFilter);
            Assert.True(queryManager.CanClearAllFilter());
            // One search causes exactly one refresh of the owner.
            Assert.Equal(1, owner.RefreshCount);

            queryManager.ClearAllFilter();

            Assert.False(queryManager.HasFilter);
            Assert.False(queryManager.CanClearAllFilter());
            Assert.Equal(string.Empty, queryManager.StringToSearch);
            // Clearing resets the search text to an empty string, not null, and refreshes once
            // more, bringing the count to 2.
            Assert.Equal(2, owner.RefreshCount);
        }

        [Fact]
        public void LocalSort_AppliesOnlyANewSortingAndRefreshesOnlyWhenTheOwnerCan()
        {
            var owner = new Owner();
            var queryManager = new QueryManagerBase(owner);
            var byViewCount = new SortingContext(SortingContext.SortOrderEnum.OrderByViewCount, false);

            // A null sorting is refused, and any non-null sorting is accepted while none has been
            // applied.
            Assert.False(queryManager.CanSort(null));
            Assert.True(queryManager.CanSort(byViewCount));

            queryManager.Sort(byViewCount);

            Assert.Equal(byViewCount, queryManager.SearchContext.SortingContext);
            // Once a sorting is applied, a new SortingContext with the same order and flag is
            // refused.
            Assert.False(queryManager.CanSort(new SortingContext(SortingContext.SortOrderEnum.OrderByViewCount, false)));
            Assert.Equal(1, owner.RefreshCount);

            owner.CanRefresh = false;
            queryManager.Sort(new SortingContext(SortingContext.SortOrderEnum.OrderByName, true));

            Assert.Equal(SortingContext.SortOrderEnum.OrderByName, queryManager.SearchContext.SortingContext.SortOrder);
            // With CanRefresh false the new sorting is still applied, but Refresh is not called,
            // so the count stays at 1.
            Assert.Equal(1, owner.RefreshCount);
        }

        [Fact]
        public void DeleteVideoError_FormatsTheSingleVideoMessage()
        {
            // The video name is placed in quotes, followed by " : " with nothing after it.
            Assert.Equal("Cannot delete the video \"Final\" : ", OrganizerViewModelStrings.IDS_ERROR_DELETE_VIDEOFormat("Final"));
        }
    }
}
