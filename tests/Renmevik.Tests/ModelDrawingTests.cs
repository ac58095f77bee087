/*
 * Builds drawing documents in code and checks the drawing model against them: XML save and load
 * (including multi-view documents and elements the reader has no type for), hit testing by point
 * and by rectangle, the move, time-offset and dead-node visitors, anchor dragging, cloning and
 * angle spans. Most tests start from BuildDocument and index into its fixed child order: frame at
 * 0, text at 1, storyboard at 4, transformable group at 5. Inside the frame, the line is at 0 and
 * the rectangle at 1. Round-trip tests compare XMLDumper text of the original and the loaded tree,
 * so anything the writer or reader drops shows up as a string difference.
 */
using System.IO;
using System.Text;
using System.Xml;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Xunit;

namespace Renmevik.Tests
{
    public class ModelDrawingTests
    {
        static Vector2 V(double x, double y) { return new Vector2(x, y); }

        /// <summary>
        /// Reads a value at DataTime.Zero, the time every static value in this class is checked at.
        /// </summary>
        static Vector2 At(IData<Vector2> data) { return data.GetValue(DataTime.Zero); }

        static IBrush Brush(double r, double g, double b, double a)
        {
            return new SolidColorBrush(new Color(r, g, b, a));
        }

        /// <summary>
        /// Sets the selection flag before adding and returns the node with the type it was passed
        /// in as, so callers can go on configuring it; the move test depends on the flags set here.
        /// </summary>
        static T Add<T>(IGroup group, T node, bool selected = false) where T : INode
        {
            node.IsSelected = selected;
            group.AddChild(node);
            return node;
        }

        /// <summary>A drawing as the tagger makes one: shapes in a frame, text, a storyboard.</summary>
        static Document BuildDocument()
        {
            // The frame's first rect matches the document's 640 by 360 view box and its second
            // rect is half that size, which the point hit test relies on to map document points
            // into frame coordinates.
            var document = new Document { Name = "view 0", ViewBox = new Rect2(0, 0, 640, 360) };
            var frame = Add(document, new Frame(new Rect2(0, 0, 640, 360), new Rect2(0, 0, 320, 180)));
            // The time window of 1000 to 5000 is why the hit test at time 3000 finds shapes and
            // the one at 6000 finds none.
            frame.Start = 1000;
            frame.End = 5000;
            var line = Add(frame, new Line(V(10, 10), V(100, 50)));
            line.LineAttribute.Stroke = Brush(1, 0, 0, 1);
            line.LineAttribute.StrokeThickness = 2;
            line.EndArrowAttribute = new ArrowAttribute { ArrowType = ArrowTypeEnum.Arrow, Size = V(4, 3), RelativeHeadPosition = 0.5 };
            var rectangle = Add(frame, new Rectangle(V(20, 20), V(60, 40)));
            rectangle.FillAttribute.FillBrush = Brush(0, 0, 1, 0.5);
            // Reference flag, length and unit are non-default values that a round trip has to
            // carry.
            Add(frame, new Measure(V(0, 0), V(30, 40)) { IsReference = true, Length = 5, Unit = LengthUnit.Meter });
            Add(frame, new Angle(V(0, 0), V(10, 0), V(0, 10)));
            Add(frame, new Ellipse(V(50, 50), V(10, 5)));
            var polyline = Add(frame, new Polyline());
            polyline.Points.Add(new Vector2ConstData(V(1, 2)));
            polyline.Points.Add(new Vector2ConstData(V(3, 4)));
            var text = Add(document, new TextNode("Forehand volley"));
            text.Position = new Vector2ConstData(V(5, 6));
            // The text gets both a plain TextAttribute and a TextAttributeData with a different
            // font, so the load test can tell them apart: BaseLine must come from the first, Mono
            // from the second.
            text.TextAttribute = new TextAttribute { FontFamily = "Arial", Size = 12, Stroke = Brush(1, 1, 1, 1), VerticalAlignment = VerticalAlignment.BaseLine };
            text.TextAttributeData = new TextAttributeConstData(new TextAttribute { FontFamily = "Mono", Size = 9 });
            // The verbatim string keeps the backslash in the keyword as written.
            Add(document, new KeywordNode(@"tennis\strokes"));
            Add(document, new VideoNode { DestRect = new Rect2ConstData(new Rect2(0, 0, 64, 36)), MediaPath = "clip.mp4", CueIn = 7 });
            var storyboard = Add(document, new Storyboard());
            Add(storyboard, new StoryboardItem { Start = 0, End = 10, Description = "serve" });
            // The second item's end of 30 is what the load test reads back from the storyboard at
            // child index 4.
            Add(storyboard, new StoryboardItem { Start = 10, End = 30, Description = "return" });
            var group = Add(document, new TransformableGroup(V(2, 2), 0, V(5, 5)));
            // ReferenceId 42 is checked after loading through the group at child index 5.
            Add(group, new SectorNode { ReferenceId = 42 });
            return document;
        }

