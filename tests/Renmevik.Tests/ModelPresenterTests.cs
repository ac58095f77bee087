/*
 * Tests the presenter model with Moq objects that return fixed values. KeywordStats counts
 * sectors, colour tags and keyword categories and values. It can also filter, intersect and remove
 * sectors, and it splits the value ids that it builds. PIHelper walks the presenter tree: up
 * through Parent links to match a ContentReference, down through SceneList and SegmentList to find
 * a segment, and up to the owning channel. DrawingDocumentSynchronizer copies an item's
 * description and keywords into the drawing document it owns. The helpers build keyword lists,
 * segments, ids and linked tree items, so each test only wires the shape it needs.
 */
using System.Collections.ObjectModel;
using Moq;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Xunit;

namespace Renmevik.Tests
{
    public class ModelPresenterTests
    {
        /// <summary>
        /// Each string array becomes one Keyword whose parts run from category to value, for
        /// example { "Team", "Player", "Ann" } for a three-level keyword.
        /// </summary>
        static KeywordList Keywords(params string[][] keywords)
        {
            var list = new KeywordList();
            foreach (string[] parts in keywords)
                list.Add(new Keyword(parts));
            return list;
        }

        /// <summary>
        /// IsKeywordListNull is true only when no keywords are given, while KeywordList still
        /// returns a list, which is empty in that case.
        /// </summary>
        static IPresenterItemSegment Segment(ColorTag color, params string[][] keywords)
        {
            var segment = new Mock<IPresenterItemSegment>();
            segment.Setup(s => s.Color).Returns(color);
            segment.Setup(s => s.IsKeywordListNull).Returns(keywords.Length == 0);
            segment.Setup(s => s.KeywordList).Returns(Keywords(keywords));
            return segment.Object;
        }

        /// <summary>
        /// Ids are built by KeywordStats itself, so the tests never depend on their format; nesting
        /// builds deeper ids, for example Id(Id("Team", "Player"), "Ann").
        /// </summary>
        static string Id(string categoryId, string value)
        {
            return KeywordStats.CreateKeywordValueStatsEntryId(categoryId, value);
        }

        [Fact]
        public void KeywordStats_CountsCategoriesValuesAndColorsOverASection()
        {
            IPresenterItemSegment first = Segment(ColorTag.Color2, new[] { "Team", "Home" }, new[] { "Team", "Player", "Ann" });
            IPresenterItemSegment second = Segment(ColorTag.Color2, new[] { "Team", "Away" });
            IPresenterItemSegment untagged = Segment(ColorTag.Color5);
            var section = new Mock<IPresenterItemSection>();
            var sectors = new[] { first, second, untagged };
            section.Setup(s => s.GetChildCount()).Returns(sectors.Length);
            // GetChild returns the array entry at the requested index, so the section yields the
            // three segments in order.
            section.Setup(s => s.GetChild(It.IsAny<int>())).Returns((int i) => sectors[i]);

            var stats = new KeywordStats();
            stats.AddSection(section.Object);
            // first is already counted through the section, and SectorCount stays 3 below, so
            // adding the same sector twice counts it once.
            stats.AddSector(first);

            Assert.Equal(3, stats.SectorCount);
            // The untagged segment has no keywords but is still counted under its colour: two
            // Color2 sectors and one Color5 sector.
            Assert.Equal(2, stats.ColorTagMap[ColorTag.Color2]);
            Assert.Equal(1, stats.ColorTagMap[ColorTag.Color5]);
            // Team holds the values Home and Player, while the third level, Ann, sits in a
            // separate category keyed by the Team/Player id.
            Assert.Equal(2, stats.CategoryMap["Team"].ValueMap.Count);
            KeywordCategoryStatsEntry player = stats.CategoryMap[Id("Team", "Player")];
            Assert.Equal("Player", player.Name);
            Assert.True(stats.ContainsKeyword(Id(Id("Team", "Player"), "Ann")));

            // Only first carries Team/Home, so the filtered stats hold one sector; an unknown
            // value gives empty stats rather than an error.
            KeywordStats homeOnly = stats.CreateKeywordStats(Id("Team", "Home"));
            Assert.Equal(1, homeOnly.SectorCount);
            Assert.True(homeOnly.ContainsSector(first));
            Assert.Equal(0, stats.CreateKeywordStats(Id("Team", "Nobody")).SectorCount);
        }

