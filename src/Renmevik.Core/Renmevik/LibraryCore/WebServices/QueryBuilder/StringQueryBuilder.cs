using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices.Queries;
using IElementFactory = Renmevik.LibraryCore.WebServices.Queries.IElementFactory;

namespace Renmevik.LibraryCore.WebServices.QueryBuilder
{
    /// <summary>
    /// Converter to generate query filters from string request
    /// </summary>
    internal class StringQueryBuilder
    {
        #region private member variables

        /// <summary>
        /// The factory supplies every filter and joiner this builder returns, so a derived factory
        /// can substitute its own filter types.
        /// </summary>
        private readonly IElementFactory m_factory;
        private readonly QueryBuilderSettings m_builderSettings;

        #endregion

        /// <summary>
        /// The default constructor
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="optionalSettings"></param>
        internal StringQueryBuilder(IElementFactory factory, QueryBuilderSettings optionalSettings)
        {
            m_factory = factory;
            // Dereferenced without a null check in the string methods, so this must be non-null
            // whenever a non-empty request reaches them.
            m_builderSettings = optionalSettings;
        }

        /// <summary>
        /// Method to create a query filter from a string filter
        /// </summary>
        /// <param name="stringFilter"></param>
        /// <returns></returns>
        internal QueryFilterBase CreateQueryFilter(StringFilter stringFilter)
        {
            if (stringFilter != null)
            {
                // The cast is needed because FilterSource is reached through the IFilter
                // interface; a null filter yields null rather than an empty joiner.
                return CreateQueryFilter(stringFilter.StringRequest, stringFilter.FilterSource);
            }

            return null;
        }

        #region private methods

        /// <summary>
        /// Method to create a simple string query filter for a specified source and different properties ....
        /// </summary>
        /// <param name="stringRequest"></param>
        /// <param name="filterSourceFlag"></param>
        /// <returns></returns>
        private QueryFilterBase CreateQueryFilter(String stringRequest, IFilter.FilterSourceFlags filterSourceFlag)
        {
            //build the source list ...
            var sourceList = GetStringQueryFilterSourceList(filterSourceFlag);

            //if there are no flags in the filter
            if (sourceList.Count == 0)
            {
                // With no source flag set, the search falls back to the main source alone instead
                // of returning nothing.
                return CreateQueryFilter(stringRequest, StringQueryFilter.SourceEnum.MainQuerySource);
            }

            if (sourceList.Count == 1)
            {
                return CreateQueryFilter(stringRequest, sourceList[0]);
            }

            //we have more then one source to search in, build a joiner ...
            var joiner = m_factory.CreateQueryFilterJoiner();
            // Several sources are ORed, so a hit in any one of them matches; words inside each
            // source are ANDed further down.
            joiner.BooleanOperation = QueryFilterJoiner.BooleanOpEnum.Or;

            foreach (StringQueryFilter.SourceEnum source in sourceList)
            {
                var filter = CreateQueryFilter(stringRequest, source);
                // A null comes back for an empty request or when splitting fails, so the joiner
                // can end up with no children.
                if (filter != null)
                {
                    joiner.Add(filter);
                }
            }

            return joiner;
        }

