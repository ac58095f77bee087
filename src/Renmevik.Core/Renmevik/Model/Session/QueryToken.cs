/*
 * Wraps an integer id, and only code in this assembly can create tokens. Two tokens are equal
 * through IEquatable when their ids match.
 */
using System;

namespace Renmevik.Model.Session
{ 
  public class QueryToken : IEquatable<QueryToken>
  {
    /// <summary>
    /// Id 0 is reserved as the null token.
    /// </summary>
    public const int NULL_QUERYTOKEN = 0;
    
    private int m_tokenId;

    internal QueryToken(int tokenId)
    {
      m_tokenId = tokenId;
    }

    public Int32 Id { get { return m_tokenId; } }

    #region IEquatable Members
    public bool Equals(QueryToken other)
    {
      return other != null && this.m_tokenId == other.m_tokenId;
    }
    #endregion
  }

} // namespace Renmevik.Model.Session
