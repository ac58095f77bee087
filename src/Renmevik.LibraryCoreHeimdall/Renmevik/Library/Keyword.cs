using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Renmevik.Library.Base;
namespace Renmevik.Library
{
    /// <summary>
    /// Keyword with components kept in order, stored in the db as components joined by a single
    /// backslash.
    /// </summary>
    internal class Keyword : Renmevik.Library.Base.Keyword, IKeywordList
    {
        //Splitter used between keyword components in the db string
        private static readonly char[] SPLITTER = new char[] { '\\' };

        public Keyword()
            : base()
        {
        }

        #region Schema
        public static new XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            return Renmevik.Library.Base.Keyword.GetSchema(schemaSet);
        }
        #endregion Schema

        #region Database conversion
        //Constructor from db
        internal void CreateFromMergedDBString (string dbString)
        {
            Clear ();
            // Empty entries are dropped, so leading, trailing or doubled backslashes add no empty
            // components; "\a\b" gives ["a","b"].
            this.AddRange(dbString.Split (SPLITTER, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Same parsing as CreateFromMergedDBString, but fills a base keyword that is not this
        /// wrapper type.
        /// </summary>
        internal static void CreateBaseFromMergedDBString(Renmevik.Library.Base.Keyword keyword, string dbString)
        {
            keyword.Clear();
            keyword.AddRange(dbString.Split(SPLITTER, StringSplitOptions.RemoveEmptyEntries));
        }

        //Transform a keyword in a string that can be added to the db
        internal string ConvertToDBString (bool removeAccent)
        {
            StringBuilder stringBuilder = new StringBuilder ();
            AppendToStringBuilder (stringBuilder, removeAccent);
            return stringBuilder.ToString ();
        }

        //Append a keyword to a string builder with a \ in front
        internal void AppendToStringBuilder (StringBuilder builder, bool removeAccent)
        {
            // Null or empty components are skipped entirely, so parsing the output back never
            // yields empty components.
            for (int i = 0; i < Count; i++)
            {
                if (!String.IsNullOrEmpty(this[i]))
                {
                    // Separator depends on the index, not on what was already written, so if the
                    // first component is empty the result starts with a backslash; parsing drops
                    // it anyway.
                    if (i != 0)
                    {
                        builder.Append (SPLITTER[0]);
                    }
                    if (removeAccent)
                    {
                        builder.Append (RemoveDiacritics(this[i]));
                    }
                    else
                    {
                        builder.Append (this[i]);
                    }
                }
            }
        }

        // add a \ character to a KeywordList string
        internal static void AddDBSeparator (StringBuilder builder)
        {
            // Writes one backslash; two in a row form the separator between keywords in a list
            // column.
            builder.Append (SPLITTER[0]);
        }
        #endregion

        //Display a keyword as a number of strings separated by a point.
        internal static string FormatToString(IList<string> keywordList, string format, IFormatProvider formatProvider)
        {
            // Only the null (default) format is supported; any other format string, including an
            // empty one, throws FormatException.
            if (format == null)
            {
                StringBuilder returnBuilder = new StringBuilder();
                for (int i = 0; i < keywordList.Count; i++)
                {
                    if (i != 0)
                    {
                        // Components ["a","b","c"] display as "a.b.c"; an empty list gives an
                        // empty string.
                        returnBuilder.Append(".");
                    }
                    returnBuilder.Append(keywordList[i]);
                }

                return returnBuilder.ToString();
            }

            throw new FormatException (String.Format ("Invalid format string: '{0}'.", format));
        }

        #region IKeywordList Members

        /// <summary>
        /// Creates a deep clone of the current instance.
        /// </summary>
        /// <returns>
        /// A deep clone of the current instance.
        /// </returns>
        public IKeywordList DeepClone()
        {
            Keyword target = new Keyword();
            DeepCopyTo (target);
            return target;
        }

        /// <summary>
        /// Copies the current instance -possibly converting it to a different format- into the specified target.
        /// </summary>
        /// <param name="target">The target to copy to.</param>
        public void DeepCopyTo(IKeywordList target)
        {
            // Target must be a Keyword; any other IKeywordList implementation throws
            // InvalidCastException.
            Keyword convertedTarget = (Keyword)target;
            base.DeepCopyTo(convertedTarget);
        }

        /// <summary>
        /// Determines whether this instance of keyword starts with the prefix.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <returns>
        /// 	<c>true</c> if [starts with] [the specified prefix]; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWith(IList<string> prefix)
        {
            // A prefix longer than this keyword can never match; an empty prefix matches
            // everything.
            if (prefix == null || prefix.Count > Count)
            {
                return false;
            }

            for (int i = 0; i < prefix.Count; i++)
            {
                // Comparison ignores case and accents, so stored accent-free text still matches
                // accented input.
                if (Compare_CI_AI(this[i], prefix[i]) != 0)
                {
                    return false;
                }
            }

            return true; // there was no difference
        }

        /// <summary>
        /// Determines whether the current instance ends with the suffix.
        /// </summary>
        /// <param name="suffix">The suffix.</param>
        /// <returns>
        /// 	<c>true</c> if the instance ends with the specified suffix; otherwise, <c>false</c>.
        /// </returns>
        public bool EndsWith(IList<string> suffix)
        {
            if (suffix == null || suffix.Count > Count)
            {
                return false;
            }
            for (int i = 0; i < suffix.Count; i++)
            {
                // Walks both lists from their last element backwards, aligning the ends.
                if (Compare_CI_AI(this[Count - i - 1], suffix[suffix.Count - i - 1]) != 0)
                {
                    return false;
                }
            }
            return true; // there was no difference
        }

        //Compare to another keyword, not case sensitive
        public bool Equals(IKeywordList other)
        {
            // A null other throws on Count.
            IList<string> otherList = other;
            if (RawList.Count != otherList.Count)
            {
                return false;
            }
            for (int i = 0; i < RawList.Count; i++)
            {
                if (Compare_CI_AI(RawList[i], otherList[i]) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        void IKeywordList.CreateFromStringList(IEnumerable<string> stringList)
        {
            base.CreateFromStringList(stringList);
        }
        #endregion

        #region IFormattable Members
        string IKeywordList.First => this.First;

        string IKeywordList.Second => this.Second;

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <param name="format">The format to use, or null to use the default format.</param>
        /// <param name="formatProvider">The provider to use to format the value, or null to use the default format for the type of the <see cref="T:System.IFormattable"></see> implementation.</param>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Display uses the raw components, so empty components appear as adjacent dots.
            return FormatToString(RawList, format, formatProvider);
        }
        #endregion
    }
}
