using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{	
	/// <summary>
	/// The leaf level of a storyboard, under a storyboard item and holding its drawing documents
	/// and sector node.
	/// </summary>
	public interface IStoryboardSector : IPresenterItemSector, IMultiViewDrawingDocumentOwner, IPresenterItemPersist
	{
		/// <summary>
		/// Storyboard item node
		/// </summary>
		IStoryboardItem ParentStoryboardItem { get; }
		
		/// <summary>
		/// Drawing presenter item node - only applicable if using match/storyboard/storyboarditem
		/// </summary>
		IPresenterItem PresenterItem { get; }
		
		/// <summary>
		/// Sector node
		/// </summary>
		ISectorNode SectorNode { get; }
	}
}
