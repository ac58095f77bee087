/*
 * A presenter-side storyboard that exposes its items as a read-only observable list, together with
 * the Drawing-namespace storyboard node behind it.
 */
using System.Collections.ObjectModel;

using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;


namespace Renmevik.Model.Presenter
{
	public interface IStoryboardBase : IPresenterItem, IPresenterItemDocument
	{		
		ReadOnlyObservableCollection<IStoryboardItem> StoryboardItemList { get; }
		
		/// <summary>
		/// The storyboard node
		/// </summary>
		Drawing.IStoryboard StoryboardNode { get; }
	}
}
