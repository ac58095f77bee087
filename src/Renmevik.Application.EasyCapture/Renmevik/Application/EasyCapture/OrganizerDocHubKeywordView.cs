/*
 * Shows one keyword as two labels inside a frame that wraps an inflated list-item layout.
 * Assigning Keyword renders it: every element but the last, joined with dots, goes to the category
 * label, and the last element goes to the value label. A keyword of A, B, C therefore shows
 * category A.B and value C. Index and InternalId only record the row's position and creation order
 * for the adapter's use.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Library.Base;

namespace Renmevik.Application.EasyCapture
{
    class OrganizerDocHubKeywordView : FrameLayout
    {
        private Keyword m_keyword ;
        private int m_index ;
        private TextView m_categoryLabel ;
        private TextView m_valueLabel ;
        /// <summary>
        /// Shared counter starting at 0; each view built from a Context takes the next number as
        /// its InternalId.
        /// </summary>
        private static int g_nextId ;
        private int m_id;

        public OrganizerDocHubKeywordView (Context context) : base (context)
        {
            m_id = g_nextId ++ ;
            Initialize (context);
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java view; Initialize is not run here, so the
        /// labels stay null.
        /// </summary>
        protected OrganizerDocHubKeywordView (System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        protected override void OnDetachedFromWindow ()
        {
            // Drops the keyword reference when the row leaves the window; the labels keep their
            // old text because rendering skips a null keyword.
            Keyword = null;
            base.OnDetachedFromWindow ();
        }

        void Initialize (Context context)
        {
            var view = LayoutInflater.From (context).Inflate (Resource.Layout.OrganizerDocHubListItem, null, false);

            AddView (view);

            m_categoryLabel = view.FindViewById<TextView> (Resource.Id.categoryName);
            m_valueLabel = view.FindViewById<TextView> (Resource.Id.categoryValue);
        }

        public int Index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }

        public int InternalId
        {
            get
            {
                return m_id;
            }
        }

        public Keyword Keyword
        {
            get
            {
                return m_keyword ;
            }

            set
            {
                // The == test skips re-rendering when the same keyword is assigned again, as when
                // a recycled row is given back its own keyword.
                if (value == m_keyword) {
                    return ;
                }

                m_keyword = value ;
                ViewModelToView ();
            }
        }
        void ViewModelToView ()
        {
            if (m_keyword == null) {
                return ;
            }

            m_categoryLabel.Text = string.Empty ;
            // With one element the category stays empty and the value shows that element; with no
            // elements both labels are empty.
            if (m_keyword.Count >= 2) {
                for (int i = 0; i < m_keyword.Count - 1 ; i++) {
                    m_categoryLabel.Text += m_keyword [i] ;
                    // Adds a dot after every element except the last one appended, which sits at
                    // index Count-2.
                    if (i < (m_keyword.Count - 2)) {
                        m_categoryLabel.Text += "." ;
                    }
                }
            }
            m_valueLabel.Text = (m_keyword.Count >= 1) ? m_keyword [m_keyword.Count - 1] : string.Empty ;
        }

    }
}
