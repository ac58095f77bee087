/*
 * Declares zoom and shift gestures in view space. Begin and End calls bracket each gesture. Zoom
 * scales around a center by a relative factor, Shift moves by a delta with ShiftMultiplier as a
 * settable factor, and the per-track calls fit the width or height.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IZoomViewModel
	{
		void BeginZoom(Renmevik.Math.Vector2 posInViewSpace);
		void EndZoom();
		void BeginShift(Renmevik.Math.Vector2 posInViewSpace);
		void EndShift();
		void Zoom(Renmevik.Math.Vector2 centerInViewSpace, double relativeZoomFactor);
		void Shift(Renmevik.Math.Vector2 deltaInViewSpace);
		void ToggleZoom100And200(Renmevik.Math.Vector2 centerInViewSpace);
		void MaximizeWidth(int trackIndex);
		void MaximizeHeight(int trackIndex);
		double ShiftMultiplier
		{
			get;
			set;
		}
	}
}
