/*
 * Feeds a display-only list of keywords to a list view, one RemoteContentDocHubKeywordView per
 * row. GetView reuses convertView when one is given, sets its Index and assigns the keyword at
 * that position. Every row reports itself as disabled, so rows show keywords but cannot be
 * selected or clicked. KeywordList can be replaced at any time, and both Count and GetKeyword
 * treat a null list as empty.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Renmevik.Library.Base;
using Java.Lang;

namespace Renmevik.Application.EasyCapture
{
#pragma warning disable CA1001 // Types that own disposable fields should be disposable
    class RemoteContentDocHubKeywordListAdapter : BaseAdapter
#pragma warning restore CA1001 // Types that own disposable fields should be disposable
    {
        KeywordList m_keywordList;

        public RemoteContentDocHubKeywordListAdapter() : base()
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

        private Keyword? GetKeyword(int position)
        {
            // A missing list or an out-of-range position returns null here instead of throwing;
            // GetView then turns that null into an exception.
            if (m_keywordList == null || position < 0 || position >= m_keywordList.Count)
                return null;
            return m_keywordList[position];
        }

        public override int Count
        {
            get
            {
                if (m_keywordList == null)
                    return 0;
                return m_keywordList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // The item is only the boxed position, not the keyword.
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int ViewTypeCount
        {
            get
            {
                // Because there is a single view type, any recycled convertView was produced by
                // this adapter, which is what makes the cast in GetView hold.
                return 1;
            }
        }

        public override int GetItemViewType(int position)
        {
            return 0;
        }

        public override bool IsEnabled(int position)
        {
            // Disabling every row suppresses selection highlight and click handling for the whole
            // list.
            return false;
        }

        public override bool AreAllItemsEnabled()
        {
            return false;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A null convertView casts to null, and that case is handled below by creating a new
            // view.
            var view = (RemoteContentDocHubKeywordView)convertView;

            var keyword = GetKeyword(position);

            // Writes the position and keyword to the console on every call; for a recycled view it
            // also writes the view's creation id and previous index.
            System.Console.WriteLine(">>>>>>>>>>>>>> GetView({0}) pi={1} viewId={2} index={3} view={4}",
                                            position,
                                            keyword,
                                            view != null ? view.InternalId.ToString() : "NA",
                                            view != null ? view.Index.ToString() : "NA",
                                            view != null ? view.GetType().ToString() : "null");

            if (view == null)
            {
                view = new RemoteContentDocHubKeywordView(parent.Context);
            }
            view.Index = position;
            if (keyword != null)
            {
                // The view's Keyword setter skips re-rendering when the same keyword object is
                // assigned again.
                view.Keyword = keyword;
            }
            else
            {
                throw new System.Exception("RemoteContentDocHubKeywordListAdapter.GetView: keyword == null");
            }

            return view;
        }

    }

}
