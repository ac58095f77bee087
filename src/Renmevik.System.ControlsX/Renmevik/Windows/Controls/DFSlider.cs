/*
 * Runs a 0-to-1 slider built from template parts: a thumb, an active region that takes presses,
 * and an optional value region that fills up to the thumb. Pointer positions are turned into a
 * track fraction by ToValue, clamped to the valid range, and passed to SetThumbPosition, which
 * moves the thumb and sets UndelayedValue at once. A press commits Value immediately. While
 * dragging with DelayedUpdateMS above zero, Value is set only after a one-shot timer fires and
 * hands the pending value back to the UI thread. Setting Value from outside runs the other way,
 * through ValuePropertyChanged back into SetThumbPosition, so both directions share one
 * positioning path.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Renmevik.Windows.Controls;

namespace Renmevik.Windows.Controls
{
    using Math = System.Math;
    /// <summary>
    /// OnApplyTemplate looks these parts up by name, along with ValueRegion. Any part the template
    /// lacks stays null, and every use of it is skipped.
    /// </summary>
    [TemplatePart(Name = "Thumb", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "ThumbExtra", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "ActiveRegion", Type = typeof(FrameworkElement))]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    public class DFSlider : System.Windows.Controls.Control
    {
        /// <summary>
        /// Chooses the axis: true lays the track out left to right, false lays it out bottom to top
        /// with 0 at the bottom. This class never changes it, and since it is protected only a
        /// derived class can.
        /// </summary>
        protected bool m_isHorizontal = true;

        /// <summary>
        /// The committed position as a track fraction. Its registered default is 0, and each change
        /// repositions the thumb through ValuePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(DFSlider), new PropertyMetadata(new PropertyChangedCallback(ValuePropertyChanged)));
        /// <summary>
        /// Follows the thumb immediately, including during a delayed drag, so a binding can track
        /// the pointer while Value lags behind.
        /// </summary>
        public static readonly DependencyProperty UndelayedValueProperty =
            DependencyProperty.Register("UndelayedValue", typeof(double), typeof(DFSlider), new PropertyMetadata(new PropertyChangedCallback(UndelayedValuePropertyChanged)));
        /// <summary>
        /// Milliseconds a drag step waits before committing Value. With the default 0, every drag
        /// move commits at once. Presses on the active region always commit at once, whatever this
        /// is set to.
        /// </summary>
        public static readonly DependencyProperty DelayedUpdateMSProperty =
            DependencyProperty.Register("DelayedUpdateMS", typeof(int), typeof(DFSlider), new PropertyMetadata(new PropertyChangedCallback(DelayedUpdateMSPropertyChanged)));
        public static readonly DependencyProperty IsThumbExtraVisibleProperty =
            DependencyProperty.Register("IsThumbExtraVisible", typeof(bool), typeof(DFSlider), new PropertyMetadata(new PropertyChangedCallback(IsThumbExtraVisiblePropertyChanged)));
        public static readonly DependencyProperty ValidRangeInProperty =
            DependencyProperty.Register("ValidRangeIn", typeof(double), typeof(DFSlider), new PropertyMetadata(new PropertyChangedCallback(ValidRangeInPropertyChanged)));
        /// <summary>
        /// The registered default here is 0, but change callbacks run only on a change, so the
        /// clamp keeps the constructor's 1 until this property is actually changed.
        /// </summary>
        public static readonly DependencyProperty ValidRangeOutProperty =
            DependencyProperty.Register("ValidRangeOut", typeof(double), typeof(DFSlider), new PropertyMetadata(new PropertyChangedCallback(ValidRangeOutPropertyChanged)));
        /// <summary>
        /// When true, a drag keeps the gap between the pointer and the thumb centre that was
        /// recorded at the press, instead of snapping the thumb centre under the pointer.
        /// </summary>
        public static readonly DependencyProperty KeepOffsetWhileDraggingThumbProperty =
            DependencyProperty.Register("KeepOffsetWhileDraggingThumb", typeof(bool), typeof(DFSlider), new PropertyMetadata(new PropertyChangedCallback(KeepOffsetWhileDraggingThumbPropertyChanged)));

        public DFSlider()
        {
            // Seeds the clamp range to 0..1 so that SetThumbPosition clamps sensibly before either
            // range property is set.
            m_validRangeIn = 0;
            m_validRangeOut = 1;

            m_keepOffsetWhileDraggingThumb = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are removed from the previous template's parts before the new parts are
            // fetched. This way, applying a template again neither leaves old elements wired to
            // this control nor subscribes twice.
            if (m_thumb != null)
            {
                m_thumb.MouseLeftButtonDown -= new MouseButtonEventHandler(m_thumb_MouseLeftButtonDown);
                m_thumb.MouseMove -= new MouseEventHandler(m_thumb_MouseMove);
                m_thumb.MouseLeftButtonUp -= new MouseButtonEventHandler(m_thumb_MouseLeftButtonUp);
            }
            if (m_activeRegion != null)
            {
                m_activeRegion.MouseLeftButtonDown -= new MouseButtonEventHandler(m_activeRegion_MouseLeftButtonDown);
                m_activeRegion.MouseEnter -= new MouseEventHandler(m_activeRegion_MouseEnter);
                m_activeRegion.MouseLeave -= new MouseEventHandler(m_activeRegion_MouseLeave);
                m_activeRegion.MouseMove -= new MouseEventHandler(m_activeRegion_MouseMove);
                m_activeRegion.SizeChanged -= new SizeChangedEventHandler(m_activeRegion_SizeChanged);
            }

            // The as casts leave a field null when the part is missing or is not a
            // FrameworkElement.
            m_thumb = GetTemplateChild("Thumb") as FrameworkElement;
            m_thumbExtra = GetTemplateChild("ThumbExtra") as FrameworkElement;
            m_activeRegion = GetTemplateChild("ActiveRegion") as FrameworkElement;
            m_valueRegion = GetTemplateChild("ValueRegion") as FrameworkElement;

            if (m_thumb != null)
            {
                m_thumb.MouseLeftButtonDown += new MouseButtonEventHandler(m_thumb_MouseLeftButtonDown);
                m_thumb.MouseMove += new MouseEventHandler(m_thumb_MouseMove);
                m_thumb.MouseLeftButtonUp += new MouseButtonEventHandler(m_thumb_MouseLeftButtonUp);
            }
            if (m_activeRegion != null)
            {
                m_activeRegion.MouseLeftButtonDown += new MouseButtonEventHandler(m_activeRegion_MouseLeftButtonDown);
                m_activeRegion.MouseEnter += new MouseEventHandler(m_activeRegion_MouseEnter);
                m_activeRegion.MouseLeave += new MouseEventHandler(m_activeRegion_MouseLeave);
                m_activeRegion.MouseMove += new MouseEventHandler(m_activeRegion_MouseMove);
                // The size hook is needed because the thumb's pixel position depends on the
                // region's actual size.
                m_activeRegion.SizeChanged += new SizeChangedEventHandler(m_activeRegion_SizeChanged);
            }
        }

        /// <summary>
        /// Null before OnApplyTemplate has run, or when the template lacks the part.
        /// </summary>
        public FrameworkElement ActiveRegion
        {
            get { return m_activeRegion; }
        }

        public FrameworkElement Thumb
        {
            get { return m_thumb; }
        }

        public FrameworkElement ThumbExtra
        {
            get { return m_thumbExtra; }
        }

        /// <summary>
        /// Lets a caller end a drag without a mouse-up. Any exception from releasing capture is
        /// swallowed, so the hover flag and visual state are still updated.
        /// </summary>
        public void StopDragging()
        {
            m_isDragging = false;
            if (m_thumb != null)
            {
                try
                {
                    m_thumb.ReleaseMouseCapture();
                }
                catch (Exception)
                {
                }
            }
            // MouseHelper decides the hover state here: a drag released with the pointer outside
            // the control returns it to Normal.
            if (!MouseHelper.IsMouseOver(this))
            {
                m_isMouseOver = false;
            }
            UpdateVisualStates();
        }

        /// <summary>
        /// Places the thumb again for the committed value, because ToLocation uses the current
        /// size. Example: with a 20 px thumb, the centre for 0.5 moves from 100 to 150 px when the
        /// region grows from 200 to 300 px.
        /// </summary>
        void m_activeRegion_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetThumbPosition(m_value);
        }

        void m_activeRegion_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover, like dragging, keeps the MouseOver visual state.
            m_isMouseOver = true;
            UpdateVisualStates();
        }

        void m_activeRegion_MouseMove(object sender, MouseEventArgs e)
        {
        }

        void m_activeRegion_MouseLeave(object sender, MouseEventArgs e)
        {
            m_isMouseOver = false;
            UpdateVisualStates();
        }

        void m_activeRegion_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press on the region jumps the thumb to the pointer and commits at once (delay 0).
            // It then captures the mouse on the thumb, so the thumb's move and release handlers
            // drive the rest of the drag, even outside the control.
            Point pt = e.GetPosition(m_activeRegion);
            m_xMouseDown = pt.X;
            m_yMouseDown = pt.Y;
            // Without KeepOffsetWhileDraggingThumb the offsets are zeroed, so the thumb centre
            // lands under the pointer. With it, the offsets recorded by the thumb's press handler
            // stay in effect.
            if (!m_keepOffsetWhileDraggingThumb)
            {
                m_xOffset = 0;
                m_yOffset = 0;
            }
            double d = ToValue(pt.X - m_xOffset, pt.Y - m_yOffset);
            SetThumbPositionAndNotify(d, 0);
            // Dragging starts only when a thumb exists, since capture is taken on it.
            if (m_thumb != null)
            {
                m_isDragging = true;
                m_thumb.CaptureMouse();
            }
        }

        void m_thumb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Records the pointer's distance from the thumb centre in active-region coordinates,
            // but does not start a drag itself. Example: a thumb at X 90, 20 px wide, pressed at
            // 105, gives m_xOffset 5.
            Point pt = e.GetPosition(m_activeRegion);
            m_xMouseDown = pt.X;
            m_yMouseDown = pt.Y;
            m_xOffset = pt.X - (UIHelper.GetX(m_thumb) + ThumbWidth / 2);
            m_yOffset = pt.Y - (UIHelper.GetY(m_thumb) + ThumbHeight / 2);
        }

        void m_thumb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_isDragging = false;
            // m_thumb cannot be null here, because this handler is attached only to an existing
            // thumb.
            m_thumb.ReleaseMouseCapture();
            if (!MouseHelper.IsMouseOver(this))
            {
                m_isMouseOver = false;
            }
            UpdateVisualStates();
        }

        void m_thumb_MouseMove(object sender, MouseEventArgs e)
        {
            // Acts only after a region press has taken capture. Each step uses the cached
            // DelayedUpdateMS, so Value may lag while the thumb and UndelayedValue follow at once.
            if (m_isDragging)
            {
                Point current = e.GetPosition(m_activeRegion);
                double t = ToValue(current.X - m_xOffset, current.Y - m_yOffset);
                SetThumbPositionAndNotify(t, m_delayedUpdateMS);
            }
        }

        protected void TimerCallback(object state)
        {
            // A System.Threading.Timer fires on a thread-pool thread, so the commit is queued to
            // the Dispatcher, since dependency properties must be set on the control's thread.
            this.Dispatcher.BeginInvoke(new Action(TimerCallback2));
        }

        protected void TimerCallback2()
        {
            // A callback queued before a later immediate commit finds m_bTimer false and does
            // nothing. If a newer delayed move replaced the timer, an already queued callback
            // commits the newest pending value and clears m_bTimer, so the replacement's own
            // callback then does nothing.
            if (m_bTimer == false) return;
            Value = m_pendingValue;
            m_pendingValue = 0.0;
            m_bTimer = false;
            m_timer = null;
        }

        private void SetThumbPositionAndNotify(double s, int delayHandlerMS)
        {
            // Moves the thumb right away, which also clamps s and sets UndelayedValue. Value is
            // then either set now or scheduled.
            s = SetThumbPosition(s);

            // Disposing the earlier timer means a burst of moves with a 100 ms delay commits only
            // the last value, 100 ms after the final move.
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }

            // Update UI performance
            if (delayHandlerMS > 0)
            {
                m_bTimer = true;
                m_pendingValue = s;
                // A period of -1 (Timeout.Infinite) makes the timer fire only once.
                m_timer = new Timer(TimerCallback, null, delayHandlerMS, -1);
            }
            else
            {
                m_bTimer = false;
                m_pendingValue = -1.0;
                Value = s;
            }
        }

        private double SetThumbPosition(double s)
        {
            // Clamps s to the valid range before placing anything. Example: with a range of
            // 0.2..0.8, an input of 0.9 becomes 0.8, and 0.8 is the value returned.
            if (s < m_validRangeIn)
            {
                s = m_validRangeIn;
            }
            if (s > m_validRangeOut)
            {
                s = m_validRangeOut;
            }

            // Without an active region there is no geometry, so the value is only clamped.
            // UndelayedValue is not updated on this path.
            if (m_activeRegion == null)
                return s;

            double l = ToLocation(s);

            if (m_isHorizontal)
            {
                // Converts the centre position to the thumb's left edge. Example: location 100
                // with a 20 px thumb gives X 90, and the value region becomes 90 px wide.
                double x = l - ThumbWidth / 2;

                if (m_thumb != null)
                {
                    UIHelper.SetX(m_thumb, x);
                }
                if (m_valueRegion != null)
                {
                    m_valueRegion.Width = x;
                }
            }
            else
            {
                // In the vertical layout the thumb's top edge is used, and the value region's
                // height is set to that coordinate.
                double y = l - ThumbHeight / 2;

                if (m_thumb != null)
                {
                    UIHelper.SetY(m_thumb, y);
                }
                if (m_valueRegion != null)
                {
                    m_valueRegion.Height = y;
                }
            }

            m_currentValue = s;
            // Because a Value change also comes back here through its callback, committing Value
            // resets UndelayedValue to the same clamped number.
            UndelayedValue = s;

            return s;
        }

        /// <summary>
        /// Maps a pointer position to a fraction of the track. The track is the region minus one
        /// thumb length, so the thumb stays fully inside at both ends. Example: region 200 px,
        /// thumb 20 px, x 110 gives (110-10)/180 ≈ 0.556. Any x below 10 clamps to 0.
        /// </summary>
        private double ToValue(double x, double y)
        {
            double t = 0;
            if (m_isHorizontal)
            {
                t = (x - ThumbWidth / 2) / (ActiveRegionWidth - ThumbWidth);
            }
            else
            {
                t = (y - ThumbHeight / 2) / (ActiveRegionHeight - ThumbHeight);
                t = 1 - t; // flip the points because the pathlines coordinates have (0,0) at the top, and not the bottom.
            }
            return Math.Min(1, Math.Max(0, t));
        }

        /// <summary>
        /// The inverse of ToValue: it returns the pixel position of the thumb centre. Example
        /// (vertical): height 200, thumb 20, t 0.25 gives 0.75*180+10 = 145, measured from the top.
        /// </summary>
        private double ToLocation(double t)
        {
            t = Math.Min(1, Math.Max(0, t));
            if (m_isHorizontal)
            {
                return t * (ActiveRegionWidth - ThumbWidth) + ThumbWidth / 2;
            }
            return (1 - t) * (ActiveRegionHeight - ThumbHeight) + ThumbHeight / 2;
        }

        private FrameworkElement m_thumb = null;
        private FrameworkElement m_thumbExtra = null;
        private FrameworkElement m_activeRegion = null;
        private FrameworkElement m_valueRegion = null;
        /// <summary>
        /// True from a region press that found a thumb until the thumb's release or StopDragging.
        /// It gates thumb moves and holds the MouseOver state.
        /// </summary>
        protected bool m_isDragging = false;
        /// <summary>
        /// The value waiting for the timer while m_bTimer is true.
        /// </summary>
        protected double m_pendingValue = 0.0;
        protected bool m_bTimer = false;
        protected Timer m_timer = null;
        /// <summary>
        /// The last clamped value that SetThumbPosition placed.
        /// </summary>
        protected double m_currentValue = 0;
        protected double m_xMouseDown;
        protected double m_yMouseDown;
        /// <summary>
        /// Pointer-to-thumb-centre gap subtracted from pointer positions before ToValue.
        /// </summary>
        protected double m_xOffset;
        protected double m_yOffset;

        #region Private

        private bool m_isMouseOver;
        /// <summary>
        /// These size accessors report 0 when a part is missing. A missing thumb therefore makes
        /// the track span the whole region.
        /// </summary>
        double ThumbWidth
        {
            get
            {
                if (m_thumb == null)
                {
                    return 0;
                }
                return m_thumb.ActualWidth;
            }
        }

        double ThumbHeight
        {
            get
            {
                if (m_thumb == null)
                {
                    return 0;
                }
                return m_thumb.ActualHeight;
            }
        }

        double ActiveRegionWidth
        {
            get
            {
                if (m_activeRegion == null)
                {
                    return 0;
                }
                return m_activeRegion.ActualWidth;
            }
        }

        double ActiveRegionHeight
        {
            get
            {
                if (m_activeRegion == null)
                {
                    return 0;
                }
                return m_activeRegion.ActualHeight;
            }
        }

        void UpdateVisualStates()
        {
            // Dragging keeps MouseOver even after the pointer leaves the region during capture.
            if (m_isMouseOver || m_isDragging)
            {
                VisualStateManager.GoToState(this, "MouseOver", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }
        #endregion

        #region Value Property

        /// <summary>
        /// Cached copy of Value, used by the size handler to place the thumb again.
        /// </summary>
        private double m_value;

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Runs only when Value actually changes. The stored Value itself is not clamped: setting
        /// 1.5 with a 0..1 range leaves Value at 1.5, while the thumb and UndelayedValue show 1.
        /// </summary>
        public static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFSlider slider = d as DFSlider;
            if (slider != null)
                slider.Value_private = (double)e.NewValue;
        }

        protected double Value_private
        {
            set
            {m_value = value;
                SetThumbPosition(value);
            }
        }

        #endregion // Value Property

        #region UndelayedValue Property

        private double m_undelayedValue;

        public double UndelayedValue
        {
            get { return (double)GetValue(UndelayedValueProperty); }
            set { SetValue(UndelayedValueProperty, value); }
        }

        public static void UndelayedValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFSlider slider = d as DFSlider;
            if (slider != null)
                slider.UndelayedValue_private = (double)e.NewValue;
        }

        protected double UndelayedValue_private
        {
            set { m_undelayedValue = value; }
        }

        #endregion // UndelayedValue Property

        #region DelayedUpdateMS Property

        /// <summary>
        /// Cached copy that the thumb's move handler reads on each drag step.
        /// </summary>
        private int m_delayedUpdateMS;

        public int DelayedUpdateMS
        {
            get { return (int)GetValue(DelayedUpdateMSProperty); }
            set { SetValue(DelayedUpdateMSProperty, value); }
        }

        public static void DelayedUpdateMSPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFSlider slider = d as DFSlider;
            if (slider != null)
                slider.DelayedUpdateMS_private = (int)e.NewValue;
        }

        protected int DelayedUpdateMS_private
        {
            set { m_delayedUpdateMS = value; }
        }

        #endregion // DelayedUpdateMS Property

        #region IsThumbExtraVisible Property

        private bool m_isThumbExtraVisible;

        public bool IsThumbExtraVisible
        {
            get { return (bool)GetValue(IsThumbExtraVisibleProperty); }
            set { SetValue(IsThumbExtraVisibleProperty, value); }
        }

        public static void IsThumbExtraVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFSlider slider = d as DFSlider;
            if (slider != null)
                slider.IsThumbExtraVisible_private = (bool)e.NewValue;
        }

        protected bool IsThumbExtraVisible_private
        {
            set { m_isThumbExtraVisible = value; }
        }

        #endregion // IsThumbExtraVisible Property

        #region ValidRangeIn Property

        /// <summary>
        /// Clamp bound read by SetThumbPosition. Changing it does not move the thumb until the next
        /// position update.
        /// </summary>
        private double m_validRangeIn;

        public double ValidRangeIn
        {
            get { return (double)GetValue(ValidRangeInProperty); }
            set { SetValue(ValidRangeInProperty, value); }
        }

        public static void ValidRangeInPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFSlider slider = d as DFSlider;
            if (slider != null)
                slider.ValidRangeIn_private = (double)e.NewValue;
        }

        protected double ValidRangeIn_private
        {
            set { m_validRangeIn = value; }
        }
        #endregion // ValidRangeIn Property

        #region ValidRangeOut Property

        /// <summary>
        /// Upper clamp bound. As with the lower bound, a change takes effect only at the next
        /// position update.
        /// </summary>
        private double m_validRangeOut;

        public double ValidRangeOut
        {
            get { return (double)GetValue(ValidRangeOutProperty); }
            set { SetValue(ValidRangeOutProperty, value); }
        }

        public static void ValidRangeOutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFSlider slider = d as DFSlider;
            if (slider != null)
                slider.ValidRangeOut_private = (double)e.NewValue;
        }

        protected double ValidRangeOut_private
        {
            set { m_validRangeOut = value; }
        }
        #endregion // ValidRangeOut Property

        #region KeepOffsetWhileDraggingThumb Property

        /// <summary>
        /// Read only when the active region is pressed.
        /// </summary>
        private bool m_keepOffsetWhileDraggingThumb;

        public bool KeepOffsetWhileDraggingThumb
        {
            get { return (bool)GetValue(KeepOffsetWhileDraggingThumbProperty); }
            set { SetValue(KeepOffsetWhileDraggingThumbProperty, value); }
        }

        public static void KeepOffsetWhileDraggingThumbPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFSlider slider = d as DFSlider;
            if (slider != null)
                slider.KeepOffsetWhileDraggingThumb_private = (bool)e.NewValue;
        }

        protected bool KeepOffsetWhileDraggingThumb_private
        {
            set { m_keepOffsetWhileDraggingThumb = value; }
        }
        #endregion // KeepOffsetWhileDraggingThumb Property

    }
}
