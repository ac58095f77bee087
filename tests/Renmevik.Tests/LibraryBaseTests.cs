/*
 * Tests the library base model: the element factory, XML round trips of documents and lists, the
 * ownership rules of lists, the keyword tree and the filter, search and sorting contexts.
 * SketchFactory supplies the drawing documents and camera track extension that the default factory
 * leaves null. BuildDocument uses it to build a document that touches most element kinds. Most
 * tests write with Write, read the text into a fresh object through Reader, then write again and
 * compare strings, so any field that is written but not read back shows up as a difference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Renmevik.Library.Base;
using Xunit;

namespace Renmevik.Tests
{
    public class LibraryBaseTests
    {
        // A factory as the applications give one: it supplies the drawing documents and the
        // track extensions that the default factory leaves out.
        class SketchFactory : DefaultFactory
        {
            /// <summary>
            /// CreateDeviceTrackExtension returns a Camera only for this kind and null for any
            /// other.
            /// </summary>
            public static readonly Guid CameraKind = new Guid("0b7c6e3a-5f1f-4c55-9d5e-8f0f6a1b2c3d");
            public override IDrawingDocument CreateDrawingDocument() { return new Sketch(); }
            /// <summary>
            /// Both drawing document kinds are answered with a Sketch, so read documents and data
            /// overlays hold Sketch objects that the tests can cast.
            /// </summary>
            public override IDrawingDocumentExtended CreateDrawingDocumentExtended(DDEMediaManager mediaManager) { return new Sketch(); }
            public override IDeviceTrackExtension CreateDeviceTrackExtension(Guid kind) { return kind == CameraKind ? new Camera() : null; }
        }

        /// <summary>
        /// Holds its whole content in one string written as a single sk element, so a round trip
        /// can be checked by comparing that string.
        /// </summary>
        class Sketch : IDrawingDocumentExtended
        {
            public string Lines = "";
            public void SetParent(Renmevik.Library.IParentHood parent, IDereferencer dereferencer) { }
            /// <summary>
            /// The target is cast, so this copy works only when the target is also a Sketch.
            /// </summary>
            public void DeepCopyTo(IDrawingDocument target) { ((Sketch)target).Lines = Lines; }
            /// <summary>
            /// ReadElementContentAsString reads the sk element and moves past its end, leaving the
            /// reader on whatever follows.
            /// </summary>
            public void ReadXml(XmlReader reader) { Lines = reader.ReadElementContentAsString("sk", ""); }
            public void WriteXml(XmlWriter writer) { writer.WriteElementString("sk", Lines); }
        }

        class Camera : IDeviceTrackExtension
        {
            public string Model = "";
            /// <summary>
            /// Always reports the factory's kind, matching the check in CreateDeviceTrackExtension.
            /// </summary>
            public Guid Kind { get { return SketchFactory.CameraKind; } }
            public void SetParent(DeviceTrack parent) { }
            public void DeepCopyTo(IDeviceTrackExtension target) { ((Camera)target).Model = Model; }
            public void ReadXml(XmlReader reader) { Model = reader.ReadElementContentAsString("cam", ""); }
            public void WriteXml(XmlWriter writer) { writer.WriteElementString("cam", Model); }
        }

        /// <summary>
        /// Writes into a string with no XML declaration so that two written forms can be compared
        /// as plain strings; disposing the writer in the using block flushes it before the string
        /// is taken.
        /// </summary>
        static string Write(Action<XmlWriter> write)
        {
            var sw = new StringWriter();
            using (var w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
                write(w);
            return sw.ToString();
        }

        static XmlReader Reader(string xml)
        {
            // MoveToContent skips to the root element, so each ReadXml starts on its own element.
            var r = XmlReader.Create(new StringReader(xml));
            r.MoveToContent();
            return r;
        }

        /// <summary>
        /// Each argument is one level of a keyword path: K("attack", "left") is a two-level
        /// keyword.
        /// </summary>
        static Keyword K(params string[] levels) { return new Keyword(levels); }

        static KeywordList KL(params Keyword[] keywords)
        {
            var list = new KeywordList();
            foreach (var k in keywords) list.Add(k);
            return list;
        }

        /// <summary>
        /// Builds one document that touches media, a scene with a device track, trimmed media and
        /// an audio comment, a segment with a drawing and a text note, an attached file and a data
        /// overlay, so that a single round trip covers all of them.
        /// </summary>
        static Document BuildDocument()
        {
            var f = new SketchFactory();
            var doc = f.CreateDocument();
            doc.Name = "Final";
            doc.Keywords.Add(K("cup"));
            // Two media are used so that links by index can be checked at both positions, 0 and 1.
            Media media = f.CreateMedia(), media2 = f.CreateMedia();
            media.LocalURL = "clip.mp4";
            media.VideoProperties = f.CreateMediaProperties();
            media.VideoProperties.Width = 1280;
            media2.LocalURL = "angle2.mp4";
            doc.Medias.Add(media);
            doc.Medias.Add(media2);

            var scene = f.CreateScene();
            doc.Scenes.Add(scene);
            scene.Name = "Half 1"; scene.CueIn = 10; scene.CueOut = 200;
            // The scene links this media; after a round trip it must be the same object as
            // Medias[0].
            scene.Media = media;
            scene.Keywords = KL(K("attack", "left"));
            // The track is made with CameraKind, so its extension is a Camera, which the next line
            // casts.
            var track = f.CreateDeviceTrack(SketchFactory.CameraKind);
            ((Camera)track.Extension).Model = "PTZ";
            // The round trip finds this track at index 1, so the created scene already holds one
            // track before this add.
            scene.DeviceTracks.Add(track);
            var trimmed = f.CreateTrimmedMedia();
            track.MediaList.Add(trimmed);
            // The second media is linked only here, so its link comes back only through this
            // trimmed media.
            trimmed.Media = media2; trimmed.CueIn = 5; trimmed.CueOut = 50;
            scene.AudioComments = f.CreateAudioCommentList();
            var comment = f.CreateAudioComment();
            comment.NameOrDescription = "coach";
            comment.AudioURL = new Uri("http://host.example/a.mp3");
            scene.AudioComments.Add(comment);

            var segment = f.CreateSegment();
            doc.Segments.Add(segment);
            segment.Name = "Goal";
            segment.Keywords = KL(K("goal"));
            segment.Drawing = f.CreateDrawing();
            segment.Drawing.DrawingDocument = new Sketch { Lines = "arrow 1 2" };
            segment.TextComments = f.CreateTextualAnnotationList();
            var note = f.CreateTextualAnnotation();
            note.Title = "note"; note.Comment = "well played";
            segment.TextComments.Add(note);

            doc.AttachedFileList = f.CreateFileDescriptionItemList();
            var file = f.CreateFileDescriptionItem();
            file.DownloadURL = "http://host.example/report.pdf";
            doc.AttachedFileList.Add(file);
            // The overlay comes from SketchFactory and so already holds a Sketch, which the next
            // line casts; the default factory gives it none.
            doc.DataOverlay = f.CreateGraphicDataOverlay();
            ((Sketch)doc.DataOverlay.DrawingDocumentExtended).Lines = "score 2-1";
            return doc;
        }

        [Fact]
        public void DefaultFactoryCreatesEveryElement()
        {
            // Only the parts the applications supply (drawing documents, tagging panels) are null.
            var optional = new[] { "CreateDrawingDocument", "CreateTaggingPanel" };
            // Picks public parameterless Create methods other than the two listed; overloads that
            // take arguments, such as CreateDeviceTrack(kind), are left out.
            var creators = typeof(DefaultFactory).GetMethods().Where(m => m.Name.StartsWith("Create")
                && m.GetParameters().Length == 0 && !optional.Contains(m.Name)).ToList();
            // The lower bound makes the test fail if most creators stop matching the filter,
            // instead of passing on an empty list.
            Assert.True(creators.Count >= 40);
            // The method name is the failure message, so a failure names the creator that returned
            // null.
            foreach (var method in creators)
                Assert.True(method.Invoke(DefaultFactory.Instance, null) != null, method.Name);
        }

        [Fact]
        public void DocumentSavedAndLoadedBackIsEqual()
        {
            // Write, read into a fresh document from the same factory, then write again; equal
            // strings mean every written field was read back.
            string xml = Write(BuildDocument().WriteXml);
            var back = new SketchFactory().CreateDocument();
            back.ReadXml(Reader(xml));
            Assert.Equal(xml, Write(back.WriteXml));
            // Trimmed media are written as indexes and read back as links to the document's media.
            Assert.Same(back.Medias[0], back.Scenes[0].Media);
            Assert.Same(back.Medias[1], back.Scenes[0].DeviceTracks[1].MediaList[0].Media);
            // The Camera comes back only because the reading factory creates the extension for the
            // kind that was read.
            Assert.Equal("PTZ", ((Camera)back.Scenes[0].DeviceTracks[1].Extension).Model);
            Assert.Equal("arrow 1 2", ((Sketch)back.Segments[0].Drawing.DrawingDocument).Lines);
            Assert.Equal("score 2-1", ((Sketch)back.DataOverlay.DrawingDocumentExtended).Lines);
            Assert.Equal(1280, back.Medias[0].VideoProperties.Width);
            Assert.Equal("well played", back.Segments[0].TextComments[0].Comment);

            // Marker lists are written apart from the document, so they get their own round trip.
            var markers = new MarkerList();
            markers.Add(new Marker { Name = "kick-off", Position = 42, Keywords = KL(K("start")) });
            string markersXml = Write(markers.WriteXml);
            var markersBack = new MarkerList();
            markersBack.ReadXml(Reader(markersXml));
            Assert.Equal(markersXml, Write(markersBack.WriteXml));
            // Keywords[0][0] is the first level of the first keyword.
            Assert.Equal("start", markersBack[0].Keywords[0][0]);
        }

        [Fact]
        public void EmptyTextCommentListsLoadBack()
        {
            // An empty list is written as a self-closing element.
            var f = new SketchFactory();
            var doc = BuildDocument();
            // Empty lists are set at document, scene and segment level, so each of the three is
            // written as an empty element.
            doc.TextComments = f.CreateTextualAnnotationList();
            doc.Scenes[0].TextComments = f.CreateTextualAnnotationList();
            doc.Segments[0].TextComments = f.CreateTextualAnnotationList();
            string xml = Write(doc.WriteXml);
            var back = f.CreateDocument();
            back.ReadXml(Reader(xml));
            Assert.Equal(xml, Write(back.WriteXml));
            Assert.Empty(back.Segments[0].TextComments);

            var markers = new MarkerList();
            // One marker has an empty text comment list and the other has none set; both must
            // write the same text after reading.
            markers.Add(new Marker { Name = "kick-off", TextComments = f.CreateTextualAnnotationList() });
            markers.Add(new Marker { Name = "half-time" });
            string markersXml = Write(markers.WriteXml);
            var markersBack = new MarkerList();
            markersBack.ReadXml(Reader(markersXml));
            Assert.Equal(markersXml, Write(markersBack.WriteXml));
        }

        [Fact]
        public void OverlayWithoutDrawingDocumentIsSaved()
        {
            // The default factory gives an overlay no drawing document.
            var f = DefaultFactory.Instance;
            var doc = f.CreateDocument();
            doc.DataOverlay = f.CreateGraphicDataOverlay();
            var back = f.CreateDocument();
            // The overlay must survive even though it has no drawing document to read.
            back.ReadXml(Reader(Write(doc.WriteXml)));
            Assert.NotNull(back.DataOverlay);
            Assert.Null(back.DataOverlay.DrawingDocumentExtended);
        }

        static void ReadsBackEmpty(Action<XmlWriter> write, Action<XmlReader> read)
        {
            // The empty list is written as a self-closing element; the reader must stop on the
            // sibling that follows it.
            var reader = Reader("<w>" + Write(write) + "<next/></w>");
            // Steps into the wrapper so the reader stands on the list's own element, where its
            // ReadXml begins.
            reader.ReadStartElement("w");
            read(reader);
            // Fails if the list reader stopped short of the sibling or consumed it.
            Assert.True(reader.IsStartElement("next"));
        }

        [Fact]
        public void EmptyListsReadBack()
        {
            // Each pair writes with one new, empty instance and reads with another.
            ReadsBackEmpty(new MarkerList().WriteXml, new MarkerList().ReadXml);
            ReadsBackEmpty(new SceneList().WriteXml, new SceneList().ReadXml);
            ReadsBackEmpty(new SegmentList().WriteXml, new SegmentList().ReadXml);
            ReadsBackEmpty(new TrimmedMediaList().WriteXml, new TrimmedMediaList().ReadXml);
            ReadsBackEmpty(new DeviceTrackList().WriteXml, new DeviceTrackList().ReadXml);
            ReadsBackEmpty(new DeviceTrackProperties().WriteXml, new DeviceTrackProperties().ReadXml);
        }

        [Fact]
        public void ReferencesSurviveDataContractAndFindParents()
        {
            var serializer = new DataContractSerializer(typeof(DCPReference));
            // One reference is built from six ids, the other from five ids plus a textual comment
            // id, so both shapes go through the serializer.
            var marker = new DCPReference(5, 7, 43, 11, 2, 9);
            var comment = new DCPReference(5, 7, 43, 11, 2) { TextualCommentId = 3 };
            foreach (var reference in new[] { marker, comment })
            {
                var stream = new MemoryStream();
                serializer.WriteObject(stream, reference);
                // The stream is rewound before reading what was just written.
                stream.Position = 0;
                // Equality here is by value, since the read object is a new instance.
                Assert.Equal(reference, (DCPReference)serializer.ReadObject(stream));
            }
            // A tagging template of a collection is a child of that collection.
            var template = new DCPReference(5, 7) { TaggingTemplateId = 12 };
            // ParentOf drops the template id and leaves the collection reference.
            Assert.Equal(new DCPReference(5, 7), template.ParentOf());
        }

        [Fact]
        public void KeywordTreeCountsAndSurvivesBytes()
        {
            var manager = new KeywordManager();
            // A null old list means every keyword in the new list is only counted up.
            manager.UpdateCount(null, KL(K("Attack", "Left"), K("Attack", "Right"), K("Défense")));
            // Looking up the first level finds one Attack node with two children, Left and Right.
            Assert.Equal(2, manager.KeywordList.Lookup("attack").Childs.Count);
            // Lookups ignore case and accents.
            Assert.Equal(1, manager.Lookup(K("DEFENSE")).ItemCount);
            // Keyword equality itself also ignores case and accents, not only the manager's
            // lookup.
            Assert.True(K("Équipe", "B").Equals(K("equipe", "b")));

            var copy = new KeywordManager();
            // Copies the whole tree, names and counts, through its byte form.
            copy.FromBytes(manager.ToBytes());
            // Leaves keep their stored case and accents and come back in the order they were
            // added.
            Assert.Equal(new[] { "Left", "Right", "Défense" }, copy.GetLeafNodesEnumerator().Select(k => k.Name));
            // The new keywords count up; the old ones count down to zero and stay in the tree.
            copy.UpdateCount(KL(K("defense"), K("defense")), KL(K("attack", "left")));
            // Left had a count of 1 and goes up by one to 2.
            Assert.Equal(2, copy.Lookup(K("Attack", "Left")).ItemCount);
            // Défense had 1 and is removed twice; the count stops at 0 instead of going to -1.
            Assert.Equal(0, copy.Lookup(K("Défense")).ItemCount);
        }

        [Fact]
        public void KeywordsEqualIgnoringCaseHashAlikeAndEmptyOnesReadBack()
        {
            // Dictionary lookup works only if hash codes also ignore case and accents.
            var counts = new Dictionary<Keyword, int> { { K("Équipe", "Attaque"), 1 } };
            Assert.True(counts.ContainsKey(K("equipe", "ATTAQUE")));
            // An empty keyword is written as <k />.
            var back = K("stale");
            back.ReadXml(Reader(Write(new Keyword().WriteXml)));
            Assert.True(back.IsEmpty);
        }

        /// <summary>
        /// One keyword filter on segments and one string filter on documents, shared by the tests
        /// that round trip filters.
        /// </summary>
        static FilterContext BuildFilter()
        {
            var filter = new FilterContext();
            filter.ReplaceAllFilter(new IFilter[] {
                new KeywordFilter(KL(K("goal", "header")), IFilter.FilterSourceFlags.Segment),
                new StringFilter("final", IFilter.FilterSourceFlags.Document) });
            return filter;
        }

        [Fact]
        public void FilterContextRoundTrips()
        {
            var filter = BuildFilter();
            Assert.True(filter.HasFilter);
            var back = new FilterContext();
            back.ReadXml(Reader(Write(filter.WriteXml)));
            // Equals compares the filters by value, so the read filter must match the written one
            // item by item.
            Assert.True(filter.Equals(back));
            Assert.Equal("final", back.GetAllStringFilterList()[0].StringRequest);
            Assert.Equal(IFilter.FilterSourceFlags.Segment, back.GetAllKeywordFilterList()[0].FilterSource);

            var stream = new MemoryStream();
            // The binary form is a second, separate way to store the same filter.
            filter.SerializeBinaryTo(new BinaryWriter(stream));
            stream.Position = 0;
            var fromBinary = new FilterContext();
            fromBinary.DeserializeBinaryFrom(new BinaryReader(stream));
            Assert.True(filter.Equals(fromBinary));
        }

        [Fact]
        public void SearchContextWithNavigationRoundTrips()
        {
            var search = new SearchContext(new SortingContext(SortingContext.SortOrderEnum.OrderByName, true), BuildFilter());
            search.NavigationContext.ResetNavigationPath(new NavigationHeader(NavigationHeader.NavigationSourceEnum.DocumentNavigationSource));
            // After a reset, going forward with a keyword adds exactly one step to the path.
            search.NavigationContext.GoNavigationPathForward(K("Team", "Blue"), new NavigationHeader(NavigationHeader.NavigationSourceEnum.SegmentNavigationSource));
            Assert.Single(search.NavigationContext.NavigationPath);
            var back = new SearchContext();
            back.ReadXml(Reader(Write(search.WriteXml)));
            Assert.True(search.Equals(back));
            Assert.Equal(SortingContext.SortOrderEnum.OrderByName, back.SortingContext.SortOrder);

            var tree = new NavigationTreeDefinitionList();
            var definition = DefaultFactory.Instance.CreateNavigationTreeDefinition();
            definition.Name = "By team";
            definition.Levels.Add(new NavigationTreeDefinitionItem(K("Team")));
            tree.Add(definition);
            var treeBack = new NavigationTreeDefinitionList();
            // The definition list goes through its byte form, not XML.
            treeBack.FromBytes(tree.ToBytes());
            Assert.Equal("By team", treeBack[0].Name);
            // The level items are compared with their == operator.
            Assert.True(treeBack[0].Levels[0] == definition.Levels[0]);
        }

        [Fact]
        public void SmartPlaylistsRoundTrip()
        {
            var playlists = new PlaylistList();
            // A smart playlist stores a filter and a sort order, and both are checked after
            // reading.
            playlists.Add(new SmartPlayList("Goals", BuildFilter(), new SortingContext(SortingContext.SortOrderEnum.OrderByViewCount, false)));
            var back = new PlaylistList();
            back.ReadXml(Reader(Write(playlists.WriteXml)));
            Assert.Equal("Goals", back[0].Name);
            Assert.True(playlists[0].FilterContext.Equals(back[0].FilterContext));
            Assert.True(playlists[0].SortOrder.Equals(back[0].SortOrder));
        }

        [Fact]
        public void NormalizeFoldsLettersToAscii()
        {
            // FormD splits É and è into a letter plus an accent that is dropped, but Æ and ø do
            // not split, so the helper maps them to AE and o itself.
            Assert.Equal("Evenement AEro-3", StringHelper.Normalize("Évènement Ærø-3", System.Text.NormalizationForm.FormD));
        }

        [Fact]
        public void ClonersCopyWithoutSharing()
        {
            var keywords = KL(K("a", "b"));
            // The copy equals the original by value but holds new Keyword objects.
            var copy = SpecificCloner.DeepClone(keywords, null);
            Assert.True(copy.Equals(keywords));
            Assert.NotSame(keywords[0], copy[0]);
            var sorts = new List<SortingContext> { new SortingContext(SortingContext.SortOrderEnum.OrderByRating, true) };
            // Each SortingContext in the list is copied into a new object.
            var sortsCopy = Cloner.DeepCloneList(sorts);
            Assert.True(sorts[0].Equals(sortsCopy[0]));
            Assert.NotSame(sorts[0], sortsCopy[0]);
        }

        /// <summary>
        /// Returns the error code of the thrown LibraryCoreBaseException; Assert.Throws fails if
        /// nothing is thrown or if the exception is of another type.
        /// </summary>
        static LibraryCoreBaseException.ErrorCodes Refused(Action action)
        {
            return Assert.Throws<LibraryCoreBaseException>(action).ErrorCode;
        }

        [Fact]
        public void ListsOwnTheirItemsAndRefuseSecondOwners()
        {
            var f = DefaultFactory.Instance;
            var doc = f.CreateDocument();
            var media = f.CreateMedia();
            doc.Medias.Add(media);
            // The media's parent is the list it was added to, not the document.
            Assert.Same(doc.Medias, media.Parent);
            var scene = f.CreateScene();
            doc.Scenes.Add(scene);
            scene.Media = media;
            // A media used by a scene stays in its document.
            Assert.Equal(LibraryCoreBaseException.ErrorCodes.ERR_MEDIA_IS_REFERENCED, Refused(() => doc.Medias.Remove(media)));
            // The refused removal leaves the media in the list.
            Assert.Single(doc.Medias);
            // A scene has one owner; removing it sets it free.
            Assert.Throws<LibraryCoreBaseException>(() => f.CreateDocument().Scenes.Add(scene));
            doc.Scenes.Remove(scene);
            Assert.Null(scene.Parent);
            // With the scene removed from the document, the media is no longer counted as used,
            // even though the scene still links it.
            doc.Medias.Remove(media);
            Assert.Empty(doc.Medias);
            // An owned list is given to another element only after it is set free.
            Assert.Equal(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED, Refused(() => scene.Keywords = doc.Keywords));
            var keywords = new KeywordList();
            // The list gets a parent once; a second, different parent is refused below.
            keywords.SetParent(doc);
            Assert.Equal(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_CHANGE_PARENT, Refused(() => keywords.SetParent(scene)));
        }

        [Fact]
        public void KeywordListEdgesSurviveXml()
        {
            var segment = DefaultFactory.Instance.CreateSegment();
            // An empty keyword comes first, so reading must keep it as an item.
            segment.Keywords = KL(new Keyword(), K("a", "bc"), K("d"));
            var back = new Segment();
            back.ReadXml(Reader(Write(segment.WriteXml)));
            // All three items are read back, the empty one included.
            Assert.Equal(3, back.Keywords.Count);
            Assert.True(back.Keywords[1].Equals(K("a", "bc")));
            // The database column reads \a\bc\d\ ; an empty keyword adds nothing.
            Assert.Equal(8, DataModelConstraints.EvalLengthOfDBMapping(back.Keywords));
            // An empty list maps to nothing, not even a single separator.
            Assert.Equal(0, DataModelConstraints.EvalLengthOfDBMapping(new KeywordList()));
        }

        [Fact]
        public void RenamingAKeywordInCaseOnlyKeepsIt()
        {
            var list = KL(K("goal", "header"), K("pass"));
            // The rename changes only case; it still returns true, and the list keeps two items
            // rather than dropping or merging one.
            Assert.True(list.EditingRenameFullKeyword(K("goal", "header"), K("Goal", "Header")));
            Assert.Equal(2, list.Count);
            // The second level now holds the new case.
            Assert.Equal("Header", list[0][1]);

            // The tree renames the node and its parents.
            var manager = new KeywordManager();
            manager.UpdateCount(null, KL(K("attack", "left")));
            manager.EditRenamePrefix(K("attack", "left"), K("Attack", "Left"));
            // The renamed node is still found by its lowercase path and shows the new case.
            Assert.Equal("Left", manager.Lookup(K("attack", "left")).Name);
            Assert.Equal("Attack", manager.KeywordList.Lookup("attack").Name);
        }

        [Fact]
        public void SortingFormsAndPlaylistLimit()
        {
            // The name is read without regard to case, and the Des suffix makes the order
            // descending.
            var sorting = SortingContext.CreateFromSerializedForm("orderbyviewcountDes");
            Assert.Equal(SortingContext.SortOrderEnum.OrderByViewCount, sorting.SortOrder);
            Assert.False(sorting.IsAscending);
            // The written form is the enum name followed by Asc or Des.
            Assert.Equal("OrderByDocDateAsc", new SortingContext(SortingContext.SortOrderEnum.OrderByDocDate, true).SerializeTo());
            // A form without a direction suffix is refused.
            Assert.Throws<ArgumentException>(() => SortingContext.CreateFromSerializedForm("OrderByName"));

            // 500 is replaced by MAX_RESULT_ITEM_COUNT, which the next assertion checks.
            var playlist = new SmartPlayList { MaxResultItemCount = 500 };
            Assert.Equal(SmartPlayList.MAX_RESULT_ITEM_COUNT, playlist.MaxResultItemCount);
            var back = new SmartPlayList();
            back.ReadXml(Reader(Write(playlist.WriteXml)));
            // The capped value is what is written and read back.
            Assert.Equal(SmartPlayList.MAX_RESULT_ITEM_COUNT, back.MaxResultItemCount);
        }
    }
}