        static string Dump(IDocument document)
        {
            // Round-trip tests compare these dumps rather than walking both trees by hand.
            return XMLDumper.DumpToString(document, false, true);
        }

        [Fact]
        public void DocumentIsSavedAndLoadedWhole()
        {
            Document document = BuildDocument();

            // Serializes to a string and parses it back with the public reader.
            IDocument loaded = XMLReader.ReadDrawingDocumentFromString(document.WriteToString());

            // The dump comparison covers the whole tree; the asserts below also check that the
            // reader produced nodes castable to the expected interfaces, with the typed values
            // intact.
            Assert.Equal(Dump(document), Dump(loaded));
            Assert.Equal(document.ChildCount, loaded.ChildCount);
            var frame = (IFrame)loaded.Children[0];
            Assert.Equal(1000, frame.Start);
            var line = (ILine)frame.Children[0];
            Assert.Equal(V(100, 50), At(line.P1));
            Assert.Equal(1.0, ColorHelper.GetColorDouble(line.LineAttribute.Stroke, DataTime.Zero).R);
            Assert.Equal(ArrowTypeEnum.Arrow, line.EndArrowAttribute.ArrowType);
            var text = (ITextNode)loaded.Children[1];
            Assert.Equal(VerticalAlignment.BaseLine, text.TextAttribute.VerticalAlignment);
            Assert.Equal("Mono", text.TextAttributeData.GetValue(DataTime.Zero).FontFamily);
            Assert.Equal(30, ((IGroup)loaded.Children[4]).Children[1].End);
            Assert.Equal(42, ((ISectorNode)((IGroup)loaded.Children[5]).Children[0]).ReferenceId);
        }

        [Fact]
        public void MultiViewDocumentIsSavedAndLoadedWithItsViews()
        {
            var views = new MultiViewDocument();
            views.AddChild(BuildDocument());
            views.AddChild(new Document { ViewBox = new Rect2(0, 0, 100, 100) });
            var xml = new StringBuilder();
            // The test opens and closes its own views element around the serializer output; the
            // read side mirrors this by moving onto that element and stepping past its start tag
            // before Read, then consuming its end tag.
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("views");
                new Renmevik.Model.Drawing.XMLSerializer(writer).Write((IGroup)views);
                writer.WriteFullEndElement();
            }

            var loaded = new MultiViewDocument();
            using (XmlReader reader = XmlReader.Create(new StringReader(xml.ToString())))
            {
                reader.MoveToContent();
                var deserializer = new Renmevik.Model.Drawing.XMLDeserializer(reader);
                reader.ReadStartElement();
                deserializer.Read((IGroup)loaded);
                reader.ReadEndElement();
            }

            // Both views come back in order, and the empty second document keeps its own 100 by
            // 100 view box.
            Assert.Equal(2, loaded.ChildCount);
            Assert.Equal(Dump((IDocument)views.Children[0]), Dump((IDocument)loaded.Children[0]));
            Assert.Equal(new Rect2(0, 0, 100, 100), ((IDocument)loaded.Children[1]).ViewBox);
        }

