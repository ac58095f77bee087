/*
 * Holds per-request bookkeeping kept alongside an outgoing query token. The base class records
 * whether the caller supplied the token or one was generated, so a reply can hand back either the
 * caller's token or null. The derived classes add a paging start index and a pool id.
 */
namespace Renmevik.Model.WebSession
{
	using Renmevik.Model.Session;
	using Renmevik.LibraryCore.WebServices;
	using Renmevik.Library.Base;

	public class QueryTokenStateBase
	{
		private bool m_isUserToken;

		public QueryTokenStateBase()
		{
			m_isUserToken = false;			
		}

		public bool IsUserToken
		{
			get { return m_isUserToken; }
		}

		/// <summary>
		/// Call this before BuildClientQueryToken. Until it runs, m_isUserToken is false and
		/// BuildClientQueryToken returns null.
		/// </summary>
		public QueryToken InitWithClientQueryToken(QueryToken clientQueryToken)
		{
			QueryToken token;

			if (clientQueryToken == null)
			{
				token = QueryTokenGenerator.GenerateNewQueryToken();
				m_isUserToken = false;				
			}
			else
			{				
				token = clientQueryToken;
				m_isUserToken = true;
			}

			return token;
		}

		public QueryToken BuildClientQueryToken(QueryToken queryToken)
		{
			if (m_isUserToken == true)
			{
				return queryToken;
			}
			else
			{
				return null;
			}
		}
	}

	public class QueryTokenStateListRetrieve : QueryTokenStateBase
	{
		public QueryTokenStateListRetrieve()
		{
		}

		public long? StartIndex
		{
			set;
			get;
		}
	}

	public class QueryTokenStateListRetrievePool : QueryTokenStateListRetrieve
	{
		public QueryTokenStateListRetrievePool()
		{
		}

		public long PoolId
		{
			set;
			get;
		}
	}
}
