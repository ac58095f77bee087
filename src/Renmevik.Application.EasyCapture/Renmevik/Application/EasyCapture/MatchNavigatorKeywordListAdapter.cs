/*
 * Feeds a keyword list to an Android list, one MatchNavigatorKeywordView per keyword. Positions
 * index straight into the list, and recycled cells are reused by setting their index and keyword.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content.Res;
using Java.Lang;

namespace Renmevik.Application.EasyCapture
{
    public class MatchNavigatorKeywordListAdapter : BaseAdapter
    {
        public MatchNavigatorKeywordListAdapter()
        {
        }

        public Renmevik.Library.Base.KeywordList KeywordList
        {
            get { return m_keywordList; }
            set { m_keywordList = value; }
        }

        private Renmevik.Library.Base.Keyword GetKeyword(int position)
        {
            // Returns null for a missing list, an out-of-range position, or a null entry.
            if (m_keywordList == null || position < 0 || position >= m_keywordList.Count)
            {
                return null;
            }
            return (Renmevik.Library.Base.Keyword)m_keywordList[position];
        }

        public override int Count
        {
            get
            {
                if (m_keywordList == null)
                {
                    return 0;
                }
				return m_keywordList.Count;
            }
        }

        /// <summary>
        /// The item handed out is the boxed position, not the keyword, so callers map it back
        /// through KeywordList.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return new Java.Lang.Integer(position);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// A single view type means any recycled convertView is a MatchNavigatorKeywordView, which
        /// the cast in GetView relies on.
        /// </summary>
        public override int ViewTypeCount
        {
            get
            {
                return 1;
            }
        }

        public override int GetItemViewType(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            MatchNavigatorKeywordView view = (MatchNavigatorKeywordView)convertView;

			Renmevik.Library.Base.Keyword kw = GetKeyword(position);
			System.Console.WriteLine(">>>>>>>>>>>>>> GetView({0}) pi={1} viewId={2} index={3} view={4}", position, kw, (view != null) ? view.InternalId.ToString() : "NA", (view != null) ? view.Index.ToString() : "NA", (view != null) ? view.GetType().ToString() : "null");

            if (view == null)
            {
                view = new MatchNavigatorKeywordView(parent.Context);
            }
            view.Index = position;
            // A null keyword raises an exception rather than showing an empty cell, so shrinking
            // KeywordList after Count was read makes GetView throw.
            if (kw != null)
            {
                view.Keyword = kw;

            }
            else
            {
                throw new System.Exception("MatchNavigatorAdapter.GetView: keyword == null");
            }
            return view;
        }

        private Renmevik.Library.Base.KeywordList m_keywordList = null;
    }
}
