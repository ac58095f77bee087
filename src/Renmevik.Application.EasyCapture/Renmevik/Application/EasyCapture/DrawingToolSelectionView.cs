/*
 * Shows the drawing tools of a drawing view model as image buttons in a fixed grid and reports a
 * tapped tool through DrawingToolSelected. Setting DrawingViewModel subscribes to its property
 * changes and builds the buttons through UpdateView, which runs again whenever DrawingTools
 * changes. The buttons come from a pool of eleven that is created once. RegisterUIEventHandlers
 * therefore only reaches them after a view model has been set. OnLayout and Size use the same
 * column formula and give the last tool its own full-width bottom row.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.ViewModel.Tagger;
using Renmevik.Common;
using System.ComponentModel;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// This view shows all drawing tools
    /// </summary>
    public class DrawingToolSelectionView : FrameLayout
    {
        IDrawingViewModel m_drawingViewModel;
        /// <summary>
        /// Snapshot of the view model's tools taken by UpdateView. Pooled button i always shows and
        /// reports entry i.
        /// </summary>
        List<IDrawingTool> m_drawingTools = new List<IDrawingTool>();
        int m_rowCount = 0;
        /// <summary>
        /// Size of the button pool. UpdateView throws for longer tool lists.
        /// </summary>
        const int m_maxDrawingToolCount = 11;
        List<ImageButton> m_buttons;

        /// <summary>
        /// Raised from Button_Click with the tool whose button was tapped.
        /// </summary>
        public event DrawingToolSelectedHandler DrawingToolSelected;

        #region Constructors

        public DrawingToolSelectionView(Context context) : base(context)
        {
            Initialize();
        }

        public DrawingToolSelectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public DrawingToolSelectionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        protected DrawingToolSelectionView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void Initialize()
        {
            // Default of four rows, set by the context constructors. The last row is kept for the
            // final tool.
            m_rowCount = 4;
        }

        #endregion

        #region Public members

        public IDrawingViewModel DrawingViewModel
        {
            set
            {
                // Detach from the previous model first so a replaced model no longer triggers
                // UpdateView on this view.
                if (m_drawingViewModel != null) m_drawingViewModel.PropertyChanged -= DrawingViewModel_PropertyChanged;
                m_drawingViewModel = value;
                if (m_drawingViewModel != null)
                {
                    m_drawingViewModel.PropertyChanged += DrawingViewModel_PropertyChanged;
                    // Only a non-null model rebuilds the buttons. Setting null leaves the current
                    // buttons in place.
                    UpdateView();
                }
            }
            get { return m_drawingViewModel; }
        }

        /// <summary>
        /// The number of rows of tools to display
        /// </summary>
        public int RowCount
        {
            get { return m_rowCount; }
            set
            {
                // Read by OnLayout and Size to derive the column count.
                m_rowCount = value;
                Invalidate();
            }
        }

        public void RegisterUIEventHandlers(bool register)
        {
            // m_buttons stays null until UpdateView first runs, so an earlier call attaches
            // nothing. C# events add a handler once per registration, so calls should alternate
            // between true and false.
            if (m_buttons != null)
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    ImageButton button = m_buttons[i];
                    if (register)
                        button.Click += Button_Click;
                    else button.Click -= Button_Click;
                }
            }
        }

        void Button_Click(object sender, EventArgs e)
        {
            if (m_buttons != null)
            {
                for (int i = 0; i < m_buttons.Count; i++)
                {
                    ImageButton button = m_buttons[i];
                    // A button's index in the pool matches its tool's index in m_drawingTools,
                    // because UpdateView adds them in the same order.
                    if (sender == button)
                    {
                        if (DrawingToolSelected != null)
                        {
                            //NB we use the latest drawing tool cache to consistency in the event that the cached view model has not yet been updated
                            DrawingToolSelected(m_drawingTools[i]);
                        }
                        return;
                    }
                }
            }
        }

        private void UpdateView()
        {
            List<IDrawingTool> drawingTools = new List<IDrawingTool>(m_drawingViewModel.DrawingTools);
            // The rebuild is skipped when the tool count is unchanged. In that case the previous
            // snapshot and icons stay as they are.
            if (drawingTools.Count == m_drawingTools.Count) return; 

            // The pool has no button for tools beyond the eleventh.
            if (drawingTools.Count > m_maxDrawingToolCount)
                throw new NotImplementedException();

			int buttonWidth = UIHelper.PointsToPixels(Context, 50);
			int buttonHeight = UIHelper.PointsToPixels(Context, 50);

            m_drawingTools.Clear();
            m_drawingTools.AddRange(drawingTools);

            // Each pooled button gets a fixed height of 50 points and wraps its width. It is
            // reused on every later rebuild.
            if (m_buttons == null)
            {
                m_buttons = new List<ImageButton>();
                for (int i = 0; i < m_maxDrawingToolCount; i++)
                {
                    ImageButton button = new ImageButton(Context);
                    button.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, buttonHeight);
                    button.SetScaleType(ImageView.ScaleType.FitXy);
                    button.SetAdjustViewBounds(true);
                    m_buttons.Add(button);
                }
            }

            // Clearing the children first means only the first m_drawingTools.Count pooled buttons
            // are attached.
            RemoveAllViews();
            for (int i = 0; i < m_drawingTools.Count; i++)
            {
                ImageButton button = m_buttons[i];
                // A tool type without a mapped icon gets a null drawable, so its button shows no
                // image.
                button.SetImageDrawable(GetDrawingToolIcon(this, m_drawingTools[i]));
                button.SetBackgroundColor(Color.Transparent);
                int padding = 4;
                button.SetPadding(padding, padding, padding, padding);
                AddView(button);
            }
            Invalidate();
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Columns needed to hold all tools but the last in the rows above the bottom one,
            // rounded up. For example, 11 tools and 4 rows give 10 / 3 = 3 with remainder 1, so 4
            // columns. With 4 tools, 3 / 3 = 1 with no remainder, so 1 column.
            int columnCount = System.Math.Max(1, (m_drawingTools.Count - 1) / (m_rowCount - 1) + ((((m_drawingTools.Count - 1) % (m_rowCount - 1)) == 0) ? 0 : 1));
			int buttonWidth = UIHelper.PointsToPixels(Context, 50);
			int buttonHeight = UIHelper.PointsToPixels(Context, 50);

            for (int i = 0; i < m_drawingTools.Count; i++)
            {
                // Tools fill the grid row by row. With 4 columns, tool 5 lands at column 1, row 1.
                int x = (i % columnCount) * buttonWidth;
                int y = (i / columnCount) * buttonHeight;

                // The last tool goes to the bottom row at x = 0 and spans all columns. Both button
                // dimensions are 50 points, so the width equals columnCount buttons.
                if (i == m_drawingTools.Count - 1)
                {
                    x = 0;
                    y = (m_rowCount - 1) * buttonHeight;
                    buttonWidth = columnCount * buttonHeight;
                }

                m_buttons[i].Layout(x, y, x + buttonWidth, y + buttonHeight);
            }
        }

        public Android.Graphics.Point Size
        {
            get
            {
                // With no tools there is no size, so OnMeasure keeps the base measurement.
                if (m_drawingTools == null || m_drawingTools.Count == 0) return null;

                // Same formula as OnLayout. For example, 11 tools and 4 rows give a grid of 4 by 4
                // buttons, which is 200 by 200 points.
                int columnCount = System.Math.Max(1, (m_drawingTools.Count - 1) / (m_rowCount - 1) + ((((m_drawingTools.Count - 1) % (m_rowCount - 1)) == 0) ? 0 : 1));
                return new Point(
                    (columnCount) * UIHelper.PointsToPixels(Context, 50),
                    m_rowCount * UIHelper.PointsToPixels(Context, 50));
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The base measurement is overwritten whenever Size has a value, so the view always
            // takes its grid size.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            if (Size != null)
            {
                Point p = Size;
                SetMeasuredDimension(p.X, p.Y);
            }
        }
        #endregion

        #region Event handling

        void DrawingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to DrawingTools rebuilds the buttons.
            if (BindableObject.IsProperty(sender, e, "DrawingTools"))
            {
                UpdateView();
            }

        }
        #endregion

        #region Static members
        /// <summary>
        /// Maps each known tool type to its drawable resource. Any other type returns null without
        /// loading a drawable.
        /// </summary>
        static public Android.Graphics.Drawables.Drawable GetDrawingToolIcon(View view, IDrawingTool dt)
        {
            int iconId = 0;
            if (dt is LineDrawingTool) iconId = Resource.Drawable.DrawLine;
            else if (dt is RectangleDrawingTool) iconId = Resource.Drawable.DrawRect;
            else if (dt is EllipseDrawingTool) iconId = Resource.Drawable.DrawEllipse;
            else if (dt is ScribbleDrawingTool) iconId = Resource.Drawable.DrawScribble;
            else if (dt is ArrowDrawingTool) iconId = Resource.Drawable.DrawArrow;
            else if (dt is AngleDrawingTool) iconId = Resource.Drawable.DrawAngle;
            else if (dt is SmartArrowDrawingTool) iconId = Resource.Drawable.DrawSmartArrow;
            else if (dt is TextDrawingTool) iconId = Resource.Drawable.DrawText;
            else if (dt is TimeCodeDrawingTool) iconId = Resource.Drawable.DrawTimecode;
            else if (dt is MeasureDrawingTool) iconId = Resource.Drawable.DrawMeasure;
            else if (dt is SelectionDrawingTool) iconId = Resource.Drawable.DrawSelect;
            else return null;

            return UIHelper.GetDrawable(view.Context, iconId);
        }

        static public string GetDrawingToolText(IDrawingTool dt)
        {
            // Fallback label for tool types not listed below.
            string str = "###";
            if (dt is LineDrawingTool) str = "line";
            else if (dt is RectangleDrawingTool) str = "rect";
            else if (dt is EllipseDrawingTool) str = "ellipse";
            else if (dt is ScribbleDrawingTool) str = "poly";
            else if (dt is ArrowDrawingTool) str = "arrow";
            else if (dt is AngleDrawingTool) str = "angle";
            else if (dt is SmartArrowDrawingTool) str = "smart";
            else if (dt is SmartSightDrawingTool) str = "smsgt";
            else if (dt is TextDrawingTool) str = "(text)";
            else if (dt is TimeCodeDrawingTool) str = "time";
            else if (dt is SelectionDrawingTool) str = "selection";

            return str;
        }
        #endregion
    }
}
