/*
 * Displays one keyword as two labels. All parts except the last are joined with dots to form the
 * category, and the last part is the value. Each instance takes a sequence number from a static
 * counter for diagnostics, and the adapter stores the row position in Index. When the view is
 * detached from the window, its keyword reference is cleared. The labels keep their old text until
 * the next keyword is assigned.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Renmevik.Library.Base;

namespace Renmevik.Application.EasyCapture
{
#pragma warning disable CA1001 // Types that own disposable fields should be disposable
    class RemoteContentDocHubKeywordView : FrameLayout
#pragma warning restore CA1001 // Types that own disposable fields should be disposable
    {
        Keyword m_keyword = null!;
        int m_index;

        TextView m_categoryLabel = null!;
        TextView m_valueLabel = null!;

        int m_id;
        private static int g_nextId;

        public RemoteContentDocHubKeywordView(Context context) : base(context)
        {
            // The first view created gets id 0, the next gets 1, and so on.
            m_id = g_nextId++;
            Initialize(context);
        }

        /// <summary>
        /// This runtime-wrapping constructor neither inflates the layout nor takes an id, so m_id
        /// stays 0.
        /// </summary>
        protected RemoteContentDocHubKeywordView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnDetachedFromWindow()
        {
            Keyword = null!;
            base.OnDetachedFromWindow();
        }

        private void Initialize(Context context)
        {
            // The layout is inflated without a parent and then added with AddView, which makes it
            // this frame's single child.
            var child = LayoutInflater.From(context)?.Inflate(Resource.Layout.remote_content_dochub_keyword, null, false);
            if (child != null)
            {
                AddView(child);
                m_categoryLabel = child.FindViewById<TextView>(Resource.Id.remote_content_keyword_category);
                m_valueLabel = child.FindViewById<TextView>(Resource.Id.remote_content_keyword_value);
            }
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
                return m_keyword;
            }
            set
            {
                // The comparison checks references. Assigning null skips rendering, because
                // ViewModelToView returns early.
                if (value == m_keyword)
                    return;

                m_keyword = value;
                ViewModelToView();
            }
        }

        private void ViewModelToView()
        {
            if (m_keyword == null)
                return;
            m_categoryLabel.Text = string.Empty;
#pragma warning disable CA1062 // Validate arguments of public methods
            // Example: with parts "a","b","c" (Count 3), the loop runs i=0 and i=1. The dot is
            // added only when i<1, which gives category "a.b" and value "c". One part gives an
            // empty category, and zero parts leave both labels empty.
            if(m_keyword.Count >= 2)
#pragma warning restore CA1062 // Validate arguments of public methods
            {
                for (var i = 0; i < (m_keyword.Count - 1); i++)
                {
                    m_categoryLabel.Text += m_keyword[i];
                    if( i < (m_keyword.Count - 2))
                        m_categoryLabel.Text += ".";
                }
            }
            m_valueLabel.Text = m_keyword.Count >= 1 ? m_keyword[m_keyword.Count - 1] : string.Empty; // The value itself
        }
    }
}
