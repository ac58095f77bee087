using System;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// One comment of the comments tab, with the user's rights on it.
	/// </summary>
	public interface ICommentItemViewModel : IDisposable
	{
		TextualAnnotation Annotation { get; }

		bool CanEdit { get; }

		bool CanDelete { get; }
	}
}
