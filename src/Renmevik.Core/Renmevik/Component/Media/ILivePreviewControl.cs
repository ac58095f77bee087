/*
 * Contract for a live preview control that takes a drawing document to overlay and reports,
 * through read-only properties with change notification, the video and drawing view boxes plus the
 * drawing's rotation in degrees and its scale.
 */
using System;
using System.Windows.Media;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.Component.Media
{
	#region ILivePreviewControl

    public interface ILivePreviewControl : IControlInterface, System.ComponentModel.INotifyPropertyChanged
	{
		void SetLiveDrawing(Model.Drawing.IDocument drawing);

		Math.Rect2 VideoViewBox { get; }
		Math.Rect2 DrawingViewBox { get; }
		double DrawingRotationDeg { get; }
		double DrawingScale { get; }
	}

	#endregion
}