        /// <summary>
        /// Method to create a query filter for a specific source 
        /// </summary>
        /// <param name="stringRequest"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        QueryFilterBase CreateQueryFilter(String stringRequest, StringQueryFilter.SourceEnum source)
        {
            // Null or empty input yields null, which the callers treat as "no filter".
            if (!String.IsNullOrEmpty(stringRequest))
            {
                //check if we need to do search of multiple words (if per spec)
                if (m_builderSettings.UseWordSeparatorInStringSearch)
                {
                    // ExtractWords returns null if it throws, and then none of the branches below
                    // match, so the method falls through and returns null.
                    List<string> substringList = ExtractWords(stringRequest, m_builderSettings.WordSeparator);
                    //only one - this is a "fake" conversion
                    if (substringList != null && substringList.Count == 1)
                    {
                        // A single extracted word searches just like the unsplit request, apart
                        // from trimming and quote removal.
                        if (!String.IsNullOrEmpty(substringList[0]))
                        {
                            return CreateSingleStringQueryFilter(substringList[0], source);
                        }
                    }

                    //do a combined search
                    if (substringList != null && substringList.Count > 1)
                    {
                        var joiner = m_factory.CreateQueryFilterJoiner();
                        // Every word must appear for a match; for example "red car" becomes
                        // Contains("red") AND Contains("car").
                        joiner.BooleanOperation = QueryFilterJoiner.BooleanOpEnum.And;

                        foreach (string substring in substringList)
                        {
                            // Empty pieces are skipped, which can only come from an empty quoted
                            // phrase such as "".
                            if (!String.IsNullOrEmpty(substring))
                                // ReSharper disable once PossibleNullReferenceException
                                joiner.Add(CreateSingleStringQueryFilter(substring, source));
                        }

                        return joiner;
                    }
                }
                else
                {
                    //simple basic case
                    return CreateSingleStringQueryFilter(stringRequest, source);
                }
            }

            return null;
        }

        /// <summary>
        /// Method to create simple string query filter for a single block of text ... 
        /// </summary>
        /// <param name="singleValueString"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        StringQueryFilter CreateSingleStringQueryFilter(String singleValueString, StringQueryFilter.SourceEnum source)
        {
            // Every single-text filter is a non-negated Contains on keywords, optionally widened
            // to name and description by the settings.
            var stringFilter = m_factory.CreateStringQueryFilter();
            stringFilter.Predicate = StringQueryFilter.PredicateEnum.Contains;
            //search in keywords = basic search
            stringFilter.SearchedProperties = StringQueryFilter.PropertyFlags.Keyword;
            //search in filename as well
            if (m_builderSettings.StringSearchAlsoInName)
            {
                // The properties are flags, so OR-ing them lets one filter search several fields
                // at once.
                stringFilter.SearchedProperties |= StringQueryFilter.PropertyFlags.Name;
            }
            //search in notes as well
            if (m_builderSettings.StringSearchAlsoInDescription)
            {
                stringFilter.SearchedProperties |= StringQueryFilter.PropertyFlags.Description;
            }

            //no negation
            stringFilter.NotOp = false;
            //project or match ... 
            stringFilter.Source = source;

            if (!String.IsNullOrEmpty(singleValueString))
            {
                // Value is left at its default when the text is empty, rather than being set to an
                // empty string.
                stringFilter.Value = singleValueString;
            }

            return stringFilter;
        }

