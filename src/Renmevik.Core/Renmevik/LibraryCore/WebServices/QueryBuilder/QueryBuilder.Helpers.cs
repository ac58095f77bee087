/*
 * Holds the defaults for string search plus two helpers for assembling query trees. QueryJoiner
 * combines filters under a boolean joiner and treats null as absent. QueryModifier walks a
 * finished tree to reset the searched properties of every string leaf.
 */
#region Using directives

using System.Collections.Generic;

using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices.Queries;
using IElementFactory = Renmevik.LibraryCore.WebServices.Queries.IElementFactory;

#endregion using

namespace Renmevik.LibraryCore.WebServices.QueryBuilder
{
	/// <summary>
	/// In charge to support the migration of DSA.Filter to DLC.Queries.
	/// </summary>
	public class QueryBuilderSettings
	{
		/// <summary>
		/// By default, search covers both description and name, splits words on space, comma and
		/// period, and uses StringQueryBuilder.ExtractWords to cut text into words.
		/// </summary>
		public QueryBuilderSettings()
		{
			StringSearchAlsoInDescription = true;
			StringSearchAlsoInName = true;
			WordSeparator = QueryBuilderSettings.WORD_SPLITTER;
			UseWordSeparatorInStringSearch = true;
			WordExtractor = StringQueryBuilder.ExtractWords;
		}

		public bool StringSearchAlsoInDescription { get; set; }
		public bool StringSearchAlsoInName { get; set; }
		public char[] WordSeparator { get; set; }
		public bool UseWordSeparatorInStringSearch { get; set; }
		public System.Func<string, char[], List<string>> WordExtractor { get; set; }

		/// <summary>
		/// Every settings object built with the default constructor gets a reference to this one
		/// array in WordSeparator, not a copy.
		/// </summary>
		private static readonly char[] WORD_SPLITTER = new char[] { ' ', ',', '.' };
	}


	internal class QueryJoiner
	{
		private IElementFactory m_factory;

		internal QueryJoiner(IElementFactory factory)
		{
			m_factory = factory;
		}

		/// <summary>
		/// Null acts as an absent operand: if one side is null the other is returned as is, and
		/// both null gives null. A new two-child joiner, query1 first, is made only when both
		/// exist.
		/// </summary>
		internal QueryFilterBase AppendQueryFilter(QueryFilterBase query1, QueryFilterBase query2, QueryFilterJoiner.BooleanOpEnum joinerOperator)
		{
			if (query1 == null)
				return query2;

			if (query2 == null)
				return query1;

			QueryFilterJoiner queryFilterJoiner = m_factory.CreateQueryFilterJoiner();
			queryFilterJoiner.BooleanOperation = joinerOperator;
			queryFilterJoiner.Add(query1);
			queryFilterJoiner.Add(query2);

			return queryFilterJoiner;
		}

		/// <summary>
		/// Folds the list with the running result as the second operand, so [a, b, c] becomes
		/// Joiner(c, Joiner(b, a)). Null entries drop out, and a null or empty list gives null.
		/// </summary>
		internal QueryFilterBase AppendQueryFilterList(List<QueryFilterBase> queryFilterBaseList, QueryFilterJoiner.BooleanOpEnum joinerOperator)
		{
			QueryFilterBase queryFilterBase = null;

			if (queryFilterBaseList != null)
			{
				foreach (var queryFilter in queryFilterBaseList)
					queryFilterBase = this.AppendQueryFilter(queryFilter, queryFilterBase, joinerOperator);
			}

			return queryFilterBase;
		}
	}

	public static class QueryModifier
	{
		/// <summary>
		/// Sets SearchedProperties on a StringQueryFilter and recurses into each child of a joiner.
		/// Any other filter type, and null, is left unchanged.
		/// </summary>
		public static void ModifyQueryFilterSearchedProperties(QueryFilterBase queryFilter, StringQueryFilter.PropertyFlags searchedProperties)
		{
			if (queryFilter != null)
			{
				if (queryFilter is StringQueryFilter)
					(queryFilter as StringQueryFilter).SearchedProperties = searchedProperties;
				else if (queryFilter is QueryFilterJoiner)
				{
					foreach (var subQueryFilter in queryFilter as QueryFilterJoiner)
						ModifyQueryFilterSearchedProperties(subQueryFilter, searchedProperties);
				}
			}
		}
	}
}
