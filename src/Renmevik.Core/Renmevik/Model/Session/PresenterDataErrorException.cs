/*
 * An exception whose message is looked up in a fixed table by a PresenterDataErrorExceptionDetail
 * value; that value is also kept in Detail.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Model.Session
{
    public class PresenterDataErrorException : SessionModelException
    {
        private PresenterDataErrorExceptionDetail m_detail;
        /// <summary>
        /// Holds one message for each of five detail values. A detail missing from this table makes
        /// the dictionary indexer in GetExceptionMessage throw KeyNotFoundException while the
        /// exception itself is being constructed.
        /// </summary>
        private static Dictionary<PresenterDataErrorExceptionDetail, string> s_exceptionMessages = new Dictionary<PresenterDataErrorExceptionDetail, string>
    {
      { PresenterDataErrorExceptionDetail.InvalidContentReference, "The content reference is invalid" },
      { PresenterDataErrorExceptionDetail.InvalidDomain, "The domain is invalid." },
      { PresenterDataErrorExceptionDetail.MatchDoesNotExist, "The match does not exist." },
      { PresenterDataErrorExceptionDetail.NoAccessRights, "You do not have access rights." },
      { PresenterDataErrorExceptionDetail.ObsoleteEmbeddedPlayer, "The embedded player is obsolete." }
    };


        public PresenterDataErrorException(PresenterDataErrorExceptionDetail detail)
      : base(GetExceptionMessage(detail))
        {
            m_detail = detail;
        }


        public PresenterDataErrorException(PresenterDataErrorExceptionDetail detail, Exception innerException)
      : base(GetExceptionMessage(detail), innerException)
        {
            m_detail = detail;
        }


        /// <summary>
        /// Changing Detail after construction does not change Message, which the base constructor
        /// has already fixed.
        /// </summary>
        public PresenterDataErrorExceptionDetail Detail
        {
            get
            {
                return m_detail;
            }
            set
            {
                m_detail = value;
            }
        }


        private static string GetExceptionMessage(PresenterDataErrorExceptionDetail detail)
        {
            return s_exceptionMessages[detail];
        }
    }

}
