using System.Collections.Generic;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The navigator asks its owner to grow the document at growPosition.
	/// </summary>
	public delegate void GrowDocumentRequestedHandler(PlaylistGrowPosition growPosition);
	/// <summary>
	/// newItems holds only the items the grow added.
	/// </summary>
	public delegate void DocumentGrownHandler(List<IPresenterItem> newItems, PlaylistGrowPosition growPosition);
	public delegate void DocumentGrowFailedHandler();
}
