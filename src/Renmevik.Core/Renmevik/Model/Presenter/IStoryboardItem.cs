/*
 * A single storyboard item: a persistable presenter section that owns multi-view drawing
 * documents, points back to its parent storyboard and lists its sectors.
 */
using System.Collections.ObjectModel;


using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{	
	public interface IStoryboardItem : IPresenterItemSection, IMultiViewDrawingDocumentOwner, IPresenterItemPersist
	{
		IStoryboard ParentStoryboard { get; }
		ReadOnlyObservableCollection<IStoryboardSector> StoryboardSectorList { get; }
		Drawing.IStoryboardItem StoryboardItemNode { get; }
	}
}
