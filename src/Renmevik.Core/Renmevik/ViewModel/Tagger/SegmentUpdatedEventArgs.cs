/*
 * Event data carrying one presenter segment that only the constructor assigns, because the setter
 * is private; the other regions hold no members.
 */
using System;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	public class SegmentUpdatedEventArgs : EventArgs
	{
		#region Statics

		#endregion

		#region Delegates

		#endregion

		#region Fields

		#endregion

		#region Properties

		public IPresenterItemSegment Segment { get; private set; }

		#endregion

		#region c'tor

		public SegmentUpdatedEventArgs (IPresenterItemSegment segment)
		{
			// There is no null check, so handlers may receive a null Segment.
			Segment = segment;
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
