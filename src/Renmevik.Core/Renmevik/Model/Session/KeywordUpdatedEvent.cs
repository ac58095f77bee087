/*
 * Callback type carrying the keyword manager kind plus the old and new Keyword values.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session;

public delegate void KeywordUpdatedHandler(KeywordManagerType keywordManagerType, Keyword oldPrefix, Keyword newPrefix);
