/*
 * Wraps one KeywordManagerRawItem and forwards every property and the indexer to it; the raw item
 * holds a keyword path of up to five levels, a document count and an optional required flag.
 * CompareTo defines the level-by-level order in which KeywordManager keeps its list, and
 * StartsWith reuses that comparison for prefix tests on keyword subtrees. The internal factories
 * turn a Keyword into an item, filling missing levels with empty strings, with no required option
 * and a count of 0.
 */
using Renmevik.Library.Base;
using System;
namespace Renmevik.Model.Session
{
    public class KeywordManagerItem : IComparable<KeywordManagerItem>
    {
        private KeywordManagerRawItem m_keywordManagerRawItem;

        public KeywordManagerItem()
        {
            m_keywordManagerRawItem = new KeywordManagerRawItem();
        }

        public KeywordManagerItem(KeywordManagerRawItem keywordManagerRawItem)
        {
            m_keywordManagerRawItem = keywordManagerRawItem;
        }


        public KeywordManagerItem(string one, string two, string three, string four, string five, KMKeyword.RequiredEnum? isRequired, int count)
        {
            m_keywordManagerRawItem = new KeywordManagerRawItem(one, two, three, four, five, isRequired, count);
        }


        public int DocumentCount
        {
            get
            {
                return m_keywordManagerRawItem.DocumentCount;
            }
            set
            {
                m_keywordManagerRawItem.DocumentCount = value;
            }
        }


        public string Level1
        {
            get
            {
                return m_keywordManagerRawItem.Level1;
            }
            set
            {
                m_keywordManagerRawItem.Level1 = value;
            }
        }


        public string Level2
        {
            get
            {
                return m_keywordManagerRawItem.Level2;
            }
            set
            {
                m_keywordManagerRawItem.Level2 = value;
            }
        }


        public string Level3
        {
            get
            {
                return m_keywordManagerRawItem.Level3;
            }
            set
            {
                m_keywordManagerRawItem.Level3 = value;
            }
        }


        public string Level4
        {
            get
            {
                return m_keywordManagerRawItem.Level4;
            }
            set
            {
                m_keywordManagerRawItem.Level4 = value;
            }
        }


        public string Level5
        {
            get
            {
                return m_keywordManagerRawItem.Level5;
            }
            set
            {
                m_keywordManagerRawItem.Level5 = value;
            }
        }


        public KMKeyword.RequiredEnum? RequiredOption
        {
            get
            {
                return m_keywordManagerRawItem.RequiredOption;
            }
            set
            {
                m_keywordManagerRawItem.RequiredOption = value;
            }
        }


        public string this[int index]
        {
            get
            {
                return m_keywordManagerRawItem[index];
            }
            set
            {
                m_keywordManagerRawItem[index] = value;
            }
        }


        public int GetLevelCount()
        {
            return m_keywordManagerRawItem.GetLevelCount();
        }

        public Keyword ToBaseKeyword()
        {
            return m_keywordManagerRawItem.ToBaseKeyword();
        }

        /// <summary>
        /// Returns the first non-zero Keyword.Compare_CI_AI result across Level1 to Level5. It also
        /// returns, with that level's result, at the first level where either side is null, so
        /// deeper levels are not compared in that case. other must not be null, since its levels
        /// are read directly.
        /// </summary>
        public int CompareTo(KeywordManagerItem other)
        {
            int result = Keyword.Compare_CI_AI(Level1, other.Level1);
            if (result != 0 || Level1 == null || other.Level1 == null)
            {
                return result;
            }
            result = Keyword.Compare_CI_AI(Level2, other.Level2);
            if (result != 0 || Level2 == null || other.Level2 == null)
            {
                return result;
            }
            result = Keyword.Compare_CI_AI(Level3, other.Level3);
            if (result != 0 || Level3 == null || other.Level3 == null)
            {
                return result;
            }
            result = Keyword.Compare_CI_AI(Level4, other.Level4);
            if (result != 0 || Level4 == null || other.Level4 == null)
            {
                return result;
            }
            result = Keyword.Compare_CI_AI(Level5, other.Level5);
            return result;
        }


        /// <summary>
        /// Uses only the first five levels, and a null or empty keyword gives null. Example: a
        /// two-level keyword [X, Y] gives levels X, Y, "", "", "" with no required option and count
        /// 0.
        /// </summary>
        internal static KeywordManagerItem GetFromKeyword(Keyword keyword)
        {
            if (keyword != null && keyword.IsEmpty == false)
            {
                string one = keyword[0];
                string two = keyword.Count >= 2 ? keyword[1] : string.Empty;
                string three = keyword.Count >= 3 ? keyword[2] : string.Empty;
                string four = keyword.Count >= 4 ? keyword[3] : string.Empty;
                string five = keyword.Count >= 5 ? keyword[4] : string.Empty;
                return new KeywordManagerItem(one, two, three, four, five, null, 0);
            }
            return null;
        }


        /// <summary>
        /// Drops the last level through GetSubKeywordFromStart(Count - 1), so a three-level keyword
        /// gives an item made of its first two levels. keyword must not be null, and the result is
        /// null when the shortened keyword is null or empty.
        /// </summary>
        internal static KeywordManagerItem GetParentFromKeyword(Keyword keyword)
        {
            return GetFromKeyword(keyword.GetSubKeywordFromStart(keyword.Count - 1));
        }


        /// <summary>
        /// Builds a probe copy of this item in which every level the prefix leaves null or empty is
        /// set to null, then checks whether CompareTo returns 0. CompareTo stops at the first null
        /// level, so this item's levels below the prefix's depth do not count. Example: this item
        /// A/B/C with prefix A/B gives the probe A/B/null/null/null.
        /// </summary>
        internal bool StartsWith(KeywordManagerItem prefix)
        {
            string one = string.IsNullOrEmpty(prefix.Level1) ? null : this.Level1;
            string two = string.IsNullOrEmpty(prefix.Level2) ? null : this.Level2;
            string three = string.IsNullOrEmpty(prefix.Level3) ? null : this.Level3;
            string four = string.IsNullOrEmpty(prefix.Level4) ? null : this.Level4;
            string five = string.IsNullOrEmpty(prefix.Level5) ? null : this.Level5;

            KeywordManagerItem subKWMItem = new KeywordManagerItem(one, two, three, four, five, null, 0);
            return subKWMItem.CompareTo(prefix) == 0;
        }
    }

}
