/*
 * Event data for one presenter segment plus a flag on whether it came from a remote tagging
 * session; the private setters mean only the constructor assigns either value.
 */
using System;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	public class SegmentCreatedEventArgs : EventArgs
	{
		#region Statics

		#endregion

		#region Delegates

		#endregion

		#region Fields

		#endregion

		#region Properties

		public IPresenterItemSegment Segment { get; private set; }
		public bool IsTaggingSessionRemoteEvent { get; private set; }

		#endregion

		#region c'tor

		public SegmentCreatedEventArgs (IPresenterItemSegment segment, bool isTaggingSessionRemoteEvent)
		{
			// The segment is stored as given, so a null segment is not rejected here.
			Segment = segment;
			IsTaggingSessionRemoteEvent = isTaggingSessionRemoteEvent;
		}

		#endregion

		#region Methods

		#endregion

		#region Events

		#endregion

		#region Event And Properties Handlers

		#endregion

		#region Private Methods

		#endregion
	}
}
