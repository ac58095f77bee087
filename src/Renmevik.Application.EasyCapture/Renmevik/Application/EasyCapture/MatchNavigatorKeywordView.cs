/*
 * Shows one keyword as two labels, the second-to-last element as category and the last as value,
 * in a cell whose height is capped. Setting Keyword re-renders only when the reference changes.
 * Detaching sets it to null, so a reused cell repaints even when given the same keyword again.
 */
using System;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Transitions;
using Android.Runtime;

namespace Renmevik.Application.EasyCapture
{
    public class MatchNavigatorKeywordView : FrameLayout
    {
		public MatchNavigatorKeywordView(Context context) : base(context)
		{
			m_id = g_nextId++;
			Initialize(context);
		}
		protected MatchNavigatorKeywordView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnDetachedFromWindow()
        {
            this.Keyword = null;
            base.OnDetachedFromWindow();
        }

		private void Initialize(Context context)
		{
			// Inflated without a parent and added by hand, so this FrameLayout is the only root of
			// the cell content.
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.MatchNavigatorKeywordValueCell, null, false);
            this.AddView(view);

			m_categoryLabel = view.FindViewById<TextView>(Resource.Id.MatchNavigatorKeywordValueCell_CategoryLabel);
			m_valueLabel = view.FindViewById<TextView>(Resource.Id.MatchNavigatorKeywordValueCell_ValueLabel);
		}

		public int Index
		{
			get { return m_index; }
			set { m_index = value; }
		}

        public int InternalId
        {
            get { return m_id; }
        }

		public Renmevik.Library.Base.Keyword Keyword
		{
			get { return m_keyword; }
            set
            {
				// This is a reference comparison, so reassigning the same keyword does not refresh
				// the labels.
				if (value == m_keyword)
					return;

				m_keyword = value;
				ViewModelToView();
			}
        }

        private void ViewModelToView()
        {
            // A null keyword leaves the labels showing their previous text.
            if (m_keyword == null)
            {
                return;
            }
            
            // For a keyword with elements A, B, C the category reads B and the value reads C. With
            // one element the category is empty.
            m_categoryLabel.Text = (m_keyword.Count >= 2) ? m_keyword[m_keyword.Count - 2] : String.Empty;
            m_valueLabel.Text = (m_keyword.Count >= 1) ? m_keyword[m_keyword.Count - 1] : String.Empty;
        }

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// The incoming height spec is replaced: height may be at most MAX_HEIGHT points
			// converted to pixels, whatever the parent offered.
			heightMeasureSpec = MeasureSpec.MakeMeasureSpec((int)UIHelper.PointsToPixels(this.Context, MatchNavigatorKeywordView.MAX_HEIGHT), MeasureSpecMode.AtMost);
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		/// <summary>
		/// Public and writable, so changing it alters the cap for every cell measured afterwards.
		/// </summary>
		public static int MAX_HEIGHT = 42;

        private Renmevik.Library.Base.Keyword m_keyword = null;
		private int m_index = 0;

		private TextView m_categoryLabel = null;
        private TextView m_valueLabel = null;

        private int m_id;

        private static int g_nextId = 0;
    }
}