        [Fact]
        public void KeywordStats_RemovingSectorsUndoesWhatWasAdded()
        {
            // Kept in a variable so the list can be cleared after the sector has been added.
            var keywordsOfFirst = Keywords(new[] { "Team", "Home" });
            var first = new Mock<IPresenterItemSegment>();
            first.Setup(s => s.Color).Returns(ColorTag.Color1);
            first.Setup(s => s.KeywordList).Returns(keywordsOfFirst);
            IPresenterItemSegment second = Segment(ColorTag.Color1, new[] { "Team", "Away" });

            var stats = new KeywordStats();
            stats.AddSector(first.Object);
            stats.AddSector(second);
            // Removal takes out what was counted, not what the sector holds now.
            keywordsOfFirst.Clear();

            // The keywords of first have been cleared, so this removal can only drop Team/Home if
            // it uses what was recorded when the sector was added.
            stats.RemoveSector(first.Object);
            Assert.False(stats.ContainsKeyword(Id("Team", "Home")));
            Assert.True(stats.ContainsKeyword(Id("Team", "Away")));
            // second is still present, so Color1 falls from 2 to 1.
            Assert.Equal(1, stats.ColorTagMap[ColorTag.Color1]);

            stats.RemoveSector(second);
            // Removing a sector that is already gone changes nothing: the counts end at zero and
            // every map is empty, which shows entries at zero are dropped.
            stats.RemoveSector(second);
            Assert.Equal(0, stats.SectorCount);
            Assert.Empty(stats.CategoryMap);
            Assert.Empty(stats.FlatValueMap);
            Assert.Empty(stats.ColorTagMap);
        }

        [Fact]
        public void KeywordStats_CommonSectorsAndIdSplitting()
        {
            IPresenterItemSegment a = Segment(ColorTag.Color1, new[] { "Team", "Home" });
            IPresenterItemSegment b = Segment(ColorTag.Color1, new[] { "Team", "Away" });
            IPresenterItemSegment c = Segment(ColorTag.Color1);
            var left = new KeywordStats();
            left.AddSector(a);
            left.AddSector(b);
            var right = new KeywordStats();
            right.AddSector(b);
            right.AddSector(c);

            // Only b is in both sets, so the intersection holds one sector.
            KeywordStats common = KeywordStats.CreateCommonSectorsKeywordStats(left, right);
            Assert.Equal(1, common.SectorCount);
            Assert.True(common.ContainsSector(b));

            string categoryId, value;
            // Only the last level is split off: the category id keeps the A/B prefix and the value
            // is C.
            KeywordStats.CreateCategoryIdAndValue(Id(Id("A", "B"), "C"), out categoryId, out value);
            Assert.Equal(Id("A", "B"), categoryId);
            Assert.Equal("C", value);
            // GetKeyword rebuilds the full three-part keyword from a nested id.
            Assert.Equal(new Keyword(new[] { "A", "B", "C" }), KeywordStats.GetKeyword(Id(Id("A", "B"), "C")));
        }

        /// <summary>
        /// The type argument picks which presenter interface the object implements, and parent
        /// links it upward for PIHelper to walk.
        /// </summary>
        static T Item<T>(DCPReference reference, IPresenterItem parent) where T : class, IPresenterItem
        {
            var item = new Mock<T>();
            item.Setup(i => i.ContentReference).Returns(reference);
            item.Setup(i => i.Parent).Returns(parent);
            return item.Object;
        }

        [Fact]
        public void PIHelper_FindsTheParentItemOfAReference()
        {
            // Each reference extends its parent's by one number, and each item points to the one
            // above it through Parent.
            var channel = Item<IPresenterItemChannel>(new DCPReference(1), null);
            var collection = Item<IPresenterItemCollection>(new DCPReference(1, 2), channel);
            var match = Item<IPresenterItemMatch>(new DCPReference(1, 2, 3), collection);
            var scene = Item<IPresenterItemScene>(new DCPReference(1, 2, 3, 4), match);
            var segment = Item<IPresenterItemSegment>(new DCPReference(1, 2, 3, 4, 5), scene);

            // Starting at the segment, the search climbs through Parent until it reaches the item
            // whose reference names the match.
            Assert.Same(match, PIHelper.FindParentPresenterItem(new DCPReference(1, 2, 3), segment));
            // A position in the reference does not stop it from naming the tree item.
            Assert.Same(scene, PIHelper.FindParentPresenterItem(new DCPReference(1, 2, 3, 4) { Position = 40 }, segment));
            // No ancestor has the reference (1, 7), so the result is null.
            Assert.Null(PIHelper.FindParentPresenterItem(new DCPReference(1, 7), segment));
            // A null start item throws PresenterModelException instead of returning null.
            Assert.Throws<PresenterModelException>(() => PIHelper.FindParentPresenterItem(new DCPReference(1), null));
        }

