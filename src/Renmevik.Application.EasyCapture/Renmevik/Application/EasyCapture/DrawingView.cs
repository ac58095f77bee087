/*
 * Turns touch input on a drawing surface into view-box changes and drawing input, and opens edit
 * dialogs when the drawing model asks for them. Each touch event passes through a fixed chain: the
 * pinch detector, then the double-tap detector, then two-finger panning, and only then the
 * single-finger path to the UI event listener as mouse down, move and up. The zoom, shift, toggle
 * and swipe callbacks forward to the model's ViewBoxManager or raise this view's events. The touch
 * path and these callbacks dereference the model without a null check, so a model must be set
 * before input arrives.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Math;
using Renmevik.Model;
using Renmevik.ViewModel.Tagger;

using DataHelper = Renmevik.Model.Data.DataHelper;
using Renmevik.Component.Media;
using Android.Widget;
using Renmevik.MonoX;
using System.Globalization;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Handled is set by a navigation subscriber; when true the view cancels the drawing work in
    /// progress.
    /// </summary>
    public class SectorNavigationEventArgs
    {
        /// <summary>
        /// Swipe only ever creates these with Previous or Next.
        /// </summary>
        public NavigationDirection NavigationDirection;
        /// <summary>
        /// Starts false, so with no subscriber setting it Swipe cancels nothing.
        /// </summary>
        public bool Handled;
        public SectorNavigationEventArgs(NavigationDirection navigationDirection)
        {
            NavigationDirection = navigationDirection;
            Handled = false;
        }
    }

	///<summary>
	/// Provide view operations on EasyCapture
	///</summary>
	public class DrawingView : Android.Views.View, IZoomListenerListener, IToggleZoomListenerListener
	{
		#region Fields

		/// <summary>
		/// Supplies the ViewBoxManager and CancelCurrentWork used by the touch and zoom paths, and
		/// raises the two edit requests handled below.
		/// </summary>
		private IDrawingViewModel m_drawingViewModel;
		/// <summary>
		/// Receives single-finger input as mouse events; while null, OnTouchEvent returns false for
		/// every event that gets past the pinch, double-tap and two-finger checks.
		/// </summary>
		private IUIEventListener m_uiEventListener;
		/// <summary>
		/// Receives every touch event that the pinch detector has not claimed; a true result means
		/// its listener consumed a gesture.
		/// </summary>
		private GestureDetector m_doupleTapGestureDetector;
		private ToggleZoomListener m_toggleZoomListener;
		/// <summary>
		/// Fed first on every touch event; it reports to m_zoomListener, whose IsZoomingOrShifting
		/// flag is read before and after each call.
		/// </summary>
		private ScaleGestureDetector m_scaleGestureDetector;
		private ZoomListener m_zoomListener;
		private double m_zoomFactor;
		/// <summary>
		/// Holds the validator of the open reference-measure dialog; set after Show and cleared by
		/// either dialog button.
		/// </summary>
		private EditTextDisableButtonValidator m_etnumericOnlyValidator;
		private Vector2 m_lastPos;
		/// <summary>
		/// Anchor for pan deltas: set when the second finger goes down and moved to the newest
		/// position after every pan step.
		/// </summary>
		private Vector2 m_lastPanPos;
		/// <summary>
		/// True from a second-finger down until a pinch starts or an event arrives with other than
		/// two pointers.
		/// </summary>
		private bool m_isPanning;

		#endregion

		#region Constructor

		public DrawingView(Context context)
			: base(context)
		{
			Initialize(context);
		}

		public DrawingView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialize(context);
		}

		public DrawingView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		/// <see cref="View.Dispose(bool)"/>
		protected override void Dispose(bool disposing)
		{
            // Listener references are cleared before base disposal so the gesture detectors stop
            // calling back into a disposed view.
            SetZoomListeners(null, null);
			m_zoomListener = null;
            m_toggleZoomListener = null;
			DrawingViewModel = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// The listener objects start without targets; SetZoomListeners supplies them, and Dispose
		/// passes nulls to detach them.
		/// </summary>
		private void Initialize(Context context)
        {
			m_zoomListener = new ZoomListener();
			m_scaleGestureDetector = new ScaleGestureDetector(context, m_zoomListener);

            m_toggleZoomListener = new ToggleZoomListener();
            m_doupleTapGestureDetector = new GestureDetector(context, m_toggleZoomListener);
        }

        public event ToggleFullViewRequestedHandler ToggleFullViewRequested;
        public event SectorNavigationRequestedHandler SectorNavigationRequested;

        /// <summary>
        /// Either argument may be this view, which implements both listener interfaces, or another
        /// target.
        /// </summary>
        public void SetZoomListeners(IZoomListenerListener zoomListener, IToggleZoomListenerListener toggleZoomListener)
        {
            m_zoomListener.SetListener(zoomListener);
            m_toggleZoomListener.SetListener(toggleZoomListener);
        }


		#endregion

		#region IDrawingViewModel and IUIEventListener

		/// <summary>
		/// Unsubscribing the previous model keeps a replaced model from opening dialogs on this
		/// view.
		/// </summary>
		public IDrawingViewModel DrawingViewModel
		{
			get 
			{
				return m_drawingViewModel;
			}
			set
			{
				if (m_drawingViewModel != null)
				{
					m_drawingViewModel.EditTextRequested -= DrawingViewModel_EditTextRequested;
					m_drawingViewModel.EditReferenceMeasureRequested -= OnDrawingViewModelEditReferenceMeasureRequested;
				}
				m_drawingViewModel = value;
				if (m_drawingViewModel != null)
				{
					m_drawingViewModel.EditTextRequested += DrawingViewModel_EditTextRequested;
                    m_drawingViewModel.EditReferenceMeasureRequested += OnDrawingViewModelEditReferenceMeasureRequested;
				}
			}
		}

		public IUIEventListener UIEventListener
		{
			get 
			{
				return m_uiEventListener;
			}
			set
			{
				m_uiEventListener = value;
			}
		}

		#endregion

		#region Edit Text Request

		/// <summary>
		/// Opens a text dialog prefilled with the node's text at the given time; OK stores the
		/// edited text back at that same time.
		/// </summary>
		private void DrawingViewModel_EditTextRequested(ITextNode textNode, DataTime time)
		{
            Dialog dialog = null;

            // The dialog keeps the inflated view after the using blocks release their managed
            // wrappers, so it can still be shown afterwards.
            using (View editView = (Context.GetSystemService("layout_inflater") as LayoutInflater).Inflate(Resource.Layout.text_input_style_layout, null))
            {
                using (EditText editText = editView.FindViewById(Resource.Id.text_input) as EditText)
                {
                    editText.Text = textNode.Text.GetValue(time);
                    editText.SetTextColor(UIHelper.GetColor(Context, Resource.Color.textColor));

                    using (AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Context, Resource.Style.CustomDialogTheme))
                    {
                        builder.SetTitle(string.Empty);
                        builder.SetView(editView);
                        builder.SetCancelable(true);
                        builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, delegate { });
                        // The text is written back at the same time it was read from, so only that
                        // time's value changes; cancel leaves it untouched.
                        builder.SetPositiveButton(EasyCaptureStrings.IDS_OK, delegate (object sender2, DialogClickEventArgs e2)
                        {
                            // The field is looked up again through the dialog because the captured
                            // editText wrapper was disposed when its using block ended, before any
                            // click can happen.
                            var d = sender2 as Dialog;
                            using (EditText editTextResult = d.FindViewById(Resource.Id.text_input) as EditText)
                            {
                                if (editTextResult != null)
                                {
                                    DataHelper.SetValue(textNode.Text, time, editTextResult.Text);
                                }
                            }
                        });
                        dialog = builder.Create();
                    }

                    // Selecting all on focus lets the first keystroke replace the old text, and
                    // AdjustResize resizes the window so the soft keyboard does not cover the
                    // field.
                    if (editText != null && dialog != null && dialog.Window != null)
                    {
                        editText.SetSelectAllOnFocus(true);
                        editText.RequestFocus();
                        dialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                    }

                }
            }
            // Show runs after the using blocks; dialog is assigned inside the builder block and is
            // non-null whenever Create succeeded.
            dialog.Show();
		}

        #endregion

        /// <summary>
        /// Follows the same dialog pattern as the text editor but edits a measure's length as a
        /// number, and attaches a syntax validator once the dialog is shown.
        /// </summary>
        private void OnDrawingViewModelEditReferenceMeasureRequested(IMeasure measure)
        {
            Dialog dialog = null;

            using (View editView = (Context.GetSystemService("layout_inflater") as LayoutInflater).Inflate(Resource.Layout.text_input_style_layout, null))
            {
                using (EditText editText = editView.FindViewById(Resource.Id.text_input) as EditText)
                {
                    // Invariant culture writes a dot separator, e.g. 2.5 as "2.5", which matches
                    // the dot-only pattern the validator checks.
                    editText.Text = measure.Length.ToString(CultureInfo.InvariantCulture);
                    // Requests a numeric soft keyboard that also offers a decimal separator.
                    editText.InputType = Android.Text.InputTypes.NumberFlagDecimal | Android.Text.InputTypes.ClassNumber;
                    editText.SetTextColor(UIHelper.GetColor(Context, Resource.Color.textColor));

                    using (AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Context, Resource.Style.CustomDialogTheme))
                    {
                        builder.SetTitle(string.Empty);
                        builder.SetView(editView);
                        builder.SetCancelable(true);
                        // Cancel also clears the validator, so the field never keeps a validator
                        // for a closed dialog.
                        builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, delegate(object sender2, DialogClickEventArgs e2) { m_etnumericOnlyValidator = null; });
                        builder.SetPositiveButton(EasyCaptureStrings.IDS_OK, delegate (object sender2, DialogClickEventArgs e2)
                        {
                            var d = sender2 as Dialog;
                            using (EditText editTextResult = d.FindViewById(Resource.Id.text_input) as EditText)
                            {
                                m_etnumericOnlyValidator = null;
                                if (editTextResult != null)
                                {
                                    // A comma decimal separator is turned into a dot so
                                    // InvariantCulture parsing accepts both, e.g. "2,5" becomes
                                    // 2.5.
                                    var result = editTextResult.Text.Replace(",", ".");
                                    double newLength;
                                    IFormatProvider format = CultureInfo.InvariantCulture;
                                    // An unparsable entry keeps the old length, but UpdateMeasures
                                    // is still called.
                                    if(double.TryParse(result, NumberStyles.Any, format, out newLength))
                                    {
                                       measure.Length = newLength;
                                    }
                                    // Called through the property, so it reaches whichever model
                                    // is current when OK is pressed.
                                    DrawingViewModel.UpdateMeasures(measure);
                                }
                            }
                        });
    
                        dialog = builder.Create();
                    }

                    if (editText != null && dialog != null && dialog.Window != null)
                    {
                        editText.SetSelectAllOnFocus(true);
                        editText.RequestFocus();
                        dialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                    }

                }
            }
            dialog.Show();

            // The OK button exists only after Show, so the validator is attached afterwards; it
            // disables OK until the text matches the pattern, e.g. "12.5" or ".5" but not "01".
            var okbutton = (dialog as AndroidX.AppCompat.App.AlertDialog)?.GetButton((int)DialogButtonType.Positive);
            // Both lookups use the null-conditional operator, so a dialog that is not an AppCompat
            // AlertDialog yields null for both the button and the field.
            var et = (dialog as AndroidX.AppCompat.App.AlertDialog)?.FindViewById(Resource.Id.text_input) as EditText;
            var rule = new Renmevik.Common.SyntaxValidator();
            // Both groups are optional, so an empty entry also matches; "5." does not, because a
            // dot must be followed by at least one digit.
            rule.AddRule(new Renmevik.Common.SyntaxRule("^(?:[1-9]\\d*|0)?(?:\\.\\d+)?$", "Please enter a decimal number"));
            m_etnumericOnlyValidator = new EditTextDisableButtonValidator(et, okbutton, rule);
        }

		#region Touch Events

		/// <summary>
		/// Order matters: pinch detection runs first, then double tap, then two-finger pan, and
		/// only single-finger input reaches the drawing listener.
		/// </summary>
		public override bool OnTouchEvent(MotionEvent e)
		{
			// Read before feeding the detector so that a change from not zooming to zooming within
			// this one event can be detected.
			bool wasZoomingOrShifting = m_zoomListener.IsZoomingOrShifting;
			m_scaleGestureDetector.OnTouchEvent(e);

			Vector2 viewPos = new Vector2(e.GetX(), e.GetY());
			if (m_zoomListener.IsZoomingOrShifting)
			{
				// Work in progress is cancelled once, when a pinch starts, so a stroke begun by
				// the first finger is not left half drawn.
				if (!wasZoomingOrShifting)
				{
                    m_drawingViewModel.CancelCurrentWork(viewPos);
					m_isPanning = false;
				}
				return true;
			}

			// Any work begun by the taps, which also reached the drawing path as mouse events, is
			// dropped.
			if (m_doupleTapGestureDetector.OnTouchEvent(e))
			{
                m_drawingViewModel.CancelCurrentWork(viewPos);
				return true;
			}

            // Every two-pointer event is consumed here, so it never reaches the drawing listener.
            if (e.PointerCount == 2)
            {
                // Panning starts only when the second finger goes down; later moves shift the view
                // box opposite to the finger movement so the content follows the fingers.
                if (e.Action == MotionEventActions.Pointer2Down)
                {
                    if (!m_isPanning)
                    {
                        m_drawingViewModel.CancelCurrentWork(viewPos);
                        m_isPanning = true;
                        m_lastPanPos = viewPos;
                    }
                }
                else
                if (e.Action == MotionEventActions.Move && m_isPanning)
                {
                    // Example: the fingers move from (100, 100) to (110, 130), so delta is (10,
                    // 30) and the view box shifts by (-10, -30).
                    Vector2 delta = viewPos - m_lastPanPos;
                    m_drawingViewModel.ViewBoxManager.Shift(-delta, false);
                    m_lastPanPos = viewPos;
                }

                return true;
            }

            // Any event with other than two pointers ends panning.
            m_isPanning = false;

            if (m_uiEventListener == null)
            {
                return false;
            }


            // Other actions, such as a pointer going up while another stays down, reach no mouse
            // event but still return true.
            if (e.Action == MotionEventActions.Down)
            {
                m_uiEventListener.RaiseMouseDown(viewPos);
            }
            else if (e.Action == MotionEventActions.Move)
            {
                m_uiEventListener.RaiseMouseMove(viewPos);
            }
            else if (e.Action == MotionEventActions.Up)
            {
                m_uiEventListener.RaiseMouseUp(viewPos);
            }
            else if (e.Action == MotionEventActions.Cancel)
            {
                // Cancel is reported as mouse up, so the listener also gets a closing event for a
                // gesture the system ends.
                m_uiEventListener.RaiseMouseUp(viewPos);
            }
            // The last position is kept for cancelling work when a swipe navigates away.
            m_lastPos = viewPos;

			return true;
		}

		#endregion
		#region Zoom implementation

		public double ZoomFactor 
		{ 
			get
			{
				return m_zoomFactor;
			}
			set
			{
				m_zoomFactor = value;
			}
		}

        /// <summary>
        /// The center is not used; BeginZoom and EndZoom, like BeginShift and EndShift, bracket the
        /// Unified constraint mode, so each begin needs its matching end.
        /// </summary>
        public void BeginZoom(Vector2 centerInViewSpace)
        {
			m_drawingViewModel.ViewBoxManager.BeginViewBoxConstraintMode(ViewBoxConstraintMode.Unified);
        }

        public void Zoom(Vector2 centerInViewSpace, double relativeZoomFactor)
        {
			m_drawingViewModel.ViewBoxManager.Zoom(centerInViewSpace, relativeZoomFactor, false);
        }

        public void EndZoom()
        {
			m_drawingViewModel.ViewBoxManager.EndViewBoxConstraintMode(ViewBoxConstraintMode.Unified);
        }

        public void BeginShift(Vector2 centerInViewSpace)
        {
			m_drawingViewModel.ViewBoxManager.BeginViewBoxConstraintMode(ViewBoxConstraintMode.Unified);
        }

        /// <summary>
        /// Unlike the two-finger pan in OnTouchEvent, which negates its delta, this passes the
        /// delta on unchanged.
        /// </summary>
        public void Shift(Vector2 deltaInViewSpace)
        {
			m_drawingViewModel.ViewBoxManager.Shift(deltaInViewSpace, false);
        }

        public void EndShift()
        {
			m_drawingViewModel.ViewBoxManager.EndViewBoxConstraintMode(ViewBoxConstraintMode.Unified);
        }

        #endregion

        #region Zoom/Shift

        /// <summary>
        /// The threshold includes 1: any factor at or below it, e.g. 0.8, zooms to 2, and any
        /// factor above it, e.g. 1.5, returns to 1.
        /// </summary>
        public void ToggleZoom(Vector2 centerInViewSpace)
        {
            // Double tap switches between 1x and 2x: zooming in centers on the tap point, and
            // zooming out re-centers on the original view box.
            if (m_drawingViewModel.ViewBoxManager.ZoomFactor <= 1)
            {
                m_drawingViewModel.ViewBoxManager.SetZoom(centerInViewSpace, 2, false);
            }
            else
            {
                m_drawingViewModel.ViewBoxManager.SetZoom(m_drawingViewModel.ViewBoxManager.ViewBox0.Center, 1, true);
            }
        }

        /// <summary>
        /// The center is not used; the event carries no arguments.
        /// </summary>
        public void ToggleFullView(Vector2 center)
        {
            if (ToggleFullViewRequested != null)
            {
                ToggleFullViewRequested();
            }
        }

        /// <summary>
        /// dir is a NavigationDirection cast to int; any other value raises nothing.
        /// </summary>
        public void Swipe(int dir)
        {
            // Stays false when there is no subscriber or dir matches neither direction.
            bool handled = false;
            if (dir == (int)NavigationDirection.Previous)
            {
                if (SectorNavigationRequested != null)
                {
                    var e = new SectorNavigationEventArgs(NavigationDirection.Previous);
                    SectorNavigationRequested(e);
                    handled = e.Handled;
                }
            }
            else
            if (dir == (int)NavigationDirection.Next)
            {
                if (SectorNavigationRequested != null)
                {
                    var e = new SectorNavigationEventArgs(NavigationDirection.Next);
                    SectorNavigationRequested(e);
                    handled = e.Handled;
                }
            }

            if (handled)
            {
                // A swipe carries no position of its own, so the last single-finger position is
                // used.
                m_drawingViewModel.CancelCurrentWork(m_lastPos);
            }
        }

        #endregion
    }
}
