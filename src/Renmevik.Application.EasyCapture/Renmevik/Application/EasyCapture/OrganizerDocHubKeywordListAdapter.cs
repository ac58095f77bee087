/*
 * Feeds a KeywordList to a list as OrganizerDocHubKeywordView rows. It reuses a recycled row when
 * the list hands one back, replacing only its index and keyword. Every row is disabled, so the
 * list shows keywords but raises no item clicks, and a null list yields zero rows.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Widget;

using Renmevik.Library.Base;

namespace Renmevik.Application.EasyCapture
{
    class OrganizerDocHubKeywordListAdapter : BaseAdapter
    {
        KeywordList m_keywordList;

        public OrganizerDocHubKeywordListAdapter ()
        {
        }

        public KeywordList KeywordList
        {
            get
            {
                return m_keywordList;
            }
            set
            {
                m_keywordList = value;
            }
        }

        Keyword GetKeyword(int position)
        {
            // Returns null for a missing list or for an index outside 0 to Count-1, which GetView
            // turns into an exception.
            if ((m_keywordList == null) || (position < 0) || (position >= m_keywordList.Count)) {
                return null;
            }
            return m_keywordList[position];
        }

        public override int Count
        {
            get
            {
                if (m_keywordList == null) {
                    return 0;
                }
                return (m_keywordList.Count);
            }
        }

        public override Java.Lang.Object GetItem (int position)
        {
            return (Java.Lang.Object)position;
        }

        public override long GetItemId (int position)
        {
            return position;
        }

        /// <summary>
        /// With a single view type, every recycled row comes back as the same kind of view, which
        /// is what lets GetView cast convertView straight to OrganizerDocHubKeywordView.
        /// </summary>
        public override int ViewTypeCount
        {
            get
            {
                return 1;
            }
        }

        public override int GetItemViewType (int position)
        {
            return 0;
        }

        /// <summary>
        /// Rows are for display only: a disabled row takes no taps or selection.
        /// </summary>
        public override bool IsEnabled (int position)
        {
            return false;
        }

        public override bool AreAllItemsEnabled()
        {
            return false;
        }


        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            var view = (OrganizerDocHubKeywordView)convertView;
            var pi = GetKeyword(position);

            // Logs each call with the recycled row's InternalId and previous Index, or NA for both
            // when no row is recycled.
            Console.WriteLine (">>>>>>>>>>>>>> GetView({0}) pi={1} viewId={2} index={3} view={4}", position, pi,
                                (view != null) ? view.InternalId.ToString() : "NA", (view != null) ? view.Index.ToString() : "NA",
                                (view != null) ? view.GetType().ToString() : "null" );

            if (view == null) {
                view = new OrganizerDocHubKeywordView (parent.Context);
            }

            view.Index = position;
            if (pi != null) {
                view.Keyword = pi;
            } else {
                // Reached when the list asks for a position outside the keyword list, for example
                // if KeywordList is replaced by a shorter one while the list still shows old
                // positions.
                throw new Exception ("RemoteContentDocHubKeywordListAdapter.GetView: keyword == null");
            }
            return view;
        }
    }
}
