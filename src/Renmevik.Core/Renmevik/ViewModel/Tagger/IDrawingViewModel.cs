using System.Collections.Generic;
using Renmevik.Component.Media;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Draws on the video: the pointer input of the view goes to the current drawing tool, which
	/// adds its shape to the drawing document shown, one undo step a shape.
	/// </summary>
	public interface IDrawingViewModel : IMainViewModel, IViewModelBase, Renmevik.Windows.Input.ICommandBinding, System.ComponentModel.INotifyPropertyChanged, System.IDisposable, IUIEventListener
	{
		/// <summary>
		/// Maps the view's positions to the drawing's.
		/// </summary>
		IViewBoxManager ViewBoxManager { get; set; }
		/// <summary>
		/// The view box manager of the whole view, when the drawing covers a part of it.
		/// </summary>
		IViewBoxManager ParentViewBoxManager { get; set; }
		/// <summary>
		/// Where the shapes go; when null, the drawing document of the sector or section the player
		/// shows.
		/// </summary>
		IGroup DrawingGroup { get; set; }

		IList<IDrawingTool> DrawingTools { get; }
		IDrawingTool CurrentDrawingTool { get; set; }
		/// <summary>
		/// True from the press that starts a shape to its release.
		/// </summary>
		bool IsDrawing { get; }
		bool IsToolbarExpanded { get; set; }

		bool CanUndo { get; }
		void Undo();
		/// <summary>
		/// Removes every shape of the drawing, as one step to undo.
		/// </summary>
		void Clear();
		void ClearSelection();

		bool CanRedo { get; }

		IList<IDrawingColor> ColorPalette { get; }
		IList<double> StrokeThicknessPalette { get; }
		IList<double> FontSizePalette { get; }
		Color CurrentColor { get; }
		double CurrentStrokeThickness { get; }
		double CurrentFontSize { get; }
		bool CanModifyStrokeThickness { get; }
		bool CanModifyFontSize { get; }
		void SelectColor(IDrawingColor color);
		void SelectStrokeThickness(double strokeThickness);
		void SelectFontSize(double fontSize);

		event EditTextRequestedHandler EditTextRequested;
		event EditReferenceMeasureRequestedHandler EditReferenceMeasureRequested;
		/// <summary>
		/// Scales the length of every other measure of the drawing to the reference measure.
		/// </summary>
		void UpdateMeasures(IMeasure referenceMeasure);
	}
}
