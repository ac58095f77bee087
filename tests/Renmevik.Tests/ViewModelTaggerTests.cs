/*
 * Checks the drawing tools of Renmevik.ViewModel.Tagger, along with the document modification
 * manager, the match lockers and the auto-completion settings. Each tool is activated on an
 * IDrawingEventSource and listens to its pointer events. On a finished gesture it adds its shape
 * to the document and commits; a tap or a cancel leaves the document as it was.
 * DocumentEventSource raises those events synchronously, halves logical pixels into model units,
 * and records commits and the shape handed to selection. Each test deactivates one tool with null
 * before activating the next, so only one tool hears a gesture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Moq;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;
using Xunit;

namespace Renmevik.Tests
{
    public class ViewModelTaggerTests
    {
        /// <summary>
        /// Stands where the drawing view model is (it needs PresentationCore): pointer events in
        /// model coordinates, one drawing document, the undo point of PushDocument.
        /// </summary>
        class DocumentEventSource : IDrawingEventSource
        {
            public readonly Document Document = new Document();
            /// <summary>
            /// Holds the children at the last PushDocument; Rollback removes every node added since
            /// then.
            /// </summary>
            List<INode> m_pushed;
            /// <summary>
            /// Counts Commit calls, one per finished shape.
            /// </summary>
            public int Commits;
            /// <summary>
            /// The last shape passed to PushSelectionTool; the tests reset it by hand.
            /// </summary>
            public INode Selected;

            public event MouseDrawingEventHandler MouseDown;
            public event MouseDrawingEventHandler MouseMove;
            public event MouseDrawingEventHandler MouseUp;

            /// <summary>
            /// The events are raised without a null check, so a tool must be active on this source
            /// before these are called.
            /// </summary>
            public void Down(double x, double y) { MouseDown(this, Args(x, y)); }
            public void Move(double x, double y) { MouseMove(this, Args(x, y)); }
            /// <summary>
            /// The cancel flag travels on the release, marking the gesture as cancelled.
            /// </summary>
            public void Up(double x, double y, bool cancel = false) { var e = Args(x, y); e.CancelCurrentWork = cancel; MouseUp(this, e); }
            static MouseDrawingEventArgs Args(double x, double y) { return new MouseDrawingEventArgs { Position = new Vector2(x, y) }; }

            /// <summary>
            /// There are two logical pixels per model unit, so a thickness of 4 becomes 2.
            /// </summary>
            public double TransformLogicalPixelToModel(double logicalPixels) { return logicalPixels / 2; }
            public void PushDocument(bool clearSelection) { m_pushed = new List<INode>(Document.Children); }
            public void AddShape(INode shape) { Document.AddChild(shape); }
            public void Rollback()
            {
                // Iterates over a copy, since nodes are removed from Children along the way.
                foreach (INode node in new List<INode>(Document.Children))
                    if (!m_pushed.Contains(node))
                        Document.RemoveChild(node);
            }
            public void Commit() { Commits++; }
            public void PushSelectionTool(INode shape) { Selected = shape; }
        }

        /// <summary>
        /// Shape points are time-dependent data, and the tests read them at DataTime.Zero.
        /// </summary>
        static Vector2 At(IData<Vector2> data) { return data.GetValue(DataTime.Zero); }

        static LineAttribute Stroke(double thickness)
        {
            // The thickness here is in logical pixels.
            return new LineAttribute { Stroke = new SolidColorBrush(new Color(1, 0, 0, 1)), StrokeThickness = thickness };
        }

        [Fact]
        public void DrawingTools_AddTheirShapesToTheDrawingDocument()
        {
            var source = new DocumentEventSource();
            var modifications = new DrawingDocumentModificationManager(new DrawingDocumentOwner(source.Document));
            // The check point is taken before drawing, so the change check at the end sees the
            // four shapes.
            modifications.SetCheckPoint();
            Assert.False(modifications.HasDrawingDocumentChanged());

            var line = new LineDrawingTool { LineAttribute = Stroke(4) };
            line.Activate(source);
            source.Down(1, 1);
            Assert.True(line.IsWorking);
            source.Move(3, 2);
            source.Up(5, 1);
            // Detaching the line tool before the rectangle tool starts keeps each following
            // gesture to one tool.
            line.Activate(null);

            var rectangle = new RectangleDrawingTool();
            rectangle.Activate(source);
            source.Down(10, 10);
            source.Up(20, 15);
            rectangle.Activate(null);

            var ellipse = new EllipseDrawingTool();
            ellipse.Activate(source);
            source.Down(50, 50);
            // From the centre (50, 50) the release (47, 54) is 3 across and 4 down, so the radius
            // is (3, 4) even though x went the negative way.
            source.Up(47, 54);
            ellipse.Activate(null);

            var scribble = new ScribbleDrawingTool();
            scribble.Activate(source);
            source.Down(0, 0);
            source.Move(1, 1);
            source.Move(2, 3);
            source.Up(4, 4);

            Assert.Equal(4, source.Document.ChildCount);
            // There is one commit per shape.
            Assert.Equal(4, source.Commits);

            var drawnLine = Assert.IsType<Line>(source.Document.Children[0]);
            Assert.Equal(new Vector2(1, 1), At(drawnLine.P0));
            Assert.Equal(new Vector2(5, 1), At(drawnLine.P1));
            // The thickness is given in logical pixels and stored in model units.
            Assert.Equal(2, drawnLine.LineAttribute.StrokeThickness);

            var drawnRectangle = Assert.IsType<Rectangle>(source.Document.Children[1]);
            Assert.Equal(new Vector2(20, 15), At(drawnRectangle.P1));

            // The radius follows the pointer away from the centre, whichever side it is on.
            var drawnEllipse = Assert.IsType<Ellipse>(source.Document.Children[2]);
            Assert.Equal(new Vector2(50, 50), At(drawnEllipse.Center));
            Assert.Equal(new Vector2(3, 4), At(drawnEllipse.Radius));
            // Line, rectangle and ellipse are handed over to be selected; a scribble is not.
            Assert.Same(drawnEllipse, source.Selected);

            var drawnScribble = Assert.IsType<Polyline>(source.Document.Children[3]);
            Assert.Equal(new Vector2(0, 0), drawnScribble.Points[0].GetValue(DataTime.Zero));
            Assert.Equal(new Vector2(4, 4), drawnScribble.Points[drawnScribble.Points.Count - 1].GetValue(DataTime.Zero));

            Assert.True(modifications.HasDrawingDocumentChanged());
        }

        [Fact]
        public void DrawingTools_UndoTapsAndCancelledShapes_FinishKeepsTheShapeInProgress()
        {
            var source = new DocumentEventSource();
            var line = new LineDrawingTool();
            line.Activate(source);

            // Shorter than half a model unit: a tap.
            source.Down(1, 1);
            // From (1, 1) to (1.2, 1.2) is about 0.28 model units.
            source.Up(1.2, 1.2);
            Assert.Equal(0, source.Document.ChildCount);

            source.Down(1, 1);
            source.Move(9, 9);
            // Cancelling on release removes the shape being drawn.
            source.Up(9, 9, cancel: true);
            Assert.Equal(0, source.Document.ChildCount);
            Assert.False(line.IsWorking);

            // Finishing mid-drag ends the line where the pointer last was.
            source.Down(0, 0);
            source.Move(6, 8);
            // Finish ends the drag at the last Move, (6, 8), without any release event.
            line.Finish();
            var drawn = Assert.IsType<Line>(Assert.Single(source.Document.Children));
            Assert.Equal(new Vector2(6, 8), At(drawn.P1));
            Assert.False(line.IsWorking);

            // Finishing a press that never moved undoes it.
            var rectangle = new RectangleDrawingTool();
            line.Activate(null);
            rectangle.Activate(source);
            source.Down(3, 3);
            rectangle.Finish();
            Assert.Single(source.Document.Children);
            // The rectangle made no commit; the single commit is the line's.
            Assert.Equal(1, source.Commits);
        }

        [Fact]
        public void TaggerDrawingTools_DrawArrowAngleMeasureAndText_AndAskForTheirValues()
        {
            var source = new DocumentEventSource();
            IDrawingTool[] tools = { new ArrowDrawingTool(), new AngleDrawingTool(), new MeasureDrawingTool(), new TextDrawingTool() };
            IMeasure drawnMeasure = null;
            ((MeasureDrawingTool)tools[2]).MeasureDrawn += m => drawnMeasure = m;
            ITextNode placedText = null;
            ((TextDrawingTool)tools[3]).TextPlaced += (t, time) => placedText = t;

            foreach (IDrawingTool tool in tools)
            {
                tool.Activate(source);
                source.Down(0, 0);
                // The text tool gets only a press and a release, and places its text at the
                // release point (3, 4).
                if (!(tool is TextDrawingTool))
                    source.Move(3, 3);
                source.Up(3, 4);
                tool.Activate(null);
            }

            Assert.Equal(4, source.Document.ChildCount);
            var arrow = Assert.IsType<Line>(source.Document.Children[0]);
            Assert.Equal(new Vector2(3, 4), At(arrow.P1));
            Assert.Equal(ArrowTypeEnum.Filled, arrow.EndArrowAttribute.ArrowType);
            // The angle's start ray is horizontal, as long as the ray to the release point.
            var angle = Assert.IsType<Angle>(source.Document.Children[1]);
            // Measured from the press at (0, 0), the ray to (3, 4) is sqrt(9 + 16) = 5 long, so
            // the start ray ends at (5, 0).
            Assert.Equal(new Vector2(5, 0), At(angle.P1));
            Assert.Equal(new Vector2(3, 4), At(angle.P2));
            Assert.Same(source.Document.Children[2], drawnMeasure);
            Assert.Same(source.Document.Children[3], placedText);
            Assert.Equal(new Vector2(3, 4), At(placedText.Position));

            // A cancelled tap places no text.
            tools[3].Activate(source);
            source.Down(1, 1);
            // A cancelled tap.
            source.Up(1, 1, cancel: true);
            Assert.Equal(4, source.Document.ChildCount);
        }

        [Fact]
        public void SelectionTool_MovesTheShapeUnderThePress_ACancelledMovePutsItBack()
        {
            var source = new DocumentEventSource();
            var line = new Line(new Vector2(0, 0), new Vector2(10, 0));
            source.Document.AddChild(line);
            // The tool searches whatever document the function returns at the time of the search.
            var selection = new SelectionDrawingTool(() => source.Document);
            selection.Activate(source);

            // (5, 0) lies on the line from (0, 0) to (10, 0), so the line is picked and handed to
            // selection.
            source.Down(5, 0);
            Assert.Same(line, source.Selected);
            source.Move(5, 2);
            // The shape follows the pointer from press (5, 0) to release (5, 3), so both ends move
            // by (0, 3).
            source.Up(5, 3);
            Assert.Equal(new Vector2(0, 3), At(line.P0));
            Assert.Equal(new Vector2(10, 3), At(line.P1));

            source.Down(5, 3);
            source.Move(7, 3);
            // A cancelled move leaves the line where the previous move put it.
            source.Up(7, 3, cancel: true);
            Assert.Equal(new Vector2(0, 3), At(line.P0));

            // A press on no shape picks nothing.
            source.Selected = null;
            // (5, 50) is far from the line, so nothing is picked and the tool does not start
            // working.
            source.Down(5, 50);
            Assert.Null(source.Selected);
            Assert.False(selection.IsWorking);
        }

        [Fact]
        public void RefCountedMatchLocker_TakesTheMatchLockOnceAndFreesItWithTheLastRelease()
        {
            var match = new Mock<IPresenterItemMatch>();
            match.Setup(m => m.TryAcquireLock2()).Returns(true);
            // The counted locker asks the match for its lock only on the first acquire.
            var locker = new RefCountedPIMatchLocker(match.Object);

            Assert.True(locker.TryAcquireLock());
            Assert.True(locker.TryAcquireLock());
            match.Verify(m => m.TryAcquireLock2(), Times.Once());

            // Release answers true only when the count reaches zero and the match lock is freed.
            Assert.False(locker.ReleaseLock());
            match.Verify(m => m.ReleaseLock2(), Times.Never());
            Assert.True(locker.ReleaseLock());
            match.Verify(m => m.ReleaseLock2(), Times.Once());
            Assert.False(locker.IsLockedByMe());
            // Releasing a lock not held fails.
            Assert.False(locker.ReleaseLock());

            var busy = new Mock<IPresenterItemMatch>();
            busy.Setup(m => m.TryAcquireLock2()).Returns(false);
            // PIMatchLocker does no counting: when the match refuses the lock, there is nothing to
            // release.
            var refused = new PIMatchLocker(busy.Object);
            Assert.False(refused.TryAcquireLock());
            Assert.False(refused.ReleaseLock());
        }

        [Fact]
        public void AutoCompletionSettings_KeepNamesThroughTheXmlSettingsFile_OldestVersionIsReset()
        {
            // A fixed UTC time, so ticks can be compared after the round trip.
            var used = new DateTime(2024, 5, 1, 18, 30, 0, DateTimeKind.Utc);
            var settings = new AutoCompletionSettings();
            // Each name maps to a time, and both names go through XmlSerializer.
            settings.Names = new SortedDictionary<string, DateTime> { { "Corner", used }, { "Goal", used.AddDays(1) } };
            settings.StableNamesForMatch.Add("Derby");
            settings.Version = "1.1";

            var serializer = new XmlSerializer(typeof(AutoCompletionSettings));
            var writer = new StringWriter();
            serializer.Serialize(writer, settings);
            var read = (AutoCompletionSettings)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(2, read.Names.Count);
            // The time reads back to the exact tick.
            Assert.Equal(used.Ticks, read.Names["Corner"].Ticks);
            Assert.Equal(new[] { "Derby" }, read.StableNamesForMatch);

            // Validating "1.1" raises it to "1.2" and keeps the names.
            read.Validate();
            Assert.Equal("1.2", read.Version);
            Assert.Equal(2, read.Names.Count);

            // For "1.0", the oldest version here, Validate empties both collections.
            read.Version = "1.0";
            read.Validate();
            Assert.Empty(read.Names);
            Assert.Empty(read.StableNamesForMatch);
        }
    }
}