        [Fact]
        public void PIHelper_FindsASegmentOfAMatch()
        {
            // These segments have no parent, because FindSegment walks down from the match through
            // each scene's SegmentList.
            var segments1 = new[] { Item<IPresenterItemSegment>(new DCPReference(1, 2, 3, 4, 10), null) };
            var segments2 = new[] { Item<IPresenterItemSegment>(new DCPReference(1, 2, 3, 5, 11), null), Item<IPresenterItemSegment>(new DCPReference(1, 2, 3, 5, 12), null) };
            var scene1 = new Mock<IPresenterItemScene>();
            scene1.Setup(s => s.SegmentList).Returns(new ReadOnlyObservableCollection<IPresenterItemSegment>(new ObservableCollection<IPresenterItemSegment>(segments1)));
            var scene2 = new Mock<IPresenterItemScene>();
            scene2.Setup(s => s.SegmentList).Returns(new ReadOnlyObservableCollection<IPresenterItemSegment>(new ObservableCollection<IPresenterItemSegment>(segments2)));
            var match = new Mock<IPresenterItemMatch>();
            match.Setup(m => m.SceneList).Returns(new ReadOnlyObservableCollection<IPresenterItemScene>(new ObservableCollection<IPresenterItemScene>(new[] { scene1.Object, scene2.Object })));

            // Id 12 is the final number of the second segment in the second scene, so both scenes
            // must be searched.
            Assert.Same(segments2[1], PIHelper.FindSegment(12, match.Object));
            // No segment ends in 13, so the result is null.
            Assert.Null(PIHelper.FindSegment(13, match.Object));
        }

        [Fact]
        public void PIHelper_FindsTheParentChannel_AlsoThroughAPlaylistSector()
        {
            var channel = Item<IPresenterItemChannel>(new DCPReference(1), null);
            var collection = Item<IPresenterItemCollection>(new DCPReference(1, 2), channel);
            var match = Item<IPresenterItemMatch>(new DCPReference(1, 2, 3), collection);
            var sector = new Mock<IPlaylistSector>();
            sector.Setup(s => s.PresenterItem).Returns(match);
            var emptyPlaylist = new Mock<ISmartPlaylist>();
            emptyPlaylist.Setup(p => p.PlaylistSectionList).Returns(new ReadOnlyObservableCollection<IPlaylistSection>(new ObservableCollection<IPlaylistSection>()));

            Assert.Same(channel, PIHelper.GetParentChannel(match));
            // A playlist sector resolves through its PresenterItem, here the match, and then
            // climbs to the channel.
            Assert.Same(channel, PIHelper.GetParentChannel(sector.Object));
            // The playlist has no sections, so there is nothing to climb from and the result is
            // null.
            Assert.Null(PIHelper.GetParentChannel(emptyPlaylist.Object));
            // A match with no parent chain yields null rather than throwing.
            Assert.Null(PIHelper.GetParentChannel(Item<IPresenterItemMatch>(new DCPReference(9, 9, 9), null)));
        }

        [Fact]
        public void DrawingDocumentSynchronizer_PushesDescriptionAndDropsRemovedKeywords()
        {
            // The drawing holds a description node, a top-level Home keyword node and an Away
            // keyword node nested inside a group.
            var document = new Renmevik.Model.Drawing.Document();
            var description = new DescriptionNode();
            description.Text = new StringConstData("old text");
            var home = new KeywordNode(new[] { "Team", "Home" });
            var away = new KeywordNode(new[] { "Team", "Away" });
            var group = new Group();
            group.AddChild(away);
            document.AddChild(description);
            document.AddChild(home);
            document.AddChild(group);

            var item = new Mock<IPresenterItem>();
            item.Setup(i => i.Description).Returns("Second half");
            item.Setup(i => i.KeywordList).Returns(Keywords(new[] { "Team", "Home" }));
            // As adds IDrawingDocumentOwner to the same object, so the synchronizer can reach the
            // drawing document from the presenter item.
            item.As<IDrawingDocumentOwner>().Setup(o => o.DrawingDocument).Returns(document);

            // Only the description and keywords matter here, so the remaining arguments are null
            // and zero vectors.
            new DrawingDocumentSynchronizer().UpdateDrawingDocumentFromPresenterItem(item.Object, null, new Vector2(0, 0), new Vector2(0, 0));

            // The description node now holds the item's text, read at time zero.
            Assert.Equal("Second half", description.Text.GetValue(DataTime.Zero));
            // Home is still on the item and keeps its place at index 1, while Away is removed from
            // inside the group and the group itself stays.
            Assert.Equal(3, document.ChildCount);
            Assert.Same(home, document.Children[1]);
            Assert.Equal(0, group.ChildCount);
        }

        [Fact]
        public void DrawingDocumentSynchronizer_SkipsItemsWithoutADrawingDocument()
        {
            var notOwner = new Mock<IPresenterItem>();
            var ownerWithoutDocument = new Mock<IPresenterItem>();
            // The object implements the owner interface, but DrawingDocument returns Moq's
            // default, null.
            ownerWithoutDocument.As<IDrawingDocumentOwner>();

            new DrawingDocumentSynchronizer().UpdateDrawingDocumentFromPresenterItem(notOwner.Object, null, new Vector2(0, 0), new Vector2(0, 0));
            new DrawingDocumentSynchronizer().UpdateDrawingDocumentFromPresenterItem(ownerWithoutDocument.Object, null, new Vector2(0, 0), new Vector2(0, 0));

            // Description is never read, which shows that both items are skipped before any update
            // begins.
            notOwner.VerifyGet(i => i.Description, Times.Never());
            ownerWithoutDocument.VerifyGet(i => i.Description, Times.Never());
        }
    }
}
