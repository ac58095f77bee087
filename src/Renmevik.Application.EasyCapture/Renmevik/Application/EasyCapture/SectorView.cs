/*
 * An Android FrameLayout that draws a cue line, and optionally a round marker, for one sector on
 * top of its child views. It holds the sector only through a weak reference. Assigning Sector
 * moves an IsSelected listener from the old view model to the new one. Through ReceiveWeakEvent, a
 * selection change invalidates the view. DispatchDraw then draws the children before DoDraw paints
 * the overlay in coordinates shifted by LeftBorder.
 */
using System;
using System.Windows;
using System.ComponentModel;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Renmevik.Common;
using Renmevik.Control.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

using Color = Renmevik.Control.Presenter.Color;
using Style = Renmevik.Control.Presenter.Style;

namespace Renmevik.Application.EasyCapture
{
	public class SectorView : Android.Widget.FrameLayout, IWeakEventListener
	{
		public double RelativeCueIn { get; set; }
		public double RelativeCueOut { get; set; }

		public float LeftBorder { get; set; }
		public float RangeWidth { get; set; }

		public WeakReference<IPresenterItemSector> WeakSector { get; set; }

		/// <summary>
		/// Only this constructor sets m_useMarkerImage; the other constructors leave it false, so
		/// markers then appear only while selected.
		/// </summary>
		public SectorView (Context context, bool useMarkerImage) : base (context)
		{
			m_useMarkerImage = useMarkerImage;
			Initialize (context);
		}

		public SectorView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Initialize (context);
		}

