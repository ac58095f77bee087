/*
 * Draws a rectangular selection lasso as a semi-transparent polygon on the shared
 * DFLassoOverlayCanvas instance, clipped to a visibility mask. Setting StartPoint, EndPoint or
 * VisibilityMask rebuilds the polygon at once, so the canvas always shows the latest box. Dispose
 * clears the overlay canvas.
 */
using Renmevik.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Renmevik.Windows.Controls
{
    public class DFItemsSelectionLasso
        : FrameworkElement,
        IDisposable
    {
        /// <summary>
        /// Until assigned, this is a zero-size rect at the origin, so the constructor's redraws
        /// show at most a point there, or nothing.
        /// </summary>
        private Rect m_visibilityMask;

        private Point m_startPoint = new Point(0, 0);
        private Point m_endPoint = new Point(0, 0);

        #region Construction

        public DFItemsSelectionLasso(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        #endregion Construction

        #region Functions

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clears every child of the shared canvas, not only the polygon this instance
                // added.
                DFLassoOverlayCanvas.Instance.Children.Clear();
            }
        }

        #endregion Functions

        #region Properties

        public Point StartPoint
        {
            get
            {
                return m_startPoint;
            }
            set
            {
                m_startPoint = value;
                ComputePolygon();
            }
        }

        public Point EndPoint
        {
            get
            {
                return m_endPoint;
            }
            set
            {
                m_endPoint = value;
                ComputePolygon();
            }
        }

        public Rect VisibilityMask
        {
            get
            {
                return m_visibilityMask;
            }
            set
            {
                m_visibilityMask = value;
                ComputePolygon();
            }
        }

        #endregion Properties

        private void ComputePolygon()
        {
            var lassoPolygon = new Polygon();

            // Rect(Point, Point) normalizes the corners, so dragging in any direction works: start
            // (50,40) and end (10,20) give x=10, y=20, w=40, h=20; a mask (0,0,30,100) clips it to
            // x=10, y=20, w=20, h=20.
            Rect lassoBox = IntersectionLassoVisibilityMask(new Rect(m_startPoint, m_endPoint), VisibilityMask);

            // No overlap with the mask gives Rect.Empty, and any earlier lasso is removed instead
            // of left stale.
            if (lassoBox.IsEmpty)
            {
                DFLassoOverlayCanvas.Instance.Children.Clear();
                return;
            }

            lassoPolygon.Points.Add(new Point(lassoBox.Left, lassoBox.Top));
            lassoPolygon.Points.Add(new Point(lassoBox.Right, lassoBox.Top));
            lassoPolygon.Points.Add(new Point(lassoBox.Right, lassoBox.Bottom));
            lassoPolygon.Points.Add(new Point(lassoBox.Left, lassoBox.Bottom));

            // Alpha 0x4C is about 30% opacity black.
            lassoPolygon.Fill = new SolidColorBrush(Color.FromArgb(0x4C, 0x00, 0x00, 0x00));
            lassoPolygon.Stroke = new SolidColorBrush(Colors.LightGray);
            lassoPolygon.StrokeThickness = 1;

            // Clearing before adding keeps exactly one lasso polygon on the overlay after each
            // redraw.
            DFLassoOverlayCanvas.Instance.Children.Clear();
            DFLassoOverlayCanvas.Instance.Children.Add(lassoPolygon);
        }

        private Rect IntersectionLassoVisibilityMask(Rect lasso, Rect visibilityMask)
        {
            var result = new Rect(lasso.Left, lasso.Top, lasso.Width, lasso.Height);
            // Intersect changes result in place and sets it to Rect.Empty when the rectangles do
            // not touch.
            result.Intersect(visibilityMask);

            return result;
        }

        /// <summary>
        /// Returns a 1-unit margin per side, zeroed on each side where the lasso reaches past the
        /// mask, e.g. a lasso above the mask's top gets Top = 0.
        /// </summary>
        private Thickness OverflowLassoVisibilityMask(Rect lasso, Rect visibilityMask)
        {
            Thickness errorMargin = new Thickness(1);

            if (lasso.Top < visibilityMask.Top)
            {
                errorMargin.Top = 0;
            }

            if (lasso.Left < visibilityMask.Left)
            {
                errorMargin.Left = 0;
            }

            if (lasso.Bottom > visibilityMask.Bottom)
            {
                errorMargin.Bottom = 0;
            }

            if (lasso.Right > visibilityMask.Right)
            {
                errorMargin.Right = 0;
            }

            return errorMargin;
        }
    }
}
