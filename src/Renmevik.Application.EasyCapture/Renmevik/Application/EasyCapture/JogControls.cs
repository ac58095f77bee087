/*
 * Provides a horizontal jog wheel. JogWheel hosts a JogScrollView over a transparent content view
 * 100000 pixels wide, and turns the user's scrolling of it into signed frame steps passed to the
 * subclass's Step. Ticks drawn along an arc make it look like a rotating wheel. JogScrollView
 * reports touch down/up and each scroll change as events, but only after
 * RegisterUIEventHandlers(true) wires them up. The wheel snaps the scroll offset back near the
 * middle now and then, and an accumulated correction keeps the drawing continuous across those
 * jumps.
 */
using System;
using System.Timers;

using Android.App;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Renmevik.Application.EasyCapture
{
	public class JogScrollView : HorizontalScrollView, View.IOnTouchListener
	{
		public event JogScrollViewScrolledHandler Scrolled;
		public event JogScrollViewDraggingStartedHandler DraggingStarted;
		public event JogScrollViewDraggingEndedHandler DraggingEnded;
		
		public JogScrollView (Android.Content.Context context)
			:base(context)
		{
		}
		/// <summary>
		/// Until this is called with true, touches never reach OnTouch, so DraggingStarted and
		/// DraggingEnded do not fire.
		/// </summary>
		public void RegisterUIEventHandlers(bool register)
		{
			if (register) {
				SetOnTouchListener(this);
			}
			else {
				SetOnTouchListener(null);
			}
		}
		bool m_isDragging;
		public bool OnTouch(View v, MotionEvent e)
		{
			if (e.Action == MotionEventActions.Down) {
				m_isDragging = true;
				if (DraggingStarted != null) {
					DraggingStarted ();
				}
			}
			else if (e.Action == MotionEventActions.Up) {
				m_isDragging = false;
				if (DraggingEnded != null) {
					DraggingEnded ();
				}
			}
			// Returning false leaves the touch unconsumed, so HorizontalScrollView still performs
			// the actual scrolling.
			return false;
		}
		protected override void OnScrollChanged (int l, int t, int oldl, int oldt)
		{
			base.OnScrollChanged(l, t, oldl, oldt);
			if (Scrolled != null) {
				Scrolled (l, t, oldl, oldt);
			}
		}
	}
	public abstract class JogWheel : FrameLayout
	{
		JogScrollView m_scrollView;
		View m_scrollContentView;
		/// <summary>
		/// Reference scroll offset; the distance from it to the current ScrollX becomes frame
		/// steps. It starts at 100000/2+1 = 50001.
		/// </summary>
		int m_value;
		/// <summary>
		/// Sum of offsets dropped by each re-centering; DoDraw adds it back so the ticks do not
		/// jump when ScrollX is reset.
		/// </summary>
		int m_cumulCorr;
		bool m_resizingScrollView;
		DateTime m_lastEventTime;
		protected long m_lastVideoPosition;
		protected bool m_enabled;
		protected bool m_dragging;
		protected bool m_moving;
		/// <summary>
		/// Width in pixels of the scroll content, leaving room to scroll both ways from the middle.
		/// </summary>
		int m_length = 100000;
		
		public JogWheel (Android.Content.Context context)
			:base(context)
		{
			Initialize();
		}
		public JogWheel (Android.Content.Context context, IAttributeSet attrs)
			:base(context, attrs)
		{
			Initialize();
		}
		public JogWheel(Android.Content.Context context, IAttributeSet attrs, int defStyle)
			:base(context, attrs, defStyle)
		{
			Initialize();
		}
		protected JogWheel (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			:base(javaReference, transfer)
		{
		}
		protected override void Dispose (bool disposing)
		{
			base.Dispose(disposing);
		}
		public double VisibleAngleDeg
		{
			get;
			set;
		}
		public double UnitAngleDeg
		{
			get;
			set;
		}
		void Initialize()
		{
			m_enabled = true;
			VisibleAngleDeg = 120;
			UnitAngleDeg = 2;
			WillNotDraw();
			// ViewGroups skip their own drawing by default; clearing the flag lets the wheel draw.
			SetWillNotDraw(false);
			WillNotDraw();
			
			m_scrollView = new JogScrollView(Context);
			m_scrollView.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
			m_scrollView.SetBackgroundColor(Color.Transparent);
			m_scrollView.HorizontalScrollBarEnabled = false;
			m_scrollView.Enabled = true;
			AddView(m_scrollView);

			m_scrollContentView = new View(Context);
			m_scrollContentView.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
			m_scrollContentView.SetBackgroundColor(Color.Transparent);
			m_scrollView.AddView(m_scrollContentView);
			
			m_value = (int)((double)m_length / 2.0 + 1.0);
			m_lastEventTime = DateTime.Now;
		}
		/// <summary>
		/// Call with false to detach; otherwise the scroll view keeps handlers pointing at this
		/// wheel.
		/// </summary>
		public void RegisterUIEventHandlers(bool register)
		{
			if (m_scrollView != null) {
				if (register) {
					m_scrollView.Scrolled += ScrollView_Scrolled;
					m_scrollView.DraggingStarted += ScrollView_DraggingStarted;
					m_scrollView.DraggingEnded += ScrollView_DraggingEnded;
				}
				else {
					m_scrollView.Scrolled -= ScrollView_Scrolled;
					m_scrollView.DraggingStarted -= ScrollView_DraggingStarted;
					m_scrollView.DraggingEnded -= ScrollView_DraggingEnded;
				}
				m_scrollView.RegisterUIEventHandlers(register);
			}
		}
		/// <summary>
		/// Sets UnitAngleDeg to 1200/width degrees per tick, clamped to 12..120 visible ticks. With
		/// 120° visible: 300 points gives 4° (30 ticks); 2000 points gives 0.6° (200 ticks),
		/// clamped to 1°; 50 points gives 24° (5 ticks), raised to 10°.
		/// </summary>
		public void SetWheelWidth(float width)
		{
			m_resizingScrollView = true;

			width = UIHelper.PixelsToPoints(Context, width);
					
			double Aunit = 1200.0 / width;
			int Ncells = (int) (VisibleAngleDeg / Aunit);
			
			int maxCellCount = 120;
			int minCellCount = 12;
			
			if (Ncells > maxCellCount) {
				Aunit = VisibleAngleDeg / (double) maxCellCount;
			}
			else if (Ncells < minCellCount) {
				Aunit = VisibleAngleDeg / (double) minCellCount;
			}
			
			UnitAngleDeg = Aunit;
			m_resizingScrollView = false;
		}
		double fun (double x)
		{
			return x * x;
		}
		/// <summary>
		/// Returns floor(0.16 * min(|scrollDelta|, 150)) with the sign of scrollDelta. For example,
		/// 40 gives 6, -10 gives -1, 5 gives 0 (no step), and 500 is capped to 24. A step needs at
		/// least 7 pixels.
		/// </summary>
		int ComputeStepFrameCount(double scrollDelta, double videoDurationInSeconds)
		{
			double deceleration = 100;
			double avgNumberOfScrolls = 150.0;
			double maxScrollViewJump = 4000.0 / avgNumberOfScrolls;
						
			double scrollDist = System.Math.Abs(scrollDelta);
			if (scrollDist > avgNumberOfScrolls) {
				scrollDist = avgNumberOfScrolls;
			}
			
			double stepFrameCount = 0.0;
			
			// quadratic ------------------------
			
			double b = 0.16;
			
			double c = (videoDurationInSeconds - 0.0) * 30.0 / maxScrollViewJump - b * avgNumberOfScrolls;
			
			stepFrameCount = b * scrollDist;
			
			// -----------------------------------------------------------
			stepFrameCount = System.Math.Floor(stepFrameCount);
			if (scrollDelta < 0) {
				stepFrameCount = -stepFrameCount;
			}
			
			return (int)stepFrameCount;
		}
		bool m_isLayouting;
		int m_scrollWidth;
		/// <summary>
		/// Does nothing unless the width changed, so the RequestLayout issued on every scroll is
		/// cheap. m_isLayouting makes scroll events raised during this pass be ignored. On first
		/// layout (ScrollX 0) the scroll to m_value is queued on the dispatcher instead of done
		/// inline.
		/// </summary>
		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			var w = r - l;
			var h = b - t;
			
			if (w == m_scrollWidth) {
				return;
			}
			m_isLayouting = true;
			m_scrollWidth = w;

			m_scrollView.Layout(0, 0, w, h);
			m_scrollContentView.Layout(0, 0, m_length, h);
			
			SetWheelWidth(w);
			
			if (m_scrollView.ScrollX == 0) {
				Renmevik.Common.ExtendedDispatcher.Dispatcher.BeginInvoke(()=>{
					if (m_value == 0) {
						m_value = (int)((float)m_length / 2.0f + 1.0f);
					}
					m_scrollView.ScrollTo(m_value, 0);
				
				});
			}
			m_isLayouting = false;
		}
		
		/// <summary>
		/// Treats the width d as the chord of an arc spanning VisibleAngleDeg, so R =
		/// d/(2·sin(A/2)); 300 px and 120° give R ≈ 173 and about 3 px per degree. Ticks at
		/// multiples of UnitAngleDeg are placed at x = d/2 + R·sin(angle). Every 5th tick is half
		/// height, every 10th three quarters, every 20th red. Alpha fades from 255 at the centre to
		/// about 82 at ±60°.
		/// </summary>
		void DoDraw(Canvas canvas)
		{
			// Caps the loop so no more than the arc's tick count plus two is drawn.
			int unitsVisible = (int)( 2 + System.Math.Ceiling(VisibleAngleDeg / UnitAngleDeg));

			double ds = m_scrollView.ScrollX + m_cumulCorr + m_scrollView.Width * 0.5; // ScrollX already takes scrollbar into account
			double d = this.Width;
			double R = d / (2.0 * System.Math.Sin(Renmevik.Math.Util.Rad(VisibleAngleDeg) / 2.0));
			double depl = R * System.Math.Sin(Renmevik.Math.Util.Rad(1.0));
			
		 	double dt = ds / depl;
		 	
		 	double unitDeg_left = dt - VisibleAngleDeg * 0.5;
		 	double unitDeg_right = dt + VisibleAngleDeg * 0.5;
		 	
		 	int offset_unit_left = (int)System.Math.Ceiling(unitDeg_left / UnitAngleDeg);
		 	int offset_unit_right = (int)System.Math.Floor(unitDeg_right / UnitAngleDeg);
		 	
		 	double deltaLeft = ((double)offset_unit_left * UnitAngleDeg) - unitDeg_left;
		 	
			double ht = this.Height;
			float pix = UIHelper.PointsToPixels(Context, 1);
			
			Paint p = new Paint();
			
			p.StrokeWidth = 1.0f * pix;
			
		 	for (int n = offset_unit_left; n <= offset_unit_right; n++) {
		 		
		 		bool isMainTick = (n % 20) == 0;

		 		int t = n - offset_unit_left;
		 		
		 		if (t < unitsVisible) {
			 		
					double s = System.Math.Sin(Renmevik.Math.Util.Rad(-VisibleAngleDeg * 0.5 + deltaLeft + ((double)t * UnitAngleDeg)));
					
					// Despite its name, y is the horizontal coordinate of the vertical tick line.
					double y = d * 0.5 + R * s;
					
					double h = ht * 0.25;
					if (n % 10 == 0) {
						h = ht * 0.75;
					}
					else if (n % 5 == 0) {
						h = ht * 0.5;
					}
							 		
					double alpha = 255.0 - 200.0 * System.Math.Abs(s);

					if (isMainTick) {
						
						p.SetARGB((int)alpha, 255, 0, 0);
						
					} else {
						
						p.SetARGB((int)alpha, 255, 255, 255);
						
					}
					
			 		double pad = (ht - h) * 0.5;
					
					canvas.DrawLine((float)y, (float)pad, (float)y, (float)(ht - pad), p);
			 		
			 	}
		 	}
		}
		protected override void DispatchDraw (Canvas canvas)
		{
			base.DispatchDraw (canvas);
			// Ticks are drawn after the children, on top of the transparent scroll view.
			DoDraw(canvas);
		}
		protected virtual void OnJogWheelDraggingStarted()
		{
			// Snapshots the position and re-enables scroll handling at the start of each drag.
			m_lastVideoPosition = Position;
			m_enabled = true;
			m_dragging = true;
		}
		protected virtual void OnJogWheelDraggingEnded()
		{
			m_dragging = false;
		}
		/// <summary>
		/// Re-centers when the last event was over a second ago or m_value is within 10% (10000 px)
		/// of either end. The offset goes back to 50001 and the difference is added to m_cumulCorr.
		/// Then delta = m_value - ScrollX is converted to steps. Scrolling left from 50001 to 49981
		/// gives delta 20, so Step(3). m_value moves to ScrollX only when a step happens, so
		/// smaller moves build up until they reach a step.
		/// </summary>
		protected virtual void OnJogWheelScrolled()
		{
			if (m_isLayouting) {
				return;
			}
		
			if (m_resizingScrollView) {
				return;
			}
			if (!m_enabled) {
				return;
			}
			var t0 = DateTime.Now;
			var ts = t0 - m_lastEventTime;
			
			int soon = m_length / 10;
			
			if ((ts.TotalSeconds > 1.0) || (m_value < soon) || (m_value > (m_length - soon))) {
				
				int diff = m_value;
				m_value = (int)(((float)m_length / 2f) + 1f);
				m_cumulCorr += (diff - m_value);
				
				m_scrollView.ScrollX = m_value;
			}

			m_lastEventTime = t0;
		
			int sx = m_scrollView.ScrollX;
			int delta = m_value - sx;
			
			int ics = ComputeStepFrameCount(delta, Duration);
			if (ics != 0) {
				
				m_lastVideoPosition = Position;
				
				Step(ics);
				
				m_value = sx;
				
			}
			RequestLayout();
		}
		/// <summary>
		/// Subclasses supply the current position, the duration in seconds passed to
		/// ComputeStepFrameCount, and the action for a signed frame step.
		/// </summary>
		protected abstract long Position{
			get;
		}
		protected abstract double Duration{
			get;
		}
		protected abstract void Step(int nFrames);
		void ScrollView_DraggingStarted()
		{
			OnJogWheelDraggingStarted();
		}
		void ScrollView_DraggingEnded()
		{
			OnJogWheelDraggingEnded();
		}
		void ScrollView_Scrolled(int l, int t, int oldl, int oldt)
		{
			OnJogWheelScrolled();
		}
	}
	
	/// <summary>
	/// Fixed position 0, duration 10 and a Step that does nothing, so the wheel scrolls and draws
	/// without moving anything.
	/// </summary>
	public class TestJogWheel : JogWheel
	{
		public TestJogWheel (Android.Content.Context context)
			: base (context)
		{
		}
		public TestJogWheel (Android.Content.Context context, IAttributeSet attrs)
			: base (context, attrs)
		{
		}
		public TestJogWheel (Android.Content.Context context, IAttributeSet attrs, int defStyle)
			: base (context, attrs, defStyle)
		{
		}
		protected TestJogWheel (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
		protected override long Position{
			get{
				return 0;
			}
		}
		protected override double Duration {
			get {
				return 10;
			}
		}
		protected override void Step (int steps)
		{
		}
    }
}
