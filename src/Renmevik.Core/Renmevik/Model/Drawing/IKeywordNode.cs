/*
 * Extends text nodes with a keyword string and an array of keyword parts.
 */
namespace Renmevik.Model.Drawing
{
	public interface IKeywordNode : ITextNode
	{
		string KeywordString {get;set;}
		string[] KeywordParts {get;set;}
	}
}