        [Fact]
        public void HitTestFindsTheShapesUnderThePointAtThatTime()
        {
            Document document = BuildDocument();
            var frame = (Frame)document.Children[0];
            var hits = new NodeList();

            // The frame shows its box at twice the size: document point (80, 47) is (40, 23.5) in
            // it, inside the rectangle and 0.17 from the line (within 1 in the document, 0.5 in
            // the frame).
            document.Accept(new HitTestVisitor(3000, V(80, 47), 1, null, hits));
            // Only the line and the rectangle are reported, in child order; the other frame
            // shapes, such as the ellipse centred at (50, 50), lie away from the point.
            Assert.Equal(new INode[] { frame.Children[0], frame.Children[1] }, hits);

            // After the frame's end nothing in it is hit.
            hits.Clear();
            document.Accept(new HitTestVisitor(6000, V(80, 47), 1, null, hits));
            Assert.Empty(hits);
        }

        [Fact]
        public void HitTestRectReportsGroupedNodesAsTheirGroupAndTheClosestAnchor()
        {
            var document = new Document();
            var group = Add(document, new Group());
            var grouped = Add(group, new Line(V(0, 0), V(10, 10)));
            // The Grouped flag makes the rectangle hit report the line's group rather than the
            // line itself.
            grouped.SetFlags(NodeFlags.Grouped);
            var rectangle = Add(document, new Rectangle(V(20, 20), V(40, 30)), selected: true);
            Add(document, new VideoNode { DestRect = new Rect2ConstData(new Rect2(100, 100, 10, 10)) });

            // The selection runs from (5, 5) to (39, 31): it covers part of the line and the
            // rectangle except its right edge at x = 40, and misses the video at (100, 100).
            var visitor = new HitTestRectVisitor(0, new Rect2(V(5, 5), V(39, 31)), null, true);
            document.Accept(visitor);

            Assert.Equal(new INode[] { group, rectangle }, visitor.HitTestResult.HitNodes);
            Assert.Same(rectangle, visitor.HitTestResult.ClosestAnchorNode);
            // The anchor index only has meaning on the node it came from, so it is resolved on the
            // rectangle, where it maps to the corner at (20, 20).
            Assert.Equal(V(20, 20), rectangle.GetAnchorPos(visitor.HitTestResult.ClosestAnchorIndex, DataTime.Zero));
        }

        [Fact]
        public void MoveVisitorMovesTheSelectedNodesOnly()
        {
            var document = new Document();
            // The group starts at 100 and the move is applied at time 150, inside its range.
            var group = Add(document, new Group { Start = 100 }, selected: true);
            var line = Add(group, new Line(V(0, 0), V(10, 0)), selected: true);
            var rectangle = Add(group, new Rectangle(V(0, 0), V(5, 5)));
            var video = Add(group, new VideoNode { DestRect = new Rect2ConstData(new Rect2(0, 0, 4, 3)) }, selected: true);
            var transformed = Add(document, new TransformableGroup(), selected: true);

            // After the move, the selected line and video are shifted by (3, -2), while the
            // unselected rectangle stays put even though its group is selected.
            document.Accept(new MoveVisitor(V(3, -2), 150, null));

            Assert.Equal(V(3, -2), At(line.P0));
            Assert.Equal(V(13, -2), At(line.P1));
            Assert.Equal(V(0, 0), At(rectangle.P0));
            Assert.Equal(new Rect2(3, -2, 4, 3), video.DestRect.GetValue(DataTime.Zero));
            // A transformable group records the move in its Translation.
            Assert.Equal(V(3, -2), At(transformed.Translation));
            // The line's UpdateId goes to 1 after this one move.
            Assert.Equal(1, line.UpdateId);
        }

        /// <summary>Buffered data that records the offsets it is given.</summary>
        class OffsetRecorder : DoubleConstData, IBufferedData
        {
            /// <summary>
            /// Sums every offset passed in, so one value shows both how often and how far the
            /// visitor shifted this data.
            /// </summary>
            public long Offset;
            public void ModifyOffset(long deltaOffset) { Offset += deltaOffset; }
        }

