/*
 * Exercises the session-common managers, each on a fresh instance. It covers error and filter
 * notifications, nested freeze counting with its events, location updates that store a copy and
 * notify only on change, content contexts built from the current location, and navigation result
 * types chosen by path depth. Several tests fire an event once before subscribing, so the later
 * counts show that firing with no listener is harmless and is not replayed to a handler attached
 * afterwards.
 */
using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;
using Xunit;

namespace Renmevik.Tests
{
    public class ModelSessionCommonTests
    {
        [Fact]
        public void ErrorManager_PassesRaisedErrorsToItsListeners()
        {
            var manager = new ErrorManager();
            // Raised before any handler exists; this call only needs not to throw, and the asserts
            // below show it is not delivered to the handler added later.
            manager.RaiseError(this, new Exception("nobody listens"));

            object seenSender = null;
            Exception seen = null;
            manager.ErrorRaised += (sender, ex) => { seenSender = sender; seen = ex; };
            var error = new InvalidOperationException("boom");
            manager.RaiseError(this, error);

            // Assert.Same checks identity, so the manager must hand its listener the exact sender
            // and exception it was given.
            Assert.Same(this, seenSender);
            Assert.Same(error, seen);
        }

        [Fact]
        public void FilterManager_NotifiesThatFiltersWereModified()
        {
            var manager = new FilterManager();
            manager.NotifyFiltersModified();

            int count = 0;
            manager.FiltersModified += () => count++;
            manager.NotifyFiltersModified();
            manager.NotifyFiltersModified();

            // Two, not three: the notification sent before the handler was attached is not
            // counted.
            Assert.Equal(2, count);
        }

        [Fact]
        public void FreezeManager_FreezeTakenAndReleased_NestedAndNotifiedOnEdges()
        {
            var manager = new FreezeManager();
            var changes = new List<bool>();
            manager.FreezeContextChanged += (sender, e) => changes.Add(e.IsFrozen);

            // Events fire only when a context is first taken or finally released. The first
            // Retrieve freeze raises true, the second only nests it, and PresenterLoggingIn raises
            // true. Later the first Retrieve unfreeze is silent, the second raises false, and
            // PresenterLoggingIn raises false, which gives the four entries checked at the end.
            manager.Freeze(FreezeContext.KeywordManagerRetrieve);
            manager.Freeze(FreezeContext.KeywordManagerRetrieve);
            manager.Freeze(FreezeContext.PresenterLoggingIn);
            // CombinedFreezeContext is the int OR of the held contexts, so the doubled Retrieve
            // freeze still sets its bit only once.
            Assert.Equal((int)(FreezeContext.KeywordManagerRetrieve | FreezeContext.PresenterLoggingIn), manager.CombinedFreezeContext);
            Assert.True(manager.HasFreezeContext(FreezeContext.PresenterLoggingIn));

            manager.Unfreeze(FreezeContext.KeywordManagerRetrieve);
            Assert.True(manager.HasAtLeastOneFreezeContext((int)FreezeContext.KeywordManagerRetrieve));
            manager.Unfreeze(FreezeContext.KeywordManagerRetrieve);
            manager.Unfreeze(FreezeContext.PresenterLoggingIn);

            Assert.Equal(0, manager.CombinedFreezeContext);
            // ~0 has every bit set, so false means no context at all is still held.
            Assert.False(manager.HasAtLeastOneFreezeContext(~0));
            Assert.Equal(new[] { true, true, false, false }, changes);
        }

        [Fact]
        public void FreezeManager_RejectsNoneAndUnbalancedUnfreeze()
        {
            var manager = new FreezeManager();
            // Freezing None throws, and so does unfreezing a context that has no freeze held.
            Assert.Throws<SessionModelException>(() => manager.Freeze(FreezeContext.None));
            Assert.Throws<SessionModelException>(() => manager.Unfreeze(FreezeContext.OrganizerRetrieveFilterList));

            manager.Freeze(FreezeContext.OrganizerRetrieveFilterList);
            manager.Unfreeze(FreezeContext.OrganizerRetrieveFilterList);
            // After one freeze and one unfreeze the count is back at zero, so a further unfreeze
            // is unbalanced again.
            Assert.Throws<SessionModelException>(() => manager.Unfreeze(FreezeContext.OrganizerRetrieveFilterList));
        }