        /// <summary>
        /// Method to convert source flag to list of appropriate string query filter source items with the same flags
        /// </summary>
        /// <param name="filterSourceFlags"></param>
        /// <returns></returns>
        List<StringQueryFilter.SourceEnum> GetStringQueryFilterSourceList(IFilter.FilterSourceFlags filterSourceFlags)
        {
            // Sources are added in a fixed order (documents, segments, main source), which sets
            // the order of the children in the OR joiner.
            var sourceList = new List<StringQueryFilter.SourceEnum>();

            if (filterSourceFlags.HasFlag(IFilter.FilterSourceFlags.Document))
            {
                sourceList.Add(StringQueryFilter.SourceEnum.Document);
            }

            //segments ... add it to the list
            if (filterSourceFlags.HasFlag(IFilter.FilterSourceFlags.Segment))
            {
                sourceList.Add(StringQueryFilter.SourceEnum.Segment);
            }

            if (filterSourceFlags.HasFlag(IFilter.FilterSourceFlags.SameAsTarget))
            {
                sourceList.Add(StringQueryFilter.SourceEnum.MainQuerySource);
            }

            return sourceList;
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Method to split the incoming string into substrings according to the substring separators
        /// </summary>
        /// <param name="input"></param>
        /// <param name="splitters"></param>
        /// <returns></returns>
        internal static List<string> ExtractWords(string input, char[] splitters)
        {
            //don't allow fails ...
            if (!String.IsNullOrEmpty(input))
            {
                // Any exception is swallowed and reported as null, so callers must handle null as
                // well as an empty list.
                try
                {
                    string workingString = input.Trim();

                    #region 001 extract the quoted strings

                    // Quoted phrases are taken out first so that separators inside quotes do not
                    // split them; for example, a b "c d" gives "c d", a, b.
                    var quotedStrings = GetQuotedStrings(workingString);
                    for (int k = 0; k < quotedStrings.Count; k++)
                    {
                        //replace the quoted string by a space
                        workingString = workingString.Replace(quotedStrings[k], " ");
                        //remove the quotes,
                        quotedStrings[k] = quotedStrings[k].Remove(quotedStrings[k].Length - 1, 1);
                        // Remove the closing quote first, then the opening one, so index 0 still
                        // points at the opening quote.
                        quotedStrings[k] = quotedStrings[k].Remove(0, 1);
                    }

                    //start trimming 
                    workingString = workingString.Trim();
                    #endregion

                    // When no separator is present, the remaining text is kept as one word in the
                    // else branch below.
                    if (StringContainsSplitter(workingString, splitters))
                    {
                        #region 002 split the original string

                        // RemoveEmptyEntries drops the gaps left by repeated separators and by the
                        // spaces that replaced quoted phrases.
                        string[] splittedWords = workingString.Split(splitters, StringSplitOptions.RemoveEmptyEntries);

                        if (splittedWords != null)
                        {
                            for (int i = 0; i < splittedWords.Length; i++)
                            {
                                //add if not already in the list
                                if (!quotedStrings.Contains(splittedWords[i]))
                                {
                                    quotedStrings.Add(splittedWords[i]);
                                }
                            }
                        }
                        #endregion
                    }

                    else if (workingString.Length > 0 && !quotedStrings.Contains(workingString))
                    {
                        //since workingstring is trimmed at this point, noone does contain it if it doesn't match anything
                        quotedStrings.Add(workingString);
                    }

                    // Quoted phrases always come before the split words in the returned list.
                    return quotedStrings;
                }
                catch (Exception)
                {
                    //no reason to log errors here
                }
            }

            // Null or empty input returns null, not an empty list.
            return null;
        }

        /// <summary>
        /// Method to extract quoted strings from input string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static List<string> GetQuotedStrings(string input)
        {
            var strings = new List<string>();

            // Returns an empty list, never null, when there are no quotes.
            if (!String.IsNullOrEmpty(input) && input.Contains(@""""))
            {
                //don't search again ...
                int startIndex = 0;
                int endIndex = 0;
                bool stop = false;

                while (!stop)
                {
                    // A quote in the last character cannot open a phrase, because no closing quote
                    // can follow it.
                    startIndex = startIndex < (input.Length - 1) ? input.IndexOf(@"""", startIndex) : -1;
                    endIndex = (startIndex >= 0 && startIndex < (input.Length - 1)) ? input.IndexOf(@"""", startIndex + 1) : -1;

                    //no more starts or end after start
                    stop = startIndex < 0 || endIndex <= startIndex;
                    if (!stop)
                    {

                        //we have a quoted string
                        string found = input.Substring(startIndex, endIndex - startIndex + 1);

                        //it's not trivial
                        if (!string.IsNullOrEmpty(found) && !strings.Contains(found))
                        {
                            //add them in the correct order ...  
                            strings.Add(found);
                        }

                        //restart the endindex
                        startIndex = endIndex + 1;
                    }
                }
            }

            return strings;
        }

        /// <summary>
        /// Check if the input string contains any splitter
        /// </summary>
        /// <param name="input"></param>
        /// <param name="splitters"></param>
        /// <returns></returns>
        private static bool StringContainsSplitter(string input, char[] splitters)
        {
            if (splitters != null)
            {
                for (int i = 0; i < splitters.Length; i++)
                {
                    // Each separator character is checked as a one-character string; a null
                    // separator array counts as no separator at all.
                    if (input.Contains(new string(splitters, i, 1)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
