/*
 * Tests how the web-service query layer turns a SearchContext into a FullQueryParams tree through
 * QueryBuilder and DefaultFactory, and how that tree and other web-service types write themselves
 * to XML and read themselves back. ToXml and Write render fragments without a declaration so two
 * renderings can be compared as strings. Read asserts that the reader reached EOF, so every
 * ReadXml under test must consume its element completely. The remaining tests cover sort-order
 * mapping, which text-search sources are used, word splitting, empty and nested lists read back,
 * and the kind of address built from a five-part reference.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices.MiscInfo;
using Renmevik.LibraryCore.WebServices.Queries;
using Renmevik.LibraryCore.WebServices.QueryBuilder;
using Xunit;
using QueryFactory = Renmevik.LibraryCore.WebServices.Queries.DefaultFactory;

namespace Renmevik.Tests
{
    public class LibraryCoreWebServicesTests
    {
        static string ToXml(FullQueryParams queryParams)
        {
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                queryParams.WriteXml(writer);
            // The using block has already disposed the writer at this point, which flushes its
            // buffered output into the builder; reading the builder inside the block could give a
            // cut-off string.
            return text.ToString();
        }

        [Fact]
        public void SearchContextIsWrittenAsQueryXml()
        {
            var keywords = new KeywordList();
            keywords.Add(new Keyword(new[] { "Team", "Blue" }));
            var filters = new FilterContext();
            // The two filters come from different sources, the text from the document and the
            // keyword from the segment, so both kinds of source are written into one query.
            filters.ReplaceAllFilter(new IFilter[] {
                new StringFilter("red car", IFilter.FilterSourceFlags.Document),
                new KeywordFilter(keywords, IFilter.FilterSourceFlags.Segment) });
            // The true flag passed with the order is what appears below as od = "true".
            var search = new SearchContext(new SortingContext(SortingContext.SortOrderEnum.OrderByName, true), filters);

            // The 10 and 30 given here are written as the window bounds wl and wh.
            FullQueryParams queryParams = new QueryBuilder(QueryFactory.Instance).CreateFullQueryParams(search, 10, 30);
            string xml = ToXml(queryParams);

            XElement fq = XElement.Parse(xml);
            Assert.Equal("fq", fq.Name.LocalName);
            Assert.Equal("10", (string)fq.Element("wl"));
            Assert.Equal("30", (string)fq.Element("wh"));
            // The result order is written as its numeric short value, not as the enum name.
            Assert.Equal(((short)FullQueryParams.QueryResultOrderEnum.OrderByName).ToString(), (string)fq.Element("or"));
            Assert.Equal("true", (string)fq.Element("od"));
            // The keyword filter is AND-ed with both words of the text search.
            XElement top = fq.Element("sqo");
            Assert.Equal("1", (string)top.Element("op"));
            // The text "red car" is split into two words, each an sq element with its value in v.
            // Sorting the values keeps the check independent of the order in which the builder
            // emits them.
            Assert.Equal(new[] { "car", "red" }, fq.Descendants("sq").Select(e => (string)e.Element("v")).OrderBy(v => v));
            XElement keyword = fq.Descendants("kq").Single();
            // The parts of the keyword keep their order as k elements.
            Assert.Equal(new[] { "Team", "Blue" }, keyword.Elements("k").Select(e => (string)e));

            // Round trip: the XML is parsed into an empty FullQueryParams and written again. It
            // must give the identical string, so ReadXml has to restore every element that
            // WriteXml produced.
            var readBack = new FullQueryParams();
            using (var reader = XmlReader.Create(new StringReader(xml)))
                readBack.ReadXml(reader);
            Assert.Equal(xml, ToXml(readBack));
        }

        [Fact]
        public void EverySortOrderMapsToTheResultOrderOfTheSameName()
        {
            var builder = new QueryBuilder(QueryFactory.Instance);
            // Walks every member of SortingContext.SortOrderEnum, so a sort order added without a
            // QueryResultOrder of the same name fails here.
            foreach (SortingContext.SortOrderEnum order in Enum.GetValues(typeof(SortingContext.SortOrderEnum)))
                Assert.Equal(order.ToString(), builder.CreateQueryResultOrder(order).ToString());
        }

        [Fact]
        public void TextSearchSourcesFollowTheFilterSource()
        {
            var builder = new QueryBuilder(QueryFactory.Instance);
            // A StringFilter given only text becomes a single StringQueryFilter on
            // MainQuerySource.
            var plain = builder.CreateQueryFilter(new SearchContext(null, Filters(new StringFilter("goal")))) as StringQueryFilter;
            Assert.Equal(StringQueryFilter.SourceEnum.MainQuerySource, plain.Source);

            // With the document default source, the builder instead gives an OR joiner of two
            // StringQueryFilters, Document first and then Segment, so a match in either place
            // counts.
            var both = builder.CreateQueryFilter(new SearchContext(null, Filters(new StringFilter("goal", StringFilter.DEFAULT_STRING_FILTER_SOURCE_FOR_DOCUMENT)))) as QueryFilterJoiner;
            Assert.Equal(QueryFilterJoiner.BooleanOpEnum.Or, both.BooleanOperation);
            Assert.Equal(new[] { StringQueryFilter.SourceEnum.Document, StringQueryFilter.SourceEnum.Segment },
                both.Cast<StringQueryFilter>().Select(f => f.Source).ToArray());
        }

        [Fact]
        public void QuotedPhrasesStayWholeWhenWordsAreSplit()
        {
            var settings = new QueryBuilderSettings();
            // Worked example: the input yields "free kick", "late", "goal". The quoted phrase
            // comes out whole and first, the comma splits "goal,late", and the second "late" is
            // not repeated.
            Assert.Equal(new[] { "free kick", "late", "goal" }, settings.WordExtractor(" late \"free kick\" goal,late ", settings.WordSeparator));
            // An empty input gives null, not an empty array.
            Assert.Null(settings.WordExtractor("", settings.WordSeparator));
        }

        /// <summary>
        /// The general form of ToXml, taking any WriteXml method.
        /// </summary>
        static string Write(Action<XmlWriter> write)
        {
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                write(writer);
            return text.ToString();
        }

        static void Read(string xml, Action<XmlReader> read)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                read(reader);
                Assert.True(reader.EOF);
            }
        }

        [Fact]
        public void EmptyKeywordTemplateListsAreReadBack()
        {
            var list = new DFPKeywordTemplates();
            list.Add(new DFPKeywordTemplateItem { CategoryKeyword = "Team" });
            // The list is filled before reading, so writing an empty list and reading it back must
            // replace the contents rather than append to them.
            Read(Write(new DFPKeywordTemplates().WriteXml), list.ReadXml);
            Assert.Empty(list);

            // The document list is empty and the segment list has one item. This checks that
            // reading an empty first element does not consume the element that follows it.
            var pool = new DFPContentPoolKeywordTemplates { TemplatesForDocument = new DFPKeywordTemplates(), TemplatesForSegment = new DFPKeywordTemplates() };
            pool.TemplatesForSegment.Add(new DFPKeywordTemplateItem { CategoryKeyword = "Team" });
            var back = new DFPContentPoolKeywordTemplates();
            Read(Write(pool.WriteXml), back.ReadXml);
            Assert.Empty(back.TemplatesForDocument);
            Assert.Equal("Team", back.TemplatesForSegment.Single().CategoryKeyword);
        }

        static FilterContext Filters(IFilter filter)
        {
            var filters = new FilterContext();
            filters.ReplaceAllFilter(filter);
            return filters;
        }

        [Fact]
        public void NestedJoinerIsReadBackWhole()
        {
            var inner = QueryFactory.Instance.CreateQueryFilterJoiner();
            inner.Add(new StringQueryFilter { Value = "red" });
            var outer = QueryFactory.Instance.CreateQueryFilterJoiner();
            outer.Add(inner);
            outer.Add(new StringQueryFilter { Value = "car" });

            var back = QueryFactory.Instance.CreateQueryFilterJoiner();
            Read(Write(outer.WriteXml), back.ReadXml);
            Assert.Equal(2, back.Count);
            // A Count of 2 shows the inner joiner was read back as one child rather than
            // flattened. Equal then compares the whole nested content.
            Assert.Equal(outer, back);
        }

        [Fact]
        public void ASegmentAddressIsOfKindSegmentAtDepthFive()
        {
            var built = Renmevik.LibraryCore.WebServices.DCPUri.CreateFromDCPReference(new DCPReference(1, 2, 3, 4, 5));
            // Parsing the string of the built address must give the same kind as building it did.
            var parsed = new Renmevik.LibraryCore.WebServices.DCPUri(built.OriginalString);
            Assert.Equal(Renmevik.LibraryCore.WebServices.DCPUri.KindEnum.Segment, parsed.Kind);
            Assert.Equal(parsed.Kind, built.Kind);
            Assert.Equal(5, built.PathLength);
        }
    }
}
