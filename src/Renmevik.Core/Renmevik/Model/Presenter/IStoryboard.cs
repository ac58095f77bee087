/*
 * A storyboard that can be persisted and that exposes the match item containing it.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{	
	public interface IStoryboard : IStoryboardBase, IPresenterItemPersist
	{
		IPresenterItemMatch PresenterItemContainer { get; }
	}
}
