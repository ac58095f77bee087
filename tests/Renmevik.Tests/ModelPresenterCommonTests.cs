/*
 * Unit tests, built on Moq mocks, for the common presenter model. They cover the location
 * manager's lookups in the global cache, the edition contexts built from session and location, and
 * the keyword processor's change notifications. A last test updates a tagging template held by a
 * real presenter data object's cache. Each test wires its mocks or objects, drives the class under
 * test, and asserts on the objects returned or the calls recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;
using Xunit;
using LocationManager = Renmevik.Model.PresenterCommon.LocationManager;

namespace Renmevik.Tests
{
    public class ModelPresenterCommonTests
    {
        /// <summary>
        /// Returns a loose mock that answers only Name and Parent; every other member gives Moq's
        /// default, which is null for reference types.
        /// </summary>
        static T Named<T>(string name, IPresenterItem parent = null) where T : class, IPresenterItem
        {
            var item = new Mock<T>();
            item.Setup(i => i.Name).Returns(name);
            item.Setup(i => i.Parent).Returns(parent);
            return item.Object;
        }

        [Fact]
        public void LocationManager_FindsTheCurrentChannelAndCollectionInTheCache()
        {
            var channel = Named<IPresenterItemChannel>("Club");
            var collection = Named<IPresenterItemCollection>("Season", channel);
            var cache = new Mock<IPresenterDataGlobalCache>();
            // Moq matches these arguments with Equals, so a lookup succeeds only with a reference
            // equal to the one-part reference (4) or the two-part reference (4, 9).
            cache.Setup(c => c.FindOrCreatePresenterItem(new DCPReference(4))).Returns(channel);
            cache.Setup(c => c.FindOrCreatePresenterItem(new DCPReference(4, 9))).Returns(collection);
            var manager = new LocationManager(cache.Object);

            // No location context has been set yet, so the manager is expected to answer null
            // without asking the cache at all.
            Assert.Null(manager.GetCurrentChannel());
            cache.Verify(c => c.FindOrCreatePresenterItem(It.IsAny<DCPReference>()), Times.Never());

            // With context (4, 9), the channel is looked up under reference 4 and the collection
            // under (4, 9).
            manager.UpdateLocationContext(new LocationContext(4, 9));
            Assert.Same(channel, manager.GetCurrentChannel());
            Assert.Same(collection, manager.GetCurrentCollection());

            // An item of another kind under the reference is not taken.
            manager.UpdateLocationContext(new LocationContext(9, 4));
            // This setup comes after the context change yet still takes effect, so the lookup is
            // expected to happen when GetCurrentChannel is called. The item found is a collection,
            // so no channel comes back.
            cache.Setup(c => c.FindOrCreatePresenterItem(new DCPReference(9))).Returns(collection);
            Assert.Null(manager.GetCurrentChannel());
        }

        [Fact]
        public void EditionContextFactory_BuildsSessionAndMatchContexts()
        {
            var session = new Mock<ISessionManager>();
            session.Setup(s => s.SecurityToken).Returns("token");
            session.Setup(s => s.UserInfo).Returns(new UserInfo { AccountId = 77 });
            var channel = Named<IPresenterItemChannel>("Club");
            var collection = new Mock<IPresenterItemCollection>();
            collection.Setup(c => c.Name).Returns("Season");
            collection.Setup(c => c.ParentChannel).Returns(channel);
            var location = new Mock<Renmevik.Model.Presenter.ILocationManager>();
            location.Setup(l => l.LocationContext).Returns(new LocationContext(4, 9));
            location.Setup(l => l.GetCurrentChannel()).Returns(channel);
            var factory = new Renmevik.Model.PresenterCommon.EditionContextFactory(session.Object, location.Object);

            EditionContext sessionContext = factory.CreateSessionEditionContext();
            Assert.Equal("token", sessionContext.SecurityToken);
            Assert.Equal(4, sessionContext.ChannelId);
            Assert.Equal(9, sessionContext.CollectionId);
            Assert.Equal("Club", sessionContext.ChannelName);
            // GetCurrentCollection is never set up on the location mock, so it returns null and no
            // collection name is filled in.
            Assert.Null(sessionContext.CollectionName);
            Assert.Equal(0, sessionContext.MatchId);
            // The user id comes from UserInfo.AccountId, which is 77 here.
            Assert.Equal(77, sessionContext.UserId);

            var match = new Mock<IPresenterItemMatch>();
            match.Setup(m => m.ContentReference).Returns(new DCPReference(4, 9, 12));
            match.Setup(m => m.Name).Returns("Final");
            match.Setup(m => m.ParentCollection).Returns(collection.Object);
            // The names are taken by walking up from the match: its own name, its
            // ParentCollection's name, then that collection's ParentChannel's name. MatchId 12 is
            // the third part of the content reference (4, 9, 12).
            EditionContext matchContext = factory.CreateMatchEditionContext(match.Object);
            Assert.Equal(12, matchContext.MatchId);
            Assert.Equal("Final", matchContext.MatchName);
            Assert.Equal("Season", matchContext.CollectionName);
            Assert.Equal("Club", matchContext.ChannelName);

            // A null match is refused with PresenterModelException.
            Assert.Throws<PresenterModelException>(() => factory.CreateMatchEditionContext(null));
        }

        /// <summary>
        /// Records each notification as "manager:old-&gt;new". String concatenation turns a null
        /// keyword into an empty string, which is how additions and deletions show up in the
        /// expected list.
        /// </summary>
        class Listener : IKeywordProcessorListener
        {
            public readonly List<string> Calls = new List<string>();

            public void NotifyKeywordModified(KeywordManagerType keywordManagerType, Keyword oldPrefix, Keyword newPrefix)
            {
                Calls.Add(keywordManagerType + ":" + oldPrefix + "->" + newPrefix);
            }
        }

        [Fact]
        public void UpdatePresenterItemKeywordProcessor_ForwardsEachChangeWithItsManager()
        {
            var listener = new Listener();
            var processor = new UpdatePresenterItemKeywordProcessor(listener, KeywordManagerType.Segment);
            var home = new Keyword(new[] { "Team", "Home" });
            var away = new Keyword(new[] { "Team", "Away" });

            processor.Add(home);
            processor.RenamePrefix(home, away);
            processor.DeleteSingle(away);
            processor.DeleteWithPrefix(home);

            // Add reports no old keyword, RenamePrefix reports both, and each delete reports no
            // new keyword. Every entry carries Segment, the manager type given to the processor.
            Assert.Equal(new[]
            {
                "Segment:->" + home,
                "Segment:" + home + "->" + away,
                "Segment:" + away + "->",
                "Segment:" + home + "->",
            }, listener.Calls);
        }

        [Fact]
        public void GlobalCache_UpdatesACachedTaggingTemplateWithTheServerChanges()
        {
            // The cache comes from a real presenter data object built with a null first argument
            // and default start-up parameters, so the update logic runs unmocked.
            var data = new Renmevik.Model.WebPresenter.PresenterData(null, new Renmevik.Library.Common.InitParams());
            ICommonPresenterDataGlobalCache cache = ((ICommonGlobalCacheManager)data.GlobalCacheManager).CommonPresenterDataGlobalCache;
            var saved = new DateTimeOffset(2024, 3, 1, 10, 0, 0, TimeSpan.Zero);
            IPresenterItemTaggingTemplate template = cache.UpdateOrCreatePresenterItemTaggingTemplateList(new[]
            {
                new TaggingTemplateBasic { Id = 5, ContentPoolId = 3, Name = "Tennis", ModifiedDate = saved }
            }).Single();

            var renamed = new TaggingTemplateBasic { Id = 5, ContentPoolId = 3, Name = "Tennis doubles", ModifiedDate = saved.AddDays(1) };
            // The same Id 5 and pool 3 arrive with a later ModifiedDate, and the cached instance
            // is expected to be updated in place and returned, not replaced.
            Assert.Same(template, cache.UpdateOrCreatePresenterItemTaggingTemplateList(new[] { renamed }).Single());
            Assert.Equal("Tennis doubles", template.Name);
            // The updated template is still found under its server reference.
            Assert.Same(template, cache.UpdateOrCreatePresenterItemTaggingTemplateList(new[] { renamed }).Single());
            // The lookup reference carries pool 3 and template 5 with CollectionId -1, the form
            // under which the test expects the template to be filed.
            Assert.Same(template, cache.FindPresenterItem(new DCPReference { PoolId = 3, CollectionId = -1, TaggingTemplateId = 5 }));
        }
    }
}
