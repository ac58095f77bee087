using System;
using Renmevik.Math;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
	#region IViewBoxManager

	/// <summary>
	/// Maps between model (video) space and view space through a view box and a view port.
	/// </summary>
	public interface IViewBoxManager : ICloneable
	{
		/// <summary>
		/// ViewBox0 is the base view box and ViewBox the current zoomed one; each has its own
		/// change event.
		/// </summary>
		Math.Rect2 ViewBox0							{ get; }
		Math.Rect2 ViewBox							{ get; }

		Rect2 OriginalViewBox						{ get;set; }

		// ViewBox (in video space) and ViewPort (in device space) are separated for several reasons:
		// - in Composition, we may have several view ports in the same window
		// - in the Recorder & SceneDrawing, the view port may be resized independently from the viewbox
		// - in the DrawingFrame, the viewbox needs to be resized from "inside", normally outside of the boundaries of the drawing itself (a rounded hull).
		//   In this case, it is useful to resize the drawing to fit in a new viewport after it has been resized.
		Rect2 ViewPort							{ get;set; }

		StretchMode StretchMode						{ get; set; }
		Math.Vector2 ViewBoxCenter					{ get; set; }
		/// <summary>
		/// ZoomFactor is meant to stay at or below MaxZoomFactor.
		/// </summary>
		double ZoomFactor							{ get;set; }
		double MaxZoomFactor						{ get;set; }

		/// <summary>
		/// Check IsValid before using the transforms.
		/// </summary>
		bool IsValid								{ get; }
		Matrix3 ModelToViewTransform				{ get; }
		Matrix3 ViewToModelTransform				{ get; }

		/// <summary>
		/// Transform works on points; Scale works on vectors and ignores translation.
		/// </summary>
		Vector2 TransformModelToView				(Vector2 pointInModelSpace);
		Vector2 TransformViewToModel				(Vector2 pointInViewSpace);

		Vector2 ScaleModelToView					(Vector2 vectorInModelSpace);
		Vector2 ScaleViewToModel					(Vector2 vectorInViewSpace);

		/// <summary>
		/// Begin and End are called in pairs with the same mode.
		/// </summary>
		void BeginViewBoxConstraintMode				(ViewBoxConstraintMode viewBoxConstraintMode);
		void EndViewBoxConstraintMode				(ViewBoxConstraintMode viewBoxConstraintMode);

		void SetZoom								(Vector2 viewBoxCenter, double zoomFactor, bool vectorIsInModelSpace);
		/// <summary>
		/// Zoom multiplies the current zoom by relativeZoomFactor around zoomCenter, so 2.0 doubles
		/// it; SetZoom sets an absolute zoom.
		/// </summary>
		void Zoom									(Vector2 zoomCenter, double relativeZoomFactor, bool vectorIsInModelSpace);
		void Shift									(Vector2 delta, bool vectorIsInModelSpace);

		void MaximizeWidth							();
		void MaximizeHeight							();

		event ViewBoxManagerChangedHandler ViewBox0Changed;
		event ViewBoxManagerChangedHandler ViewBoxChanged;
	}

	#endregion
}