        [Fact]
        public void ModifyTimeOffsetVisitorShiftsEveryBufferedData()
        {
            Document document = BuildDocument();
            var frame = (IFrame)document.Children[0];
            var opacity = new OffsetRecorder();
            // The rectangle's opacity and the line stroke's alpha put recorders at two depths:
            // directly on a node and inside a brush's colour.
            frame.Children[1].Opacity = opacity;
            var alpha = new OffsetRecorder();
            ((SolidColorBrush)((IShape)frame.Children[0]).LineAttribute.Stroke).Color.A = alpha;

            document.Accept(new ModifyTimeOffsetVisitor(-500));

            // Each recorder ends at exactly -500, so the visitor reached data nested in attributes
            // and shifted each one only once.
            Assert.Equal(-500, opacity.Offset);
            Assert.Equal(-500, alpha.Offset);
        }

        [Fact]
        public void RemoveDeadNodeVisitorPrunesDeadNodesAtAnyDepth()
        {
            var document = new Document();
            var group = Add(document, new Group());
            var deadInGroup = Add(group, new Line());
            var alive = Add(group, new Line());
            var deadGroup = Add(document, new Group());
            Add(deadGroup, new Line());
            deadInGroup.TempFlags = TempNodeFlags.Dead;
            // The dead group also has ReadOnly set and holds a child; it is removed together with
            // that child.
            deadGroup.TempFlags = TempNodeFlags.Dead | TempNodeFlags.ReadOnly;

            document.Accept(new RemoveDeadNodeVisitor());

            Assert.Equal(new INode[] { group }, document.Children);
            Assert.Equal(new INode[] { alive }, group.Children);
            // The removed node is detached from its parent, not just dropped from the list.
            Assert.Null(deadInGroup.Parent);
        }

        [Fact]
        public void ShiftKeepsAnOpenEndAndCopiesKeepTheZOrder()
        {
            var line = new Line(V(0, 0), V(1, 1)) { Start = 100, ZOrder = 3 };
            // Start moves from 100 to 150, but an End of long.MaxValue is left as it is instead of
            // having 50 added.
            line.Shift(50);
            Assert.Equal(150, line.Start);
            Assert.Equal(long.MaxValue, line.End);
            // The clone keeps ZOrder 3.
            Assert.Equal(3, ((INode)line.Clone()).ZOrder);
        }

        [Fact]
        public void DraggingAnAnchorResizesFromTheOppositeSide()
        {
            var text = new TextNode("a") { Position = new Vector2ConstData(V(100, 100)), TextBoxSize = new Vector2ConstData(V(50, 20)) };
            // Anchor 0 is the top-left corner: moving it from (100, 100) to (90, 95) sets Position
            // there and grows the box by 10 and 5, from 50 by 20 to 60 by 25, so the opposite
            // corner stays at (150, 120).
            text.SetAnchorPos(0, DataTime.Zero, V(90, 95));
            Assert.Equal(V(90, 95), At(text.Position));
            Assert.Equal(V(60, 25), At(text.TextBoxSize));

            // An edge handle (5: between P10 and P11) moves that edge only.
            var rectangle = new Rectangle(V(0, 0), V(10, 10));
            // Handle 5 moves only the right edge: x becomes 30 and the pointer's y of 99 is
            // ignored.
            rectangle.SetAnchorPos(5, DataTime.Zero, V(30, 99));
            Assert.Equal(V(0, 0), At(rectangle.P0));
            Assert.Equal(V(30, 10), At(rectangle.P1));
            // Index 8 is past the last handle and throws.
            Assert.Throws<System.IndexOutOfRangeException>(() => rectangle.GetAnchorPos(8, DataTime.Zero));

            // An ellipse's dragged edge reaches the pointer too: its center moves half as far.
            var ellipse = new Ellipse(V(50, 50), V(10, 5));
            // Handle 5 on the right edge goes from x = 60 to 70, so the centre moves from 50 to 55
            // and the x radius from 10 to 15; handle 7 on the left edge stays at 55 - 15 = 40.
            ellipse.SetAnchorPos(5, DataTime.Zero, V(70, 99));
            Assert.Equal(V(70, 50), ellipse.GetAnchorPos(5, DataTime.Zero));
            Assert.Equal(V(40, 50), ellipse.GetAnchorPos(7, DataTime.Zero));
        }

