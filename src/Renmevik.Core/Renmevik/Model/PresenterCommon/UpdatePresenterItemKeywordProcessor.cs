/*
 * Turns each keyword edit into one call to the listener's NotifyKeywordModified, tagged with the
 * manager type given at construction; it changes no keyword data itself.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;

namespace Renmevik.Model.PresenterCommon
{
    public class UpdatePresenterItemKeywordProcessor : IKeywordProcessor
    {
        public UpdatePresenterItemKeywordProcessor(IKeywordProcessorListener keywordProcessorListener, KeywordManagerType keywordManagerType)
        {
            m_keywordProcessorListener = keywordProcessorListener;
            m_keywordManagerType = keywordManagerType;
        }

        /// <summary>
        /// Every method returns 0 and shows the kind of edit only by which prefix is null: rename
        /// passes both, add passes only the new one, and both delete methods pass only the old one.
        /// The listener therefore cannot tell a single delete from a prefix delete.
        /// </summary>
        public int RenamePrefix(Keyword oldPathPrefix, Keyword newPathPrefix)
        {
            m_keywordProcessorListener.NotifyKeywordModified(m_keywordManagerType, oldPathPrefix, newPathPrefix);
            return 0;
        }

        public int Add(Keyword value)
        {
            m_keywordProcessorListener.NotifyKeywordModified(m_keywordManagerType, null, value);
            return 0;
        }

        public int DeleteSingle(Keyword keywordPath)
        {
            m_keywordProcessorListener.NotifyKeywordModified(m_keywordManagerType, keywordPath, null);
            return 0;
        }

        public int DeleteWithPrefix(Keyword prefix)
        {
            m_keywordProcessorListener.NotifyKeywordModified(m_keywordManagerType, prefix, null);
            return 0;
        }

        private IKeywordProcessorListener m_keywordProcessorListener;
        private KeywordManagerType m_keywordManagerType;
    }
}
