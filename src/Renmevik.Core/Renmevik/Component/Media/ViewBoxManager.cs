/*
 * Maps points and vectors between a model rectangle and a view port. Each setter and zoom method
 * stores its value and calls Update. Update rebuilds ViewBox0 and the view box from the original
 * view box, view port, stretch mode, zoom factor and center. It raises ViewBox0Changed or
 * ViewBoxChanged only for a rectangle that really changed. Constraint modes nest on a stack, and
 * only the mode on top decides whether clamping applies.
 */
using System.Collections.Generic;
using Renmevik.Math;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Maps model space to view space. ViewBox0 is the original view box brought to the view port's
	/// aspect ratio: whole inside it, or filling it in the filling stretch modes. The view box is
	/// ViewBox0 divided by the zoom factor, around the view box center. Unless the constraint mode
	/// is Free, the zoom stays between 1 and MaxZoomFactor and the view box inside the original
	/// view box where it is smaller than it.
	/// </summary>
	public class ViewBoxManager : IViewBoxManager
	{
		public ViewBoxManager()
		{
			m_originalViewBox = Rect2.Invalid();
			m_viewPort = Rect2.Invalid();
			m_viewBoxCenter = Vector2.Invalid();
			m_zoomFactor = 1;
			m_maxZoomFactor = DEFAULT_MAX_ZOOM_FACTOR;
			m_stretchMode = StretchMode.Fit;
			// With the starting rectangles invalid, Update leaves both view boxes invalid and the
			// center untouched.
			Update();
		}

		#region IViewBoxManager properties

		public Rect2 ViewBox0
		{
			get { return m_viewBox0; }
		}

		public Rect2 ViewBox
		{
			get { return m_viewBox; }
		}

		public Rect2 OriginalViewBox
		{
			get { return m_originalViewBox; }
			set
			{
				m_originalViewBox = value;
				Update();
			}
		}

		public Rect2 ViewPort
		{
			get { return m_viewPort; }
			set
			{
				m_viewPort = value;
				Update();
			}
		}

		public StretchMode StretchMode
		{
			get { return m_stretchMode; }
			set
			{
				m_stretchMode = value;
				Update();
			}
		}

		public Vector2 ViewBoxCenter
		{
			get { return m_viewBoxCenter; }
			set
			{
				m_viewBoxCenter = value;
				Update();
			}
		}

		public double ZoomFactor
		{
			get { return m_zoomFactor; }
			set
			{
				m_zoomFactor = value;
				Update();
			}
		}

		public double MaxZoomFactor
		{
			get { return m_maxZoomFactor; }
			set
			{
				m_maxZoomFactor = value;
				Update();
			}
		}

		public bool IsValid
		{
			// Zero-area rectangles are excluded so that the width and height ratios in the
			// transforms never divide by zero.
			get { return m_viewBox.IsValid && !m_viewBox.HasZeroArea && m_viewPort.IsValid && !m_viewPort.HasZeroArea; }
		}

		public Matrix3 ModelToViewTransform
		{
			get
			{
				if (!IsValid)
				{
					return Matrix3.Invalid();
				}
				// Moves the view box corner to the origin, scales by port size over box size, then
				// moves to the port corner. For example, box (0,0)-(200,100) and port
				// (10,10)-(410,210) give scale 2, so model (50,50) maps to (110,110).
				return Matrix3.Translate(-m_viewBox.P00)
					* Matrix3.Scale(m_viewPort.Width / m_viewBox.Width, m_viewPort.Height / m_viewBox.Height)
					* Matrix3.Translate(m_viewPort.P00);
			}
		}

		public Matrix3 ViewToModelTransform
		{
			get
			{
				if (!IsValid)
				{
					return Matrix3.Invalid();
				}
				return Matrix3.Translate(-m_viewPort.P00)
					* Matrix3.Scale(m_viewBox.Width / m_viewPort.Width, m_viewBox.Height / m_viewPort.Height)
					* Matrix3.Translate(m_viewBox.P00);
			}
		}

		#endregion

		#region IViewBoxManager methods

		public Vector2 TransformModelToView(Vector2 pointInModelSpace)
		{
			return Rect2.Transform(pointInModelSpace, m_viewBox, m_viewPort);
		}

		public Vector2 TransformViewToModel(Vector2 pointInViewSpace)
		{
			return Rect2.Transform(pointInViewSpace, m_viewPort, m_viewBox);
		}

		public Vector2 ScaleModelToView(Vector2 vectorInModelSpace)
		{
			// Only scales, with no translation, so it suits deltas such as those passed to Shift.
			return vectorInModelSpace.Scale(m_viewPort.Width / m_viewBox.Width, m_viewPort.Height / m_viewBox.Height);
		}

		public Vector2 ScaleViewToModel(Vector2 vectorInViewSpace)
		{
			return vectorInViewSpace.Scale(m_viewBox.Width / m_viewPort.Width, m_viewBox.Height / m_viewPort.Height);
		}

		public void BeginViewBoxConstraintMode(ViewBoxConstraintMode viewBoxConstraintMode)
		{
			m_constraintModes.Push(viewBoxConstraintMode);
		}

		public void EndViewBoxConstraintMode(ViewBoxConstraintMode viewBoxConstraintMode)
		{
			// An End whose mode is not on top is ignored. Neither Begin nor End calls Update, so a
			// new mode takes effect at the next change.
			if (m_constraintModes.Count > 0 && m_constraintModes.Peek() == viewBoxConstraintMode)
			{
				m_constraintModes.Pop();
			}
		}

		public void SetZoom(Vector2 viewBoxCenter, double zoomFactor, bool vectorIsInModelSpace)
		{
			// A view-space center is converted through the current view box, before the new zoom
			// changes that box.
			m_viewBoxCenter = vectorIsInModelSpace ? viewBoxCenter : TransformViewToModel(viewBoxCenter);
			m_zoomFactor = zoomFactor;
			Update();
		}

		public void Zoom(Vector2 zoomCenter, double relativeZoomFactor, bool vectorIsInModelSpace)
		{
			// The zoom center keeps its place in the view
			Vector2 zoomCenterInModelSpace = vectorIsInModelSpace ? zoomCenter : TransformViewToModel(zoomCenter);
			// The zoom point keeps its view position because its distance to the center shrinks
			// with the box. For example, center (100,0), point (0,0) and factor 2 give center
			// (50,0). The clamping in Update may still move it.
			m_viewBoxCenter = zoomCenterInModelSpace + (ViewBoxCenter - zoomCenterInModelSpace) / relativeZoomFactor;
			m_zoomFactor = m_zoomFactor * relativeZoomFactor;
			Update();
		}

		public void Shift(Vector2 delta, bool vectorIsInModelSpace)
		{
			m_viewBoxCenter = ViewBoxCenter + (vectorIsInModelSpace ? delta : ScaleViewToModel(delta));
			Update();
		}

		public void MaximizeWidth()
		{
			// The original view box's width fills the view port
			SetZoom(m_originalViewBox.Center, m_viewBox0.Width / m_originalViewBox.Width, true);
		}

		public void MaximizeHeight()
		{
			// For example, a ViewBox0 height of 200 and an original height of 100 give zoom 2.
			// Update still clamps the result to MaxZoomFactor.
			SetZoom(m_originalViewBox.Center, m_viewBox0.Height / m_originalViewBox.Height, true);
		}

		public event ViewBoxManagerChangedHandler ViewBox0Changed;
		public event ViewBoxManagerChangedHandler ViewBoxChanged;

		#endregion

		#region ICloneable

		/// <summary>
		/// The copy has the same view boxes, view port, stretch mode and zoom, and no listeners.
		/// </summary>
		public object Clone()
		{
			ViewBoxManager copy = (ViewBoxManager)MemberwiseClone();
			ViewBoxConstraintMode[] constraintModes = m_constraintModes.ToArray();
			// ToArray lists the top first, so the array is reversed before rebuilding. Pushes of A
			// then B give [B,A], reversed to [A,B], which rebuilds the stack with B on top.
			System.Array.Reverse(constraintModes);
			copy.m_constraintModes = new Stack<ViewBoxConstraintMode>(constraintModes);
			// MemberwiseClone copies the delegate fields too, so both events are cleared here.
			copy.ViewBox0Changed = null;
			copy.ViewBoxChanged = null;
			return copy;
		}

		#endregion

		#region Private methods

		private bool IsFree
		{
			get { return m_constraintModes.Count > 0 && m_constraintModes.Peek() == ViewBoxConstraintMode.Free; }
		}

		private bool IsFilling
		{
			get
			{
				// These modes make ScaleToFit fill the port rather than fit inside it.
				return m_stretchMode == StretchMode.Fill || m_stretchMode == StretchMode.Stretch
					|| m_stretchMode == StretchMode.FillCanvas || m_stretchMode == StretchMode.UniformToFill;
			}
		}

		// Recompute ViewBox0 and the view box, and tell the listeners of what changed
		private void Update()
		{
			Rect2 viewBox0 = m_originalViewBox;
			// When either rectangle is invalid or has zero area, ViewBox0 is the original view box
			// as it is.
			if (m_originalViewBox.IsValid && !m_originalViewBox.HasZeroArea && m_viewPort.IsValid && !m_viewPort.HasZeroArea)
			{
				viewBox0 = m_viewPort.ScaleToFit(m_originalViewBox, IsFilling);
			}

			if (!IsFree)
			{
				// When MaxZoomFactor is below 1, Max puts the zoom at 1.
				m_zoomFactor = System.Math.Max(1, System.Math.Min(m_zoomFactor, m_maxZoomFactor));
			}

			Rect2 viewBox = viewBox0;
			if (viewBox0.IsValid)
			{
				// Shrinks around ViewBox0's center; zoom 2 halves the width and height.
				viewBox = viewBox0.Scale(viewBox0.Center, 1 / m_zoomFactor, 1 / m_zoomFactor);
				if (m_viewBoxCenter.IsValid)
				{
					viewBox = viewBox.Shift(m_viewBoxCenter - viewBox.Center);
				}
				if (!IsFree && m_originalViewBox.IsValid)
				{
					viewBox = viewBox.Shift(new Vector2(
						GetShiftInside(viewBox.P00.X, viewBox.P11.X, m_originalViewBox.P00.X, m_originalViewBox.P11.X),
						GetShiftInside(viewBox.P00.Y, viewBox.P11.Y, m_originalViewBox.P00.Y, m_originalViewBox.P11.Y)));
				}
				// The center is written back after clamping, so later calls to Zoom and Shift
				// start from the box actually shown.
				m_viewBoxCenter = viewBox.Center;
			}

			// Both fields are stored before either event fires, so listeners read a consistent
			// state.
			bool viewBox0Changed = viewBox0 != m_viewBox0;
			bool viewBoxChanged = viewBox != m_viewBox;
			m_viewBox0 = viewBox0;
			m_viewBox = viewBox;

			if (viewBox0Changed && ViewBox0Changed != null)
			{
				ViewBox0Changed(this);
			}
			if (viewBoxChanged && ViewBoxChanged != null)
			{
				ViewBoxChanged(this);
			}
		}

		// The shift that brings [min, max] inside [boundMin, boundMax], or centers it there when it is larger
		private static double GetShiftInside(double min, double max, double boundMin, double boundMax)
		{
			if (max - min >= boundMax - boundMin)
			{
				// Larger spans are centered on the bound. For example, [-20,110] in [0,100] gets
				// +5, giving [-15,115]. A smaller [-10,40] gets +10 from the next check.
				return (boundMin + boundMax - min - max) / 2;
			}
			if (min < boundMin)
			{
				return boundMin - min;
			}
			if (max > boundMax)
			{
				return boundMax - max;
			}
			return 0;
		}

		#endregion

		#region Members

		private const double DEFAULT_MAX_ZOOM_FACTOR = 10;

		private Rect2 m_originalViewBox;
		private Rect2 m_viewPort;
		private Rect2 m_viewBox0;
		private Rect2 m_viewBox;
		/// <summary>
		/// The center is in model space; Update recomputes it whenever the view box is valid.
		/// </summary>
		private Vector2 m_viewBoxCenter;
		private double m_zoomFactor;
		private double m_maxZoomFactor;
		private StretchMode m_stretchMode;
		private Stack<ViewBoxConstraintMode> m_constraintModes = new Stack<ViewBoxConstraintMode>();

		#endregion
	}
}
