/*
 * Round-trips tagging panels through XMLSerializer and XMLDeserializer, and also checks panel
 * behaviour that needs no XML. BuildPanel fills a panel with a field, both document constraint
 * kinds, a button template, a button made from that template with a matching constraint, and a
 * permanent keyword button. Write wraps the output in a <p> element and Read unwraps it into a
 * fresh panel. Schemas and lexicons enter only through XML, so WithSchemasAndLexicons splices them
 * into the written text before it is read. Most tests compare re-written XML as text, so any value
 * lost or reordered on the way shows up as a mismatch.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Renmevik.Model.Tagging;
using Xunit;

namespace Renmevik.Tests
{
    public class ModelTaggingTests
    {
        /// <summary>
        /// These Ids appear verbatim in SchemasAndLexicons, and lookups by SchemaRef find the
        /// spliced schemas and lexicon only when the two match.
        /// </summary>
        static readonly Guid TeamId = new Guid("11111111-2222-3333-4444-555555555555");
        static readonly Guid PlayerId = new Guid("66666666-7777-8888-9999-000000000000");

        // Schemas and lexicons come into a panel only from its XML, so they are given as XML.
        const string SchemasAndLexicons =
            "<TaggingPanel.Schemas>" +
            "<Schema Name=\"Team\" Id=\"11111111-2222-3333-4444-555555555555\"><Schema.Columns>" +
            "<SchemaColumnDefinition Name=\"Name\" IsMandatory=\"True\" IsProjected=\"False\" IsDefault=\"True\"><SchemaColumnDefinition.Type><KeywordColumnType /></SchemaColumnDefinition.Type></SchemaColumnDefinition>" +
            "</Schema.Columns></Schema>" +
            "<Schema Name=\"Player\" Id=\"66666666-7777-8888-9999-000000000000\"><Schema.Columns>" +
            "<SchemaColumnDefinition Name=\"Team\" IsMandatory=\"False\" IsProjected=\"True\" IsDefault=\"False\"><SchemaColumnDefinition.Type><SchemaColumnType><SchemaRef Id=\"11111111-2222-3333-4444-555555555555\" /></SchemaColumnType></SchemaColumnDefinition.Type></SchemaColumnDefinition>" +
            "</Schema.Columns></Schema>" +
            "</TaggingPanel.Schemas>" +
            "<TaggingPanel.Lexicons><Lexicon ReadOnly=\"True\"><SchemaRef Id=\"66666666-7777-8888-9999-000000000000\" /><Lexicon.Entries>" +
            "<LexiconEntry><LexiconValue Name=\"Team\"><LexiconValue.Value><LexiconEntry><LexiconValue Name=\"Name\" Value=\"Home\" /></LexiconEntry></LexiconValue.Value></LexiconValue></LexiconEntry>" +
            "</Lexicon.Entries></Lexicon></TaggingPanel.Lexicons>";

        /// <summary>
        /// Builds an entry with a single value; passing another entry as the value nests it, as in
        /// Entry("Team", Entry("Name", "Home")).
        /// </summary>
        static LexiconEntry Entry(string name, object value)
        {
            var entry = new LexiconEntry();
            entry.Values.Add(name, new LexiconValue(value));
            return entry;
        }

        static TaggingPanel BuildPanel()
        {
            var panel = new TaggingPanel { PanelWidth = 1920, PanelHeight = 1080, ShowSecondPanel = true, Locked = true };
            var field = new Field { Label = "Score", Category = "Goal", SchemaRef = new SchemaRef(TeamId), LexiconEntry = Entry("Name", "Away") };
            field.Constraints.Add(new DocumentKeywordConstraint { ColumnName = "Half", Category = "First" });
            field.Constraints.Add(new DocumentKeywordSchemaRefConstraint { SchemaRef = new SchemaRef(TeamId) });
            panel.GameSheet.SceneDefaultName = "Period";
            panel.GameSheet.Fields.Add(field);
            var template = new ButtonTemplate { Behavior = ButtonTemplateBehavior.CreateEvent, Category = "Shot", PrerollInTicks = 50000000, DurationInTicks = 100000000, ColorTag = "Red", IsApplyColorToEvent = true, SchemaRef = new SchemaRef(PlayerId) };
            panel.AddButtonTemplate(template);
            var button = template.CreateButton(Entry("Team", Entry("Name", "Home")));
            button.Label = "Shot home";
            button.Left = 10; button.Top = 20; button.Width = 100; button.Height = 40;
            button.DynamicLexiconEntry = Entry("Name", "Away");
            button.AddConstraint(new MatchingConstraint { ColumnName = "Team", LexiconEntry = Entry("Name", "Home") });
            // Tools go to panel 0 and panel 1. The keyword button on panel 1 is also made
            // permanent, and the read-back checks expect that to resolve to the same object.
            panel.AddTool(0, button);
            var keyword = new TaggingButton { Label = "Foul", Behavior = ButtonTemplateBehavior.AppendKeyword, Category = "Foul", ColorTag = "Blue", IsExclusiveKeyword = true };
            panel.AddTool(1, keyword);
            panel.SetPermanentButton(keyword, true);
            return panel;
        }

        // As TaggingPanelWrapper.WriteXml and ReadXml do it: the panel inside a <p> element.
        static string Write(ITaggingPanel panel)
        {
            var xml = new StringBuilder();
            // OmitXmlDeclaration leaves only the <p> element in the string, which the tests splice
            // into and compare as text. WriteFullEndElement always writes a real </p>, which
            // Read's ReadEndElement needs.
            using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("p");
                new XMLSerializer(writer).Write(panel);
                writer.WriteFullEndElement();
            }
            return xml.ToString();
        }

        static TaggingPanel Read(string xml)
        {
            // Reading into a new panel means anything the XML leaves out keeps the constructor's
            // default.
            var panel = new TaggingPanel();
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.ReadStartElement("p");
                new XMLDeserializer(reader).Read(panel);
                reader.ReadEndElement();
            }
            return panel;
        }

        static string WithSchemasAndLexicons(string xml)
        {
            // Relies on the serializer writing one GameSheet start tag with attributes; the schema
            // and lexicon elements are inserted just before it.
            return xml.Replace("<GameSheet ", SchemasAndLexicons + "<GameSheet ");
        }

        [Fact]
        public void PanelWithEveryKindOfElementIsReadBackEqual()
        {
            string xml = WithSchemasAndLexicons(Write(BuildPanel()));
            TaggingPanel panel = Read(xml);

            // Text equality of the re-written XML shows that every written value, the spliced
            // schemas and lexicon included, was read and then written back in the same order.
            Assert.Equal(xml, Write(panel));
            Assert.IsType<KeywordColumnType>(panel.GetSchema(new SchemaRef(TeamId)).Columns[0].ColumnType);
            Assert.Equal(TeamId, panel.GetSchema(new SchemaRef(PlayerId)).Columns[0].ColumnType.SchemaRef.Id);
            // The read lexicon entry equals a freshly built one, so LexiconEntry compares by
            // value.
            Assert.Equal(Entry("Team", Entry("Name", "Home")), panel.GetLexicon(new SchemaRef(PlayerId)).Entries[0]);
            // The permanent button is the very tool on panel 1, not a second object read from the
            // XML.
            Assert.Same(panel.GetPanel(1)[0], Assert.Single(panel.PermanentButtons));
        }

        [Fact]
        public void CloneIsEqualButSeparate()
        {
            TaggingPanel panel = Read(WithSchemasAndLexicons(Write(BuildPanel())));
            ITaggingPanel clone = panel.Clone();

            Assert.Equal(Write(panel), Write(clone));
            // The clone copies the tools rather than sharing them, yet its permanent list points
            // at its own copy.
            Assert.NotSame(panel.GetPanel(1)[0], clone.GetPanel(1)[0]);
            Assert.Same(clone.GetPanel(1)[0], clone.PermanentButtons[0]);
        }

        [Fact]
        public void UnknownElementsAreSkippedAndLeftOutValuesReadAsDefaults()
        {
            var keyword = new TaggingButton { Behavior = ButtonTemplateBehavior.AppendKeyword, Category = "Foul" };
            var panel = new TaggingPanel();
            panel.AddTool(0, keyword);
            // Adds an unknown Future element (with a nested GameSheet) ahead of the real one, an
            // explicit PermanentButton="False", a SchemaRef in another namespace, and an unknown
            // Extra element with children. The last replace depends on IsExclusiveKeyword being
            // the button's final attribute before its content.
            string xml = Write(panel)
                .Replace("<GameSheet ", "<Future><GameSheet /></Future><GameSheet ")
                .Replace("<TaggingButton ", "<TaggingButton PermanentButton=\"False\" ")
                .Replace("IsExclusiveKeyword=\"False\">", "IsExclusiveKeyword=\"False\"><SchemaRef xmlns=\"urn:other\" Id=\"11111111-2222-3333-4444-555555555555\" /><Extra a=\"1\"><x /></Extra>");

            TaggingPanel read = Read(xml);

            var button = (TaggingButton)Assert.Single(read.GetPanel(0));
            // A missing Label reads as an empty string, and the SchemaRef in the other namespace
            // is not taken, so the Id stays Guid.Empty.
            Assert.Equal("", button.Label);
            Assert.Equal(Guid.Empty, button.SchemaRef.Id);
            Assert.True(button.IsKeywordSchema);
            Assert.Empty(read.PermanentButtons);
            Assert.Empty(read.GameSheet.Fields);
            Assert.Null(read.GetSchema(new SchemaRef(TeamId)));
            Assert.Null(read.GetLexicon(new SchemaRef(TeamId)));
        }

        [Fact]
        public void InvalidEntriesAreLeftOutAndBadInputFails()
        {
            var panel = new TaggingPanel();
            // An entry whose value is an empty string and a nested entry whose inner value is null
            // both come back as null after the round trip.
            var button = new TaggingButton { Category = "Foul", LexiconEntry = Entry("Name", ""), DynamicLexiconEntry = Entry("Team", Entry("Name", null)) };
            panel.AddTool(0, button);
            TaggingButton read = (TaggingButton)Read(Write(panel)).GetPanel(0)[0];
            Assert.Null(read.LexiconEntry);
            Assert.Null(read.DynamicLexiconEntry);

            Assert.Throws<XmlException>(() => Read("<p><Panel xmlns=\"http://www.vendor.example/2014/TaggingPanel\" /></p>"));
            // A third TaggingTools element has no panel to go to.
            string tools = Write(panel);
            // Cuts from the first <TaggingTools> to the end of the first </TaggingTools>; 15 is
            // the length of that closing tag, so the tag is included.
            tools = tools.Substring(tools.IndexOf("<TaggingTools>"), tools.IndexOf("</TaggingTools>") - tools.IndexOf("<TaggingTools>") + 15);
            Assert.Throws<ArgumentOutOfRangeException>(() => Read(Write(panel).Replace("</TaggingPanel>", tools + "</TaggingPanel>")));

            panel.AddTool(0, new TaggingButton { Category = "x" });
            button.AddConstraint(new UnknownConstraint());
            // Write is expected to throw NotImplementedException for the UnknownConstraint on the
            // button.
            Assert.Throws<NotImplementedException>(() => Write(panel));
        }

        class UnknownConstraint : IConstraint
        {
            public bool Match(LexiconEntry lexiconEntry) { return true; }
            public IConstraint Clone() { return this; }
        }

        [Fact]
        public void ConstraintsMatchTheColumnValue()
        {
            var matching = new MatchingConstraint { ColumnName = "Team", LexiconEntry = Entry("Name", "Home") };
            // MatchingConstraint compares the value under ColumnName with its own entry: a
            // different Name fails, a different column fails, and a clone behaves the same.
            Assert.True(matching.Match(Entry("Team", Entry("Name", "Home"))));
            Assert.False(matching.Match(Entry("Team", Entry("Name", "Away"))));
            Assert.False(matching.Match(Entry("Player", Entry("Name", "Home"))));
            Assert.True(matching.Clone().Match(Entry("Team", Entry("Name", "Home"))));

            var keyword = new DocumentKeywordConstraint { ColumnName = "Half", Category = "First" };
            // DocumentKeywordConstraint compares the value under ColumnName with Category; a null
            // entry does not match, and the call does not throw.
            Assert.True(keyword.Match(Entry("Half", "First")));
            Assert.False(keyword.Match(Entry("Half", "Second")));
            Assert.False(keyword.Match(null));
        }

        [Fact]
        public void ToolsMoveToTopAndPermanenceToggles()
        {
            var panel = new TaggingPanel();
            TaggingButton a = new TaggingButton(), b = new TaggingButton();
            panel.AddTool(1, a);
            panel.AddTool(1, b);
            // GetLastTool returns the tool most recently added to a panel, MoveToTop makes a tool
            // the last one, and a panel with no tools gives null.
            Assert.Same(b, panel.GetLastTool(1));
            panel.MoveToTop(a);
            Assert.Same(a, panel.GetLastTool(1));
            Assert.Null(panel.GetLastTool(0));

            // A toggle makes the button permanent, SetPermanentButton(true) on it adds no
            // duplicate, and the next toggle removes it.
            panel.TogglePermanentButton(a);
            panel.SetPermanentButton(a, true);
            Assert.Single(panel.PermanentButtons);
            panel.TogglePermanentButton(a);
            Assert.Empty(panel.PermanentButtons);
        }
    }
}
