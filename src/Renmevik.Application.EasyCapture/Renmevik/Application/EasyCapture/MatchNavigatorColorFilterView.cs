/*
 * Shows one MatchNavigatorColorButton for each entry of the shared color tag table and lets the
 * user toggle the color bits of a view model's filter mask. A change notification from the bound
 * IFilterStatsAndSearchViewModel flows through ViewModelToView, which recomputes button visibility
 * from the full stats, then selection and enabled state from the filtered stats, and then lays the
 * buttons out. A button click computes a new mask and hands it back to the view model later
 * through the dispatcher, while a flag suppresses the echoed FilterMask notification. The view
 * model must be assigned before the view gets a size, and RegisterUIEventHandlers(true) must be
 * called for clicks to have any effect.
 */
using System;

using Android.Widget;
using Android.Util;
using Android.Runtime;
using Android.Content;
using Android.Views;

using Renmevik.Common;
using Renmevik.Control.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Tagger;
using Android.Graphics;
using System.ComponentModel;

using ColorAndroid = Android.Graphics.Color;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// This control displays the different filter buttons for all the different colors
    /// that exist inside a session and toggles each of them
    /// </summary>
    public class MatchNavigatorColorFilterView : LinearLayout
    {
        public MatchNavigatorColorFilterView(Context context) : base(context)
        {
            Initialize(context);
        }

        public MatchNavigatorColorFilterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public MatchNavigatorColorFilterView (Context context, IAttributeSet attrs, int defStyle)
            : base (context, attrs, defStyle)
        {
            Initialize(context);
        }

        protected MatchNavigatorColorFilterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        /// <summary>
        /// Button i takes its tag from g_colorTags[i] and its flag from g_colorFlags[i], so both
        /// tables must hold at least as many entries as m_colorButtons. The undefined tag gets
        /// DarkBackgroundColor as its circle color; every other tag gets the style's standard
        /// color, rebuilt as an Android RGB color.
        /// </summary>
        void Initialize(Context context)
        {
            // Setup color buttons
            for ( int i = 0; i < m_colorButtons.Length; ++i )
            {
                var colorTag = g_colorTags[i];
                var color = this.DarkBackgroundColor();
                if (colorTag != ColorTag.ColorUndefined)
                {
                    var colorTemp = g_style.GetStyleStandardColor(colorTag);
                    color = ColorAndroid.Rgb((int)colorTemp.Red, (int)colorTemp.Green, (int)colorTemp.Blue);
                }

                var colorButton = new MatchNavigatorColorButton(base.Context, color, g_colorTags[i], g_colorFlags[i]);
                colorButton.SetBackgroundColor(this.BackgroundColor());
                m_colorButtons[i] = colorButton;
                AddView(colorButton);
            }
        }

        public IFilterStatsAndSearchViewModel FilterStatsAndSearchViewModel
        {
            get { return m_filterStatsAndSearchViewModel; }
            // Detaches the handler from the previous view model before switching, so that model no
            // longer drives this view; assigning null leaves the view unbound. Assigning a model
            // does not refresh the buttons by itself; they update on the next qualifying property
            // change.
            set
            {
                if (m_filterStatsAndSearchViewModel != null)
                {
                    m_filterStatsAndSearchViewModel.PropertyChanged -= FilterStatsAndSearchViewModel_PropertyChanged;
                }

                m_filterStatsAndSearchViewModel = value;

                if (m_filterStatsAndSearchViewModel != null)
                {
                    m_filterStatsAndSearchViewModel.PropertyChanged += FilterStatsAndSearchViewModel_PropertyChanged;
                }
            }
        }

        /// <param name="register">If set to <c>true</c> register.</param>
        public void RegisterUIEventHandlers (bool register)
        {
            // C# events accept duplicate subscriptions, so calling this with true twice makes each
            // click run ColorButton_Clicked twice; calls should be paired true and false.
            if (register)
            {
                for (int i = 0; i < m_colorButtons.Length; i++)
                {
                    m_colorButtons[i].Clicked += ColorButton_Clicked;
                }
            }
            else
            {
                for (int i = 0; i < m_colorButtons.Length; i++)
                {
                    m_colorButtons[i].Clicked -= ColorButton_Clicked;
                }
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            // Reads m_filterStatsAndSearchViewModel without a null check, so a size change before
            // the view model is assigned throws.
            DoLayoutSubviews(w, h);
        }

        private void DoLayoutSubviews(int width, int height)
        {
            var colorStats = m_filterStatsAndSearchViewModel.FullStats.ColorTagMap;
            int colorCount = colorStats.Count;
            // Counts the colors present in the full stats, leaving out the undefined color unless
            // it is used for filtering. For example, width 600 with five tags including undefined,
            // not used, gives a count of 4 and a slot of 150; at height 100 each visible button
            // becomes 100 wide and 100 tall. With no colors the width is 0.
            if (!m_filterStatsAndSearchViewModel.UseUndefinedColorForFiltering && colorStats.ContainsKey(ColorTag.ColorUndefined))
            {
                --colorCount;
            }
            int diameter = colorCount > 0 ? width / colorCount : 0;
            
            int viewHeight = height;
            int buttonDiameter = System.Math.Min(viewHeight, diameter);

            for ( int i = 0; i < m_colorButtons.Length; i++ )
            {
                var colorButton = m_colorButtons[i];
                if (colorButton.IsVisible)
                {
                    colorButton.LayoutParameters = new LayoutParams(buttonDiameter, viewHeight);
                    colorButton.Visibility = ViewStates.Visible;
                    colorButton.Invalidate();
                }
                else
                {
                    // Hidden buttons are shrunk to 0 by 0 and set to Gone, so they take no room in
                    // the LinearLayout.
                    colorButton.LayoutParameters = new LayoutParams(0, 0);
                    colorButton.Visibility = ViewStates.Gone;
                    colorButton.Invalidate();                
                }
            }

            // RequestLayout is queued through the dispatcher rather than called directly, so it
            // runs after the current call, which may be OnSizeChanged, has returned.
            Renmevik.Common.ExtendedDispatcher.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                RequestLayout();
            }));
        }

        private void UpdateColorButtonVisibilities()
        {
            var colorStats = m_filterStatsAndSearchViewModel.FullStats.ColorTagMap;

            // The early return depends only on the mask derived from the full stats. Visibility is
            // therefore recomputed only when that mask differs from the cached m_fullColorMask,
            // not when HasColorFiltering or UseUndefinedColorForFiltering change alone.
            if (FilterStatsViewModel.GetColorMaskFromColorTagMap (colorStats) == m_fullColorMask)
            {
                // No need to update visibilities
                return;
            }

            // A button is shown only when color filtering is on, the undefined color is allowed
            // where it applies, and its tag is present in the full stats. The cache is rebuilt as
            // the OR of the shown buttons' flags.
            m_fullColorMask = FilterMask.None;
            for ( int i = 0; i < m_colorButtons.Length; ++i )
            {
                var colorButton = m_colorButtons[i];

                if (!m_filterStatsAndSearchViewModel.HasColorFiltering)
                {
                    colorButton.IsVisible = false;
                }
                else if (colorButton.ColorTag == ColorTag.ColorUndefined && !m_filterStatsAndSearchViewModel.UseUndefinedColorForFiltering)
                {
                    colorButton.IsVisible = false;
                }
                else if (colorStats.ContainsKey(colorButton.ColorTag))
                {
                    colorButton.IsVisible = true;
                    m_fullColorMask |= colorButton.ColorFlag;
                }
                else
                {
                    colorButton.IsVisible = false;
                }
            }
        }

        private void ViewModelToView()
        {
            if (m_filterStatsAndSearchViewModel == null)
            {
                return;
            }

            UpdateColorButtonVisibilities();

            var colorStats = m_filterStatsAndSearchViewModel.FilteredStats.ColorTagMap;
            // A mask with every color bit set means no color is singled out, so it is treated as
            // None and no button appears selected.
            var colorMask = m_filterStatsAndSearchViewModel.FilterMask & FilterMask.AllColor;
            if ( colorMask == FilterMask.AllColor )
            {
                colorMask = FilterMask.None;
            }

            for ( int i = 0; i < m_colorButtons.Length; ++i )
            {
                var colorButton = m_colorButtons[i];

                if (colorButton.IsVisible)
                {
                    colorButton.IsSelected = (colorMask & colorButton.ColorFlag) != 0;
                    // Enabled means the color still occurs in the filtered stats; a button
                    // disabled this way stays visible but its circle is drawn at half size.
                    colorButton.IsEnabled = colorStats.ContainsKey(colorButton.ColorTag);
                }
                else
                {
                    colorButton.IsEnabled = false;
                }
            }

            DoLayoutSubviews(Width, Height);
        }

        #region EVENT HANDLERS
        /// <summary>
        /// Every branch refreshes only while the search is expanded. SectorCount also requires a
        /// non-negative count, and FilterMask changes are skipped while this view is applying its
        /// own mask. Other property names are ignored.
        /// </summary>
        void FilterStatsAndSearchViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsSearchExpanded"))
            {
                if (m_filterStatsAndSearchViewModel.IsSearchExpanded)
                {
                    ViewModelToView();
                }
            }
            else if (BindableObject.IsProperty(sender, e, "SectorCount"))
            {
                if (m_filterStatsAndSearchViewModel.IsSearchExpanded && m_filterStatsAndSearchViewModel.SectorCount >= 0)
                {
                    ViewModelToView();
                }
            }
            else if (BindableObject.IsProperty(sender, e, "IsReady"))
            {
                if (m_filterStatsAndSearchViewModel.IsSearchExpanded)
                {
                    ViewModelToView();
                }
            }
            else if (BindableObject.IsProperty(sender, e, "FilterMask"))
            {
                if (!m_ignoreFilterMaskChanged)
                {
                    if (m_filterStatsAndSearchViewModel.IsSearchExpanded)
                    {
                        ViewModelToView();
                    }
                }
            }
        }

        /// <summary>
        /// Toggles this button's flag within the current color selection. For example, starting
        /// from AllColor the selection counts as None, and a click on red gives red alone, shown as
        /// selected. Clicking red again gives None, which becomes AllColor again, and the button is
        /// deselected. Non-color bits of the full mask are kept unchanged.
        /// </summary>
        void ColorButton_Clicked(MatchNavigatorColorButton colorButton)
        {
            var fullMask = m_filterStatsAndSearchViewModel.FilterMask;
            var colorMask = fullMask & FilterMask.AllColor;
            if (colorMask == FilterMask.AllColor)
            {
                colorMask = FilterMask.None;
            }

            var colorFlag = colorButton.ColorFlag;
            var newColorMask = colorMask ^ colorFlag;
            if (newColorMask == FilterMask.None)
            {
                newColorMask = FilterMask.AllColor;
            }

            var newFullMask = fullMask & unchecked(~FilterMask.AllColor);
            var newFilterMask = newFullMask | newColorMask;

            // The button is updated at once for immediate feedback, because the resulting
            // FilterMask notification is meant to be skipped.
            colorButton.IsSelected = newColorMask != FilterMask.AllColor && (newColorMask & colorFlag) != 0;
            var newFilterMaskLocal = newFilterMask;
            Renmevik.Common.ExtendedDispatcher.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // The flag is set only around SetFilterMask, so a FilterMask notification raised
                // synchronously inside that call skips ViewModelToView. Notifications raised after
                // it returns are handled normally.
                m_ignoreFilterMaskChanged = true;
                m_filterStatsAndSearchViewModel.SetFilterMask(newFilterMaskLocal);
                m_ignoreFilterMaskChanged = false;
            }));
        }
        #endregion

        #region PRIVATE MEMBERS
        private static Style g_style = Style.DefaultStyle;
        /// <summary>
        /// Parallel tables indexed by button position: entry i gives the tag and the filter flag of
        /// button i.
        /// </summary>
        static ColorTag[] g_colorTags = FilterStatsViewModel.g_colorTags;
        static FilterMask[] g_colorFlags = FilterStatsViewModel.g_colorFlags;

        IFilterStatsAndSearchViewModel m_filterStatsAndSearchViewModel;
        bool m_ignoreFilterMaskChanged;
        /// <summary>
        /// Sized from the tag table and filled by Initialize. The JNI constructor does not call
        /// Initialize, so every entry stays null there.
        /// </summary>
        MatchNavigatorColorButton[] m_colorButtons = new MatchNavigatorColorButton[FilterStatsViewModel.g_colorTags.Length];
        /// <summary>
        /// Cache of the color flags of the visible buttons. It starts as All, so a first refresh
        /// recomputes visibility unless the stats mask equals All.
        /// </summary>
        FilterMask m_fullColorMask = FilterMask.All;
                        
        #endregion
    }
}
