/*
 * Lister for presenter-item segments: once the base stores the presenter context, it applies a
 * segment strategy built from that context. It accepts a segment data retriever but does not keep
 * it, and it passes the layout check straight to the base.
 */
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    public class PresenterItemSegmentListerViewModel : PresenterItemListerViewModel, IPresenterItemSegmentListerViewModel
	{
		#region Constructors

		public PresenterItemSegmentListerViewModel(IPresenterItemCounterViewModel presenterItemCounterViewModel)
			: base ( presenterItemCounterViewModel )
		{
		}

		#endregion

		#region IPresenterItemListerViewModel

		//!\ For internal use only
		public override void InitPresenterContext(IPresenterContext presenterContext)
		{
			base.InitPresenterContext(presenterContext);
			// Called after the base call, so the strategy is created once the base already holds
			// the context; RemoteBrowsingViewModel passes the retriever first and the context
			// last.
			ApplyStrategy(new PresenterItemListerSegmentStrategy(this, presenterContext));
		}
		#endregion

		#region IPresenterItemSegmentListerViewModel

		//!\ For internal use only
		public void InitPresenterItemSegmentListDataRetriever(IPresenterItemSegmentListDataRetriever presenterItemSegmentListDataRetriever)
		{
		}

		#endregion

		#region IContentListerLayoutViewModel

		/// <summary>
		/// This explicit interface implementation routes the interface call to the base class
		/// method.
		/// </summary>
		bool IContentListerLayoutViewModel.CanDisplayContentListLayout(ContentListLayoutEnum contentListLayout)
		{
			return base.CanDisplayContentListLayout(contentListLayout);
		}

		#endregion
	}
}
