/*
 * Checks small session value types and the keyword manager: query token uniqueness, the
 * freeze-change mask test, location equality and deep cloning, and counting keywords added to an
 * empty manager.
 */
using System.Linq;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Xunit;

namespace Renmevik.Tests
{
    public class ModelSessionTests
    {
        [Fact]
        public void QueryTokens_AreNewEachTime_AndNeverTheNullToken()
        {
            QueryToken first = QueryTokenGenerator.GenerateNewQueryToken();
            QueryToken second = QueryTokenGenerator.GenerateNewQueryToken();

            Assert.NotEqual(QueryToken.NULL_QUERYTOKEN, first.Id);
            Assert.NotEqual(QueryToken.NULL_QUERYTOKEN, second.Id);
            // Each generated token differs from the one before and is never the null token;
            // Equals(null) returns false instead of throwing.
            Assert.False(first.Equals(second));
            Assert.False(first.Equals(null));
        }

        [Fact]
        public void FreezeContextChangedArgs_IsRelatedTo_TestsItsBitInTheMask()
        {
            var args = new FreezeContextChangedArgs(FreezeContext.KeywordManagerUpdate, true);

            // IsRelatedTo is true when the mask contains the context bit of the args, whatever
            // other bits are also set.
            Assert.True(args.IsRelatedTo((int)(FreezeContext.KeywordManagerRetrieve | FreezeContext.KeywordManagerUpdate)));
            Assert.False(args.IsRelatedTo((int)FreezeContext.KeywordManagerRetrieve));
            // The names other parts use stand for the same bits.
            Assert.True(args.IsRelatedTo((int)FreezeContext.Keywords));
        }

        [Fact]
        public void LocationContext_EqualityAndDeepClone()
        {
            var context = new LocationContext(3, 7);
            var clone = (LocationContext)context.DeepClone();

            // DeepClone yields a new object that is equal by value, while a context built without
            // the second argument is unequal.
            Assert.NotSame(context, clone);
            Assert.True(context.Equals(clone));
            Assert.False(context.Equals(new LocationContext(3)));
            Assert.False(context.Equals((object)null));
        }

        [Fact]
        public void KeywordManager_UpdateCount_AddsAndCountsKeywordsThatSortAfterEveryEntry()
        {
            var manager = new Renmevik.Model.Session.KeywordManager(new KeywordManagerRawItem[0]);
            var added = new KeywordList();
            added.Add(new Keyword(new[] { "Phase", "Attack" }));
            added.Add(new Keyword(new[] { "Team", "Blue" }));

            // The manager starts empty, so both added keywords sort after every entry; each
            // becomes a new item with a count of one, in the order Phase then Team.
            manager.UpdateCount(null, added);

            Assert.Equal(new[] { "Phase", "Team" }, manager.Select(item => item.Level1));
            Assert.All(manager, item => Assert.Equal(1, item.DocumentCount));
        }
    }
}
