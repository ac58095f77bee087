using System.Collections.Generic;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The palettes of the drawing toolbar: the colour, stroke thickness (logical pixels) and font
	/// size picked are given to the current tool for the shapes it draws next.
	/// </summary>
	public partial class DrawingViewModel
	{
		private static readonly IList<IDrawingColor> g_colorPalette = new List<IDrawingColor>
		{
			new DrawingColor(1, 1, 1),
			new DrawingColor(0, 0, 0),
			new DrawingColor(1, 0, 0),
			new DrawingColor(1, 1, 0),
			new DrawingColor(0, 1, 0),
			new DrawingColor(0, 1, 1),
			new DrawingColor(0, 0, 1),
			new DrawingColor(1, 0, 1),
		};
		private static readonly IList<double> g_strokeThicknessPalette = new List<double> { 0.5, 1, 2, 3 };
		private static readonly IList<double> g_fontSizePalette = new List<double> { 3, 4, 6, 8 };

		private Color m_currentColor = g_colorPalette[2].Color;
		private double m_currentStrokeThickness = g_strokeThicknessPalette[1];
		private double m_currentFontSize = g_fontSizePalette[1];

		public event EditTextRequestedHandler EditTextRequested;
		public event EditReferenceMeasureRequestedHandler EditReferenceMeasureRequested;

		/// <summary>
		/// Undone steps are not kept, so there is nothing to redo.
		/// </summary>
		public bool CanRedo
		{
			get { return false; }
		}

		public IList<IDrawingColor> ColorPalette
		{
			get { return g_colorPalette; }
		}

		public IList<double> StrokeThicknessPalette
		{
			get { return g_strokeThicknessPalette; }
		}

		public IList<double> FontSizePalette
		{
			get { return g_fontSizePalette; }
		}

		public Color CurrentColor
		{
			get { return m_currentColor; }
		}

		public double CurrentStrokeThickness
		{
			get { return m_currentStrokeThickness; }
		}

		public double CurrentFontSize
		{
			get { return m_currentFontSize; }
		}

		/// <summary>
		/// The tools that draw lines take a stroke thickness; the text tools take a font size.
		/// </summary>
		public bool CanModifyStrokeThickness
		{
			get { return LineAttributeOf(m_currentDrawingTool) != null; }
		}

		public bool CanModifyFontSize
		{
			get { return m_currentDrawingTool is ITextDrawingTool; }
		}

		public void SelectColor(IDrawingColor color)
		{
			m_currentColor = color.Color;
			ApplyAttributes();
			RaisePropertyChanged("CurrentColor");
		}

		public void SelectStrokeThickness(double strokeThickness)
		{
			m_currentStrokeThickness = strokeThickness;
			ApplyAttributes();
			RaisePropertyChanged("CurrentStrokeThickness");
		}

		public void SelectFontSize(double fontSize)
		{
			m_currentFontSize = fontSize;
			ApplyAttributes();
			RaisePropertyChanged("CurrentFontSize");
		}

		public void UpdateMeasures(IMeasure referenceMeasure)
		{
			IGroup group = TargetGroup;
			if (group != null)
				group.Accept(new UpdateNonReferenceMeasuresVisitor(referenceMeasure, DataTime.Zero));
		}

		/// <summary>
		/// Called by the text tool when a text is placed.
		/// </summary>
		public void RequestEditText(ITextNode textNode, DataTime time)
		{
			if (EditTextRequested != null)
				EditTextRequested(textNode, time);
		}

		/// <summary>
		/// Called by the measure tool when the reference measure is drawn.
		/// </summary>
		public void RequestEditReferenceMeasure(IMeasure measure)
		{
			if (EditReferenceMeasureRequested != null)
				EditReferenceMeasureRequested(measure);
		}

		/// <summary>
		/// The tagger's tools beside the shapes: arrows, angle, text, measure and selection, in the
		/// toolbar's order (selection last). The text and measure tools ask the view for a text and
		/// for the reference length.
		/// </summary>
		private void AddTaggerDrawingTools()
		{
			m_drawingTools.Add(new ArrowDrawingTool());
			m_drawingTools.Add(new AngleDrawingTool());
			m_drawingTools.Add(new SmartArrowDrawingTool());
			TextDrawingTool textDrawingTool = new TextDrawingTool();
			textDrawingTool.TextPlaced += RequestEditText;
			m_drawingTools.Add(textDrawingTool);
			MeasureDrawingTool measureDrawingTool = new MeasureDrawingTool();
			measureDrawingTool.MeasureDrawn += MeasureDrawingTool_MeasureDrawn;
			m_drawingTools.Add(measureDrawingTool);
			m_drawingTools.Add(new SelectionDrawingTool(() => TargetGroup));
		}

		/// <summary>
		/// The first measure of a drawing becomes its reference, whose real length the view asks
		/// for; a later one takes its length from the reference.
		/// </summary>
		private void MeasureDrawingTool_MeasureDrawn(IMeasure measure)
		{
			FindMeasureVisitor findReference = new FindMeasureVisitor(true);
			IGroup group = TargetGroup;
			if (group != null)
				group.Accept(findReference);

			if (findReference.FoundMeasure == null || findReference.FoundMeasure == measure)
			{
				measure.IsReference = true;
				RequestEditReferenceMeasure(measure);
			}
			else
			{
				UpdateMeasures(findReference.FoundMeasure);
			}
		}

		/// <summary>
		/// Gives every tool the current colour with the stroke thickness or the font size.
		/// </summary>
		private void ApplyAttributes()
		{
			foreach (IDrawingTool tool in m_drawingTools)
				ApplyAttributes(tool);
		}

		private void ApplyAttributes(IDrawingTool tool)
		{
			if (LineAttributeOf(tool) != null)
			{
				LineAttribute lineAttribute = LineAttributeOf(tool);
				lineAttribute.Stroke = new SolidColorBrush(m_currentColor.Clone());
				lineAttribute.StrokeThickness = m_currentStrokeThickness;
			}

			ITextDrawingTool textTool = tool as ITextDrawingTool;
			if (textTool != null)
			{
				TextAttribute textAttribute = textTool.TextAttribute ?? new TextAttribute();
				textAttribute.Stroke = new SolidColorBrush(m_currentColor.Clone());
				textAttribute.Size = m_currentFontSize;
				textTool.TextAttribute = textAttribute;
			}
		}

		/// <summary>
		/// The line attribute of a line drawing tool, created on first use.
		/// </summary>
		private static LineAttribute LineAttributeOf(IDrawingTool tool)
		{
			if (tool is LineDrawingTool)
				return ((LineDrawingTool)tool).LineAttribute ?? (((LineDrawingTool)tool).LineAttribute = new LineAttribute());
			if (tool is RectangleDrawingTool)
				return ((RectangleDrawingTool)tool).LineAttribute ?? (((RectangleDrawingTool)tool).LineAttribute = new LineAttribute());
			if (tool is EllipseDrawingTool)
				return ((EllipseDrawingTool)tool).LineAttribute ?? (((EllipseDrawingTool)tool).LineAttribute = new LineAttribute());
			if (tool is ScribbleDrawingTool)
				return ((ScribbleDrawingTool)tool).LineAttribute ?? (((ScribbleDrawingTool)tool).LineAttribute = new LineAttribute());
			if (tool is DragShapeDrawingToolBase)
				return ((DragShapeDrawingToolBase)tool).LineAttribute ?? (((DragShapeDrawingToolBase)tool).LineAttribute = new LineAttribute());
			return null;
		}
	}
}
