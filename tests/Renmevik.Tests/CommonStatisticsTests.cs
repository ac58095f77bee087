using Renmevik.Common.Statistics;
using Xunit;

namespace Renmevik.Tests
{
    public class CommonStatisticsTests
    {
        [Fact]
        public void SourceNameIsReadFromTheLink()
        {
            // The df_source value comes back URL-decoded, and a link without df_source gives an
            // empty name rather than null.
            Assert.Equal("mail box", new StatisticsWebSourceInfo("http://host.example/p?a=1&df_source=mail%20box").SourceName);
            Assert.Equal("", new StatisticsWebSourceInfo("http://host.example/p?a=1").SourceName);
        }

        [Fact]
        public void TrackingScriptKeepsAQuoteInsideItsString()
        {
            Assert.Equal("ga('send','event','Shared','Email','Coach\\u0027s cut');",
                GoogleAnalyticsWebHelper.BuildTackEventScript(StatisticsWebTrackingEventCategory.Shared, "Email", "Coach's cut"));
        }
    }
}
