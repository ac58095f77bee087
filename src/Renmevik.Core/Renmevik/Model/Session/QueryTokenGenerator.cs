/*
 * Issues QueryTokens from one static counter shared by all callers. Ids run 1, 2, 3 and so on, and
 * after Int32.MaxValue the next id is 1 again, never 0.
 */
using System;

namespace Renmevik.Model.Session
{ 
  public static class QueryTokenGenerator
  {
    static int m_tokenIdCounter = 0;

    public static QueryToken GenerateNewQueryToken()
    {
      if (m_tokenIdCounter == Int32.MaxValue)
      {
        m_tokenIdCounter = 1; // 0 being the null query token
      }
      else
      {
        m_tokenIdCounter++;
      }

      return new QueryToken(m_tokenIdCounter);
    }
  }

} // namespace Renmevik.Model.Session