		public SectorView (Context context, IAttributeSet attrs, int defStyle)
			: base (context, attrs, defStyle)
		{
			Initialize (context);
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; it skips Initialize.
		/// </summary>
		protected SectorView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		private void Initialize (Context context)
		{
		}

		/// <summary>
		/// The getter returns null once the weakly held sector has been collected, and drawing then
		/// stops.
		/// </summary>
		public IPresenterItemSector Sector {
			get {
				IPresenterItemSector sector = null;
				if (WeakSector != null) {
					WeakSector.TryGetTarget (out sector);
				}
				return sector;
			}
			set {
				// Unregistering before WeakSector is replaced keeps the old view model from
				// calling back into this view.
				if (SectorViewModel != null) {
					PropertyChangedEventManager.RemoveListener (SectorViewModel, this, "IsSelected");
				}

				WeakSector = new WeakReference<IPresenterItemSector> (value);

				if (SectorViewModel != null) {
					PropertyChangedEventManager.AddListener (SectorViewModel, this, "IsSelected");
				}
			}
		}

		public IPresenterItemSectorViewModel SectorViewModel {
			get {
				var sector = Sector;
				return sector?.Extension as IPresenterItemSectorViewModel;
			}
		}


		public void Update ()
		{
			Invalidate ();
		}

		protected override void DispatchDraw (Canvas canvas)
		{
			base.DispatchDraw (canvas);

			DoDraw (canvas);
		}

		private void DoDraw (Canvas canvas)
		{
			var sector = Sector;
			var sectorViewModel = SectorViewModel;

            // A collected sector, or an Extension that is not a sector view model, draws nothing.
            if (sector == null || sectorViewModel == null)
            {
                return;
            }

            var density = UIHelper.PointsToPixels(Context!, 1);

			var width = Width;
			var height = Height;
			// The indicator strip is 3 points tall, converted to pixels. Views no taller than this
			// get no marker or background band.
			var indicatorHeight = density * 3.0f;

			var hasEndMarker = height > indicatorHeight;

			canvas.Save ();
			canvas.Translate (LeftBorder, 0);
			var rect = UIHelper.CreateRectF (0, 0, width, height);

			IPresenterItemSegment? segment = sector as IPresenterItemSegment;

			Paint? linePaint = null;
			var lineWidth = 3.0f;

			var style = g_style;

            Color? syncColor = null;

			if (segment != null) {
				if (segment.HasColor) {
					if (segment.Color != ColorTag.ColorUndefined) {
						syncColor = style.GetStyleStandardColor (segment.Color);
					}
				}
			}
			
			// Only selected sectors with nonzero duration get the band. It is a translucent
			// light-gray area a third of the view's height, sitting just above the indicator strip
			// and spanning RangeWidth.
			if (sector.IsDurationNotZero && hasEndMarker && sectorViewModel.IsSelected) {
				float backgroundAreaHeight = height * 0.33f;
				var backgroundRect = UIHelper.CreateRectF(0, height - indicatorHeight - backgroundAreaHeight, RangeWidth, backgroundAreaHeight);
                var backgroundPaint = UIHelper.GetFillPaint(230, 230, 230, 150);
				canvas.DrawRect (backgroundRect, backgroundPaint);
			}

			var drawMarker = hasEndMarker && (m_useMarkerImage || sectorViewModel.IsSelected);
			
			// Segment colors apply to the line only when it is neither selected nor topped by a
			// marker; otherwise the line is black when selected and white when not.
			if (sectorViewModel.IsSelected) {
				linePaint = UIHelper.GetLinePaint (lineWidth, 0, 255, 0, 255);
				linePaint = UIHelper.GetLinePaint(lineWidth, 0, 0, 0, 255);
			} else if (!drawMarker && syncColor != null) {
				linePaint = UIHelper.GetLinePaint (lineWidth, syncColor);
			} else {
				linePaint = UIHelper.GetLinePaint (lineWidth, 255, 255, 255, 255);
			}

			// With a marker, the line runs from one point below the top down to the bottom.
			// Without one, it covers only the indicator strip. For example, at density 2 and
			// height 40, the line spans y 2..40 with a marker, or 34..40 without.
			float yMarkerStart = density;
			var yy = height - yMarkerStart;
			if (!drawMarker) {
				yy = indicatorHeight;
			}
			
			canvas.DrawLine (0, height - yy, 0, height, linePaint);
			

			if (drawMarker) {
				// This value is used as the marker's diameter: 10 points, centered on x = 0.
				float markerRadius = density * 11.0f - density;
				float hh = markerRadius;

				float markerW = markerRadius;
				float markerH = markerW;

				var ovalRect = UIHelper.CreateRectF (-markerW / 2.0f, yMarkerStart, markerW, markerH);

				byte c = 193;
				var fillPaint = UIHelper.GetFillPaint (c, c, c, 255);
				canvas.DrawOval (ovalRect, fillPaint);

				c = (byte)(sectorViewModel.IsSelected ? 0 : 255);
				var cuePaint = UIHelper.GetLinePaint (density * 1, c, c, c, 255);
				canvas.DrawOval (ovalRect, cuePaint);

				float m = density * 7f;
				// The inner dot is 7 points wide and is centered vertically inside the 10-point
				// marker. At density 2, the marker is 20 px, the dot is 14 px, and the offset is 3
				// px.
				float offset = (hh - m) / 2f;

				var ovalFlechetteRect = UIHelper.CreateRectF (-m / 2.0f, yMarkerStart + offset, m, m);
				var flechettePaint = UIHelper.GetFillPaint ((byte)0, (byte)0, (byte)0, 255);

				if (syncColor != null) {
					flechettePaint = UIHelper.GetFillPaint (syncColor);
				}

				canvas.DrawOval (ovalFlechetteRect, flechettePaint);
			}

			canvas.Restore ();
		}

		#region "iWeakEventListener implementation"
		/// <summary>
		/// Any property change from the current view model counts as handled, but only IsSelected
		/// triggers a redraw. Other senders or managers return false.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (Sector == null)
			{
				return false;
			}
			var handled = false;
			if (managerType == typeof(PropertyChangedEventManager))
			{
				var sectorViewModel = Sector.Extension as IPresenterItemSectorViewModel;
				if (sender != null && sender == sectorViewModel)
				{
					if (BindableObject.IsProperty(sender, (System.ComponentModel.PropertyChangedEventArgs)e, "IsSelected"))
					{
						Update();
					}
					handled = true;
				}
			}

			return handled;
		}
		#endregion

		/// <summary>
		/// Shared by every SectorView instance.
		/// </summary>
		private static Style g_style = Style.DefaultStyle;
		private bool m_useMarkerImage;

	}
}