        [Fact]
        public void UnknownNodesSurviveLoadAndSaveAndClonesGetNewIds()
        {
            string id = System.Guid.NewGuid().ToString();
            // An element the reader has no type for, carrying an id of its own.
            string unknown = "<future><node><ob><id>" + id + "</id></ob></node></future>";
            // The element is spliced in by text replacement, which works only because an empty
            // document writes its children element as an open and a close tag.
            string xml = new Document().WriteToString().Replace("<children></children>", "<children>" + unknown + "</children>");

            IDocument loaded = XMLReader.ReadDrawingDocumentFromString(xml);

            var node = (NonSupportedNode)loaded.Children[0];
            // Writing the loaded document reproduces the input exactly, so the unknown node is
            // kept as its raw XML.
            Assert.Equal(xml, loaded.WriteToString());
            var copy = (NonSupportedNode)node.Clone();
            Assert.Equal(unknown, node.SerializedData);
            // The clone's XML no longer contains the original id, so a copy gets an id of its own.
            Assert.DoesNotContain(id, copy.SerializedData);
            // A root element that is not a drawing document reads as null.
            Assert.Null(XMLReader.ReadDrawingDocumentFromString("<other/>"));
        }

        [Fact]
        public void ClonesKeepTheirDataEvenWhenEmptyOrAnimated()
        {
            // Cloning a NonSupportedNode that has no data keeps that data null.
            Assert.Null(((NonSupportedNode)new NonSupportedNode().Clone()).SerializedData);
            var text = new TextNode("a") { TextAttributeData = new TextAttributeConstData(new TextAttribute()) };
            var copy = (TextNode)text.Clone();
            Assert.NotNull(copy.TextAttributeData);
            // The clone has its own TextAttributeData instance rather than a shared reference.
            Assert.NotSame(text.TextAttributeData, copy.TextAttributeData);
        }

        /// <summary>
        /// Sets the type, converts the returned span to degrees and rounds it to six places, so
        /// that exact comparisons hold despite floating-point error from pi.
        /// </summary>
        static double Degrees(Angle angle, AngleTypeEnum type)
        {
            angle.AngleType = type;
            double start, end;
            return System.Math.Round(angle.GetAngle(DataTime.Zero, out start, out end) * 180 / System.Math.PI, 6);
        }

        [Fact]
        public void AngleSpanFollowsItsType()
        {
            var types = new[] { AngleTypeEnum.AbsoluteSmall, AngleTypeEnum.AbsoluteBig, AngleTypeEnum.SignedSmall, AngleTypeEnum.SignedBig };
            // Y grows downward: from the ray up (90 degrees) to the ray right (0) is a quarter
            // turn clockwise, from the ray down (270) to the ray right a quarter turn the other way.
            var fromUp = new Angle(V(0, 0), V(0, -10), V(10, 0));
            var fromDown = new Angle(V(0, 0), V(0, 10), V(10, 0));
            // With the ray up as start, the absolute types give 90 and 270, signed small gives -90
            // for the clockwise quarter turn, and signed big gives the long way round as 270.
            Assert.Equal(new[] { 90.0, 270.0, -90.0, 270.0 }, System.Array.ConvertAll(types, t => Degrees(fromUp, t)));
            // Starting from the ray down flips the signed results, giving 90 and -270, while the
            // absolute ones stay the same.
            Assert.Equal(new[] { 90.0, 270.0, 90.0, -270.0 }, System.Array.ConvertAll(types, t => Degrees(fromDown, t)));
        }
    }
}