        [Fact]
        public void LocationManager_KeepsACopyOfANewLocationAndNotifiesOnlyOnChange()
        {
            var manager = new LocationManager();
            var changed = new List<string>();
            manager.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            var location = new LocationContext(4, 9);
            // The second update passes an equal but new object, and no second PropertyChanged is
            // expected, so the comparison is by value rather than by reference.
            manager.UpdateLocationContext(location);
            manager.UpdateLocationContext(new LocationContext(4, 9));

            Assert.Equal(new[] { "LocationContext" }, changed);
            // The stored context is a separate object from the one passed in, yet it holds the
            // same CollectionId.
            Assert.NotSame(location, manager.LocationContext);
            Assert.Equal(9, manager.LocationContext.CollectionId);
            Assert.Throws<ArgumentNullException>(() => manager.UpdateLocationContext(null));
            Assert.Throws<ArgumentNullException>(() => manager.Init(null));
        }

        [Fact]
        public void LocationManager_ContentContextHasTheCollectionOnlyWhenOneIsSet()
        {
            var manager = new LocationManager();
            // A location built with one argument has no collection, so ContentCollectionId is
            // null; after updating to (4, 9) it becomes 9, the second argument.
            manager.Init(new LocationContext(4));
            Assert.Null(manager.CreateContentContext(new SearchContext(), true).ContentCollectionId);

            manager.UpdateLocationContext(new LocationContext(4, 9));
            Assert.Equal(9L, manager.CreateContentContext(new SearchContext(), true).ContentCollectionId);
        }

        [Fact]
        public void NavigationManager_ResultTypeFollowsTheNavigationSteps()
        {
            // Level 0 returns documents and level 1 segments. The manager reads the path from the
            // context it was given, so steps added to context.NavigationPath afterwards are seen
            // by each call.
            var tree = new NavigationTreeDefinition();
            tree.Levels.Add(new NavigationTreeDefinitionItem { SearchResultType = NavigationTreeDefinitionItem.SearchResultTypeEnum.ReturnDocument });
            tree.Levels.Add(new NavigationTreeDefinitionItem { SearchResultType = NavigationTreeDefinitionItem.SearchResultTypeEnum.ReturnSegment });
            var context = new NavigationContext();
            var manager = new NavigationManager(context, null);
            manager.CurrentNavigationTree = tree;

            // One step, no keyword header: the first level of the tree.
            context.NavigationPath.Add(new NavigationPathItem(new NavigationHeader(), new Keyword(new[] { "Team", "Home" })));
            // Path depth minus one picks the level: 1 step gives Levels[0], 2 steps give
            // Levels[1], and 3 steps point past the end.
            Assert.Equal(NavigationTreeDefinitionItem.SearchResultTypeEnum.ReturnDocument, manager.GetCurrentNavigationSearchResultType());

            // A second step goes one level down.
            context.NavigationPath.Add(new NavigationPathItem(new NavigationHeader(), new Keyword(new[] { "Player", "Ann" })));
            Assert.Equal(NavigationTreeDefinitionItem.SearchResultTypeEnum.ReturnSegment, manager.GetCurrentNavigationSearchResultType());

            // Past the last level of the tree: the default type.
            context.NavigationPath.Add(new NavigationPathItem(new NavigationHeader(), new Keyword(new[] { "Half", "First" })));
            Assert.Equal(default(NavigationTreeDefinitionItem.SearchResultTypeEnum), manager.GetCurrentNavigationSearchResultType());
        }
    }
}
