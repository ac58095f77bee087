/*
 * Event data carrying a list of presenter segments that only the constructor assigns, because the
 * setter is private.
 */
using System;
using Renmevik.Model.Presenter;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Tagger
{
	public class SegmentsCreatedEventArgs : EventArgs
	{
		#region Statics

		#endregion

		#region Delegates

		#endregion

		#region Fields

		#endregion

		#region Properties

		public List<IPresenterItemSegment> Segments { get; private set; }

		#endregion

		#region c'tor

		public SegmentsCreatedEventArgs (List<IPresenterItemSegment> segments)
		{
			// The caller's list reference is kept rather than copied, so later changes to that
			// list show up for handlers, and a null list passes through.
			Segments = segments;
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
