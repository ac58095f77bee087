/*
 * Contract for a plain keyword node that exposes its keyword and adds children by name.
 */
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Presenter
{
	public interface IKeywordNormalViewModel : IFilterViewModel
	{
		Keyword Keyword { get; }

		IKeywordNormalViewModel AddChild(string keywordName);
	}
}
