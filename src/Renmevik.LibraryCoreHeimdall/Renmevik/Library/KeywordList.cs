/*
 * Stores a list of keywords in one database column and rebuilds it from that column, while
 * exposing the list as IList<IKeywordList>. Two backslashes separate keywords and one backslash
 * separates a keyword's components, so the keywords [a,b] and [c] become \\a\b\\c\\.
 * CreateFromDBColumn splits on the double separator and hands each piece to
 * Keyword.CreateFromMergedDBString, which reverses GenerateDBColumn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Renmevik.Library.Base;

namespace Renmevik.Library
{
    internal class KeywordList : Renmevik.Library.Base.KeywordList, IKeywordListList, IList<IKeywordList>
    {
        //Splitter used for concatenation in order to save to db
        private static readonly string[] SPLITTER = new string[] { "\\\\" };

        public KeywordList()
            : base(DocumentFactory.Instance)
        {
        }

        #region IEnumerable and IList
        // We need to expose the elements without strong typing
        IEnumerator<IKeywordList> IEnumerable<IKeywordList>.GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                // Every stored element must also implement IKeywordList, or this cast throws when
                // enumeration reaches it.
                yield return (IKeywordList)this[i];
            }
        }

        void ICollection<IKeywordList>.Add(IKeywordList item)
        {
            // Items must derive from the base Keyword type, or the cast throws
            // InvalidCastException.
            base.Add((Renmevik.Library.Base.Keyword)item);
        }

        void ICollection<IKeywordList>.Clear()
        {
            base.Clear();
        }

        bool ICollection<IKeywordList>.Contains(IKeywordList item)
        {
            return base.Contains((Renmevik.Library.Base.Keyword) item);
        }

        void ICollection<IKeywordList>.CopyTo(IKeywordList[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
            {
                // There is no bounds check, so an array that is too short throws partway through,
                // after the earlier items have been written.
                array[arrayIndex + i] = (IKeywordList)this[i];
            }
        }

        int ICollection<IKeywordList>.Count
        {
            get { return base.Count; }
        }

        bool ICollection<IKeywordList>.IsReadOnly
        {
            get { return base.IsReadOnly; }
        }

        bool ICollection<IKeywordList>.Remove(IKeywordList item)
        {
            return base.Remove((Renmevik.Library.Base.Keyword) item);
        }

        int IList<IKeywordList>.IndexOf(IKeywordList item)
        {
            return base.IndexOf((Renmevik.Library.Base.Keyword) item);
        }

        void IList<IKeywordList>.Insert(int index, IKeywordList item)
        {
            base.Insert(index, (Renmevik.Library.Base.Keyword) item);
        }

        void IList<IKeywordList>.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        IKeywordList IList<IKeywordList>.this[int index]
        {
            get
            {
                return (IKeywordList)base[index];
            }
            set
            {
                base[index] = (Renmevik.Library.Base.Keyword) value;
            }
        }

        #endregion

        #region Database 

        // constructor from db
        internal void CreateFromDBColumn(string flatKeywords)
        {
            Clear();

            // An empty or null column gives an empty list, which matches GenerateDBColumn
            // returning null for a list with nothing to store.
            if (String.IsNullOrEmpty(flatKeywords))
                return;

            // RemoveEmptyEntries drops the empty pieces produced by the leading and trailing
            // double separators. For example, \\a\b\\c\\ splits into "a\b" and "c".
            string[] mergedKeywordString = flatKeywords.Split(SPLITTER, StringSplitOptions.RemoveEmptyEntries);

            foreach (string keywordString in mergedKeywordString)
            {
                Keyword tmpKeyword = new Keyword();
                tmpKeyword.CreateFromMergedDBString(keywordString);
                this.Add(tmpKeyword);
            }
        }
        /// <summary>
        /// Uses the same parsing as CreateFromDBColumn, but fills a caller-supplied base list with
        /// base Keyword instances.
        /// </summary>
        internal static void CreateBaseFromDBColumn(Renmevik.Library.Base.KeywordList keyList, string flatKeywords)
        {
            keyList.Clear();

            if (String.IsNullOrEmpty(flatKeywords))
                return;

            string[] mergedKeywordString = flatKeywords.Split(SPLITTER, StringSplitOptions.RemoveEmptyEntries);

            foreach (string keywordString in mergedKeywordString)
            {
                Renmevik.Library.Base.Keyword tmpKeyword = new Renmevik.Library.Base.Keyword();
                Keyword.CreateBaseFromMergedDBString(tmpKeyword, keywordString);
                keyList.Add(tmpKeyword);
            }
        }

        //MDA 640 limit on varchar size
        private const int MAX_DB_COLUMN_LENGTH = 4000;

        //Create a string representing the keyword list, that will be put in the database. The \ character is added around keyword components, keywords and keyword lists.
        internal string GenerateDBColumn(bool removeAccent)
        {
            if (Count == 0)
                return null;

            // The builder's maximum capacity is 4000 characters. An append past that limit throws
            // ArgumentOutOfRangeException, so a list that is too long fails rather than being cut
            // short.
            StringBuilder tmpBuilder = new StringBuilder(1000, MAX_DB_COLUMN_LENGTH);
            foreach (Keyword keyword in this)
            {
                // Skipping empty keywords keeps runs of empty segments out of the column.
                if (!keyword.IsEmpty)
                {
                    tmpBuilder.Append(SPLITTER[0]);
                    keyword.AppendToStringBuilder(tmpBuilder, removeAccent);
                }
            } 

            // If every keyword was empty, nothing was appended, and the method returns null just
            // as it does for a list with no keywords.
            if (tmpBuilder.Length == 0)
                return null;

            // add last character for array separation
            tmpBuilder.Append(SPLITTER[0]);

            return tmpBuilder.ToString();
        }

        #endregion

        #region IKeywordList Interface

        void IKeywordListList.Sort ()
        {
            base.Sort();
        }
        #endregion
    }
}
