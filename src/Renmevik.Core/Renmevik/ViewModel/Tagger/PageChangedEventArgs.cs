/*
 * Event data carrying one integer index, given at construction but still publicly settable; the
 * empty regions hold no members.
 */
using System;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	public class PageChangedEventArgs : EventArgs
	{
		#region Statics

		#endregion

		#region Delegates

		#endregion

		#region Fields

		#endregion

		#region Properties

		public int Index {
			get;
			set;
		}

		#endregion

		#region c'tor

		public PageChangedEventArgs (int index)
		{
			// There is no range check, so a negative or out-of-range index passes through
			// unchanged.
			Index = index;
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
