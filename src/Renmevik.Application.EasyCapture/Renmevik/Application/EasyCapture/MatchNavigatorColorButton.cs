/*
 * Draws a color filter button: a full background fill chosen by its selection state, with a
 * centred circle in the color it was built with. The circle shrinks when the button is disabled.
 * The parent filter view sets IsSelected, IsVisible and IsEnabled, each of which repaints the
 * button, and listens to Clicked, which fires on every touch release. Only the four-argument
 * constructor sets the color, tag and flag; the other constructors leave them at their default
 * values.
 */
using System;

using Android.Widget;
using Android.Util;
using Android.Runtime;
using Android.Content;
using Android.Graphics;
using Android.Views;

using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Tagger;
using Renmevik.Model.Presenter;
using Renmevik.Control.Presenter;

using ColorAndroid = Android.Graphics.Color;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// This is the color filter buttonwhich allows the user to filter the
    /// list of annoations shown in the ui.
    /// </summary>
    public class MatchNavigatorColorButton : FrameLayout
    {
        /// <summary>
        /// Stores the circle color, plus the tag and filter flag that the parent reads back through
        /// ColorTag and ColorFlag to decide visibility and to toggle bits of the filter mask.
        /// </summary>
        public MatchNavigatorColorButton(Context context, ColorAndroid color, ColorTag colorTag, FilterMask colorFlag) : base(context)
        {
            m_color = color;
            m_colorTag = colorTag;
            m_colorFlag = colorFlag;
        }

        public MatchNavigatorColorButton(Context context) : base(context)
        {

        }
        public MatchNavigatorColorButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }
        public MatchNavigatorColorButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {

        }
        protected MatchNavigatorColorButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <param name="register">If set to <c>true</c> register.</param>
        public void RegisterUIEventHandlers(bool register)
        {

        }

        /// <summary>
        /// Each setter calls Invalidate so that Draw runs again with the new state; none of them
        /// checks whether the value actually changed.
        /// </summary>
        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Draw never reads this flag; it is only stored and repainted here, and the parent layout
        /// reads it to size the button or collapse it to Gone.
        /// </summary>
        public bool IsVisible
        {
            get { return m_isVisible; }
            set
            {
                m_isVisible = value;
                Invalidate();
            }
        }

        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set
            {
                m_isEnabled = value;
                Invalidate();
            }
        }

        public ColorTag ColorTag
        {
            get { return m_colorTag; }
        }

        public FilterMask ColorFlag
        {
            get { return m_colorFlag; }
        }

        /// <summary>
        /// Returns true for every action so this view keeps receiving the gesture through to Up.
        /// Clicked is raised on Up wherever the finger is released, and the button itself is passed
        /// as the argument.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                if (Clicked != null)
                {
                    Clicked(this);
                }
            }

            return true;
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // Keep track of the current canvas position
            canvas.Save();

            // Fill the background
            if (  IsSelected )
            {
                // The fill covers the whole canvas before the circle is painted on top, so the
                // selection state shows as the button's background.
                canvas.DrawColor(this.SelectedForegroundColor()); 
            }
            else
            {
                canvas.DrawColor(this.BackgroundColor());
            }
           

            float width = Width;
            float height = Height;
            // The circle's radius is 30% of the shorter side and is halved when disabled. For
            // example, a 100 by 60 view gives a radius of 18, or 9 when disabled, centred at (50,
            // 30).
            float diamSquareSide = (float)(System.Math.Min(width, height) * 0.3);

            if ( !IsEnabled)
            {
                diamSquareSide *= 0.5f;
            }
            float centerX = Width * 0.50f;
            float centerY = Height * 0.50f;
            Paint paint = UIHelper.GetFillPaint(m_color);
            canvas.DrawCircle(centerX, centerY, diamSquareSide, paint);

            // Restore the canvases default tranformation matrix
            canvas.Restore();
        }

        #region PRIVATE MEMBERS

        /// <summary>
        /// Color of the circle, and the tag and flag that identify which color this button filters.
        /// They are set only by the four-argument constructor and have no setters.
        /// </summary>
        ColorAndroid m_color;
        ColorTag m_colorTag;
        FilterMask m_colorFlag;
        bool m_isVisible;
        bool m_isEnabled;
        bool m_isSelected;

        #endregion

        #region PUBLIC EVENT HANDLERS

        /// <summary>
        /// Raised from OnTouchEvent on touch release; the filter view subscribes to it and
        /// unsubscribes through its own RegisterUIEventHandlers.
        /// </summary>
        public event MatchNavigatorColorButtonClickedHandler Clicked;
        #endregion


    }
}
