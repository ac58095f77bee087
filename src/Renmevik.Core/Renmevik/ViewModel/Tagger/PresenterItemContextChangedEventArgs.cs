/*
 * Event data wrapping one presenter item from the constructor, stored as given without a null
 * check and still settable.
 */
using System;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	public class PresenterItemContextChangedEventArgs : EventArgs
	{
		public PresenterItemContextChangedEventArgs (IPresenterItem context)
		{
			PresentertItemContext = context;
		}

		public IPresenterItem PresentertItemContext {
			get;
			set;
		}
	}
}
