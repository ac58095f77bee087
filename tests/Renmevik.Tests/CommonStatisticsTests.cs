using Renmevik.Common.Statistics;
using Xunit;

namespace Renmevik.Tests
{
    public class CommonStatisticsTests
    {
        [Fact]
        public void SourceNameIsReadFromTheLink()
        {
            Assert.Equal("mail box", new StatisticsWebSourceInfo("http://host.example/p?a=1&df_source=mail%20box").SourceName);
            Assert.Equal("", new StatisticsWebSourceInfo("http://host.example/p?a=1").SourceName);
        }
    }
}
