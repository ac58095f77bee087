/*
 * A list view that allows overscroll past its top or bottom only at ends that SetCanGrow has
 * marked as able to grow, raises OverScrolled once per pull, and recovers from a stuck overscroll.
 * For each scroll step the framework calls OverScrollBy first, which sets the allowed overscroll
 * distance and rearms or blocks events, and then OnOverScrolled, which checks for a stuck state
 * and fires the event. The two calls share m_overScrollHeight, m_canSendEvents and m_lastScrollY.
 * Both grow flags start false, so no overscroll is allowed until SetCanGrow is called.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Control.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;
using Renmevik.ViewModel.Presenter;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
	public class MatchNavigatorListView : ListView
	{
		#region member varialbes

		private const int OVERSCROLL_TRIGGER_DISTANCE = 50;
		/// <summary>
		/// Allows one OverScrolled event per pull: it is cleared after a clamped overscroll and set
		/// again in OverScrollBy once the pull returns near the edge.
		/// </summary>
		private bool m_canSendEvents = true;
		private bool m_canGrowFrontOfList;
		private bool m_canGrowEndOfList;
		// imported
		private int m_overScrollHeight = -1;
		/// <summary>
		/// The scrollY seen by the previous OnOverScrolled call, used to spot a jump from rest
		/// straight to full overscroll.
		/// </summary>
		private int m_lastScrollY;
		private bool m_isTouchEvent;
		/// <summary>
		/// The scrollY at which the stuck state was detected; a later, smaller magnitude cancels
		/// the pending unstick.
		/// </summary>
		private int m_stuckScrollY;
		private LastActionDispatcherTimer m_unstuckTimer = new LastActionDispatcherTimer();
		private bool m_isUnstickPending;

		#endregion

		public event OverScrolledHandler OverScrolled;

		#region constructors

		public MatchNavigatorListView(Context context)
			: base(context)
		{
			Initialize(context);
		}

		public MatchNavigatorListView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialize(context);
		}

		public MatchNavigatorListView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		// This constructors seems to be required; 
		// otherwise the application crashes on openning the app more than once (Cancel and RETRY)
		protected MatchNavigatorListView(System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		#endregion

		#region initialization
		private void Initialize(Context context)
		{
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Ends that cannot grow get no overscroll at all, and events for them are suppressed in
		/// OverScrollBy.
		/// </summary>
		public void SetCanGrow(bool canGrowFrontOfList, bool canGrowEndOfList)
		{
			m_canGrowFrontOfList = canGrowFrontOfList;
			m_canGrowEndOfList = canGrowEndOfList;
		}

		protected override void OnOverScrolled(int scrollX, int scrollY, bool clampedX, bool clampedY)
		{
			base.OnOverScrolled(scrollX, scrollY, clampedX, clampedY);
			Logger.Log($"OnOverScrolled scrollY={scrollY} clampedY={clampedY} m_lastScrollY={m_lastScrollY} m_isUnstickPending={m_isUnstickPending} m_isTouchEvent={m_isTouchEvent}");

			// A stuck overscroll is a jump from scrollY 0 straight to the full allowed overscroll
			// height in one step.
			if (m_overScrollHeight > 0 && System.Math.Abs(scrollY) == m_overScrollHeight && m_lastScrollY == 0)
			{
				Logger.Log($"******************** STUCK DETECTED");
				// Copied into a local so the delayed callback uses the height from detection time,
				// not a later value of the field.
				float overScrollHeight = m_overScrollHeight;
				m_isUnstickPending = true;
				m_stuckScrollY = scrollY;
				// After 500 ms a short synthetic drag is sent inside the overscrolled edge; the
				// lambda keeps this call's scrollY to pick the edge.
				m_unstuckTimer.TimedInvoke(500, () =>
				{
					Logger.Log($"************************************* UNSTICKING");
					m_isUnstickPending = false;

					if (scrollY < 0)
					{
						// Overscrolled at beginning
						SimulateShortDragInView(overScrollHeight * 0.25f, overScrollHeight * 0.5f);
					}
					else
					{
						// Overscrolled at end
						float viewHeight = Height;
						// Example: an overscroll height of 100 px in an 800 px view drags from y
						// 775 to y 750.
						SimulateShortDragInView(viewHeight - overScrollHeight * 0.25f, viewHeight - overScrollHeight * 0.5f);
					}
				});
			}
			else if (m_isUnstickPending && System.Math.Abs(scrollY) < System.Math.Abs(m_stuckScrollY))
			{
				// The list has begun moving back from the stuck position by itself, so the
				// synthetic drag is no longer needed.
				Logger.Log($"************************** CANCELLING UNSTICKING");
				m_unstuckTimer.Cancel();
				m_isUnstickPending = false;
			}

			m_lastScrollY = scrollY;

			// Only a clamped overscroll can raise the event, and m_canSendEvents limits it to once
			// until the pull is rearmed.
			if (clampedY && m_canSendEvents)
			{
				if (OverScrolled != null)
				{
					// A negative scrollY means the pull is past the top and a positive one past
					// the bottom; each side needs its grow flag.
					if (scrollY < 0 && m_canGrowFrontOfList)
						OverScrolled(OverScrolledPosition.Top);
					else if (scrollY > 0 && m_canGrowEndOfList)
						OverScrolled(OverScrolledPosition.Bottom);
				}
				m_canSendEvents = false;
			}
		}

		protected override bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
		{
			Logger.Log($"OverScrollBy scrollY={scrollY} deltaY={deltaY} scrollRangeY={scrollRangeY} maxOverScrollY={maxOverScrollY} isTouchEvent={isTouchEvent} m_canGrowFrontOfList={m_canGrowFrontOfList} m_canGrowEndOfList={m_canGrowEndOfList}");
			// Overscroll is capped at 50 points converted to pixels, whatever maxOverScrollY the
			// framework passes in.
			int overScrollDistance = UIHelper.PointsToPixels(Context, OVERSCROLL_TRIGGER_DISTANCE);
			// Example: if 50 points become 100 px, events rearm once scrollY + deltaY is within
			// ±80 px.
			int deactivatePoint = (int)(0.8 * overScrollDistance);

			int scrollYPlusDelta = scrollY + deltaY;
			if (System.Math.Abs(scrollYPlusDelta) <= deactivatePoint && !m_canSendEvents)
				m_canSendEvents = true;

			// An end that cannot grow gets an overscroll distance of 0 and blocks events, so a
			// pull at that end loads nothing.
			if (scrollYPlusDelta < 0 && !m_canGrowFrontOfList)
			{
				overScrollDistance = 0;
				m_canSendEvents = false; // To avoid load of (previous) content again
			}
			else if (scrollYPlusDelta > 0 && !m_canGrowEndOfList)
			{
				overScrollDistance = 0;
				m_canSendEvents = false; // To avoid load of (next) content again
			}

			m_isTouchEvent = isTouchEvent;
			// Saved for the stuck check in OnOverScrolled, which runs after this call.
			m_overScrollHeight = overScrollDistance;

			// The computed distance replaces maxOverScrollY, so the base class clamps overscroll
			// to it.
			bool didOverScroll = base.OverScrollBy(deltaX, deltaY, scrollX, scrollY, scrollRangeX, scrollRangeY, maxOverScrollX, overScrollDistance, isTouchEvent);

			return didOverScroll;
		}

		/// <summary>
		/// Sends down, move and up events with the same timestamp at x = 10, moving from yStart
		/// through the midpoint to yEnd.
		/// </summary>
		private void SimulateShortDragInView(float yStart, float yEnd)
		{
			long time = SystemClock.UptimeMillis();

			// We want this to be as quick as possible
			DispatchTouchEvent(
				MotionEvent.Obtain(time, time, MotionEventActions.Down, 10, yStart, 0));

			DispatchTouchEvent(
				MotionEvent.Obtain(time, time, MotionEventActions.Move, 10, (yStart + yEnd) / 2, 0));

			DispatchTouchEvent(
				MotionEvent.Obtain(time, time, MotionEventActions.Up, 10, yEnd, 0));
		}
		#endregion
	}
}
