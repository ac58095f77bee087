/*
 * Tracks pending requests by query token. AddQueryTokenState registers the state for a token, and
 * GetQueryTokenState hands it back once and removes it.
 */
namespace Renmevik.Model.WebSession
{
	using System;
	using System.Collections.Generic;

	using Renmevik.Model.Session;
	using Renmevik.LibraryCore.WebServices;

	public class QueryTokenStateQueue
	{
		private Dictionary<QueryToken, QueryTokenStateBase> m_queryTokenStateList;

		public QueryTokenStateQueue()
		{
			m_queryTokenStateList = new Dictionary<QueryToken, QueryTokenStateBase>();
		}

		public void AddQueryTokenState(QueryToken queryToken, QueryTokenStateBase queryTokenStateBase)
		{
			if (queryToken == null)
			{
				throw new ArgumentNullException("Cannot AddQueryTokenState with null queryToken in QueryTokenStateQueue");
			}

			// Adding a token that is already present replaces its state, so only the most recent
			// request's state is kept for that token.
			if (m_queryTokenStateList.ContainsKey(queryToken))
			{
				 m_queryTokenStateList.Remove(queryToken);
			}

			m_queryTokenStateList.Add(queryToken, queryTokenStateBase);
		}

		public QueryTokenStateBase GetQueryTokenState(QueryToken queryToken)
		{
			// A null or unknown token returns null. A second lookup of the same token also returns
			// null, because the first lookup removed it.
			if (queryToken != null)
			{
				if (m_queryTokenStateList.ContainsKey(queryToken))
				{
					QueryTokenStateBase queryTokenStateBase = m_queryTokenStateList[queryToken];
					m_queryTokenStateList.Remove(queryToken);
					return queryTokenStateBase;
				}
			}

			return null;
		}
	}
}
