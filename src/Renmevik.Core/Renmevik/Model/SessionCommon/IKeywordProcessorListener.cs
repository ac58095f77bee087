/*
 * Callback for a keyword change, receiving the manager type and the old and new prefix.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.SessionCommon
{
	public interface IKeywordProcessorListener
	{
		void NotifyKeywordModified(KeywordManagerType keywordManagerType, Keyword oldPrefix, Keyword newPrefix);

	}
}
