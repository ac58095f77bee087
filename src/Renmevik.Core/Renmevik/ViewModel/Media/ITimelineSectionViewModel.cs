using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using Renmevik.Component;
using Renmevik.Component.Media;



namespace Renmevik.ViewModel.Media
{
	/// <summary>
	/// A ViewModel for the timeline part of a section.
	/// Its main purpose is to provide the data for the section timeline UI component.
	/// </summary>
	public interface ITimelineSectionViewModel : IDisposable, INotifyPropertyChanged
	{
		/// <summary>
		/// The section whose timeline this view model exposes; it is get-only, so the section
		/// cannot be swapped here.
		/// </summary>
		IPresenterItemSection Section { get; }

		IProgressiveDownloadManager ProgressiveDownloadManager { get; }

		bool IsInitialized { get; }

		long CueIn { get; set; }

		long CueOut { get; set; }

		long Duration { get; }

		/// <summary>
		/// The play range has its own setters and is reported separately from CueIn and CueOut.
		/// </summary>
		long PlayRangeCueIn { get; set; }

		long PlayRangeCueOut { get; set; }

		/// <summary>
		/// The setters do not signal a bad range, so read this flag before relying on the play
		/// range.
		/// </summary>
		bool IsPlayRangeValid { get; }

		long ZoomRangeCueIn { get; set; }

		long ZoomRangeCueOut { get; set; }

		/// <summary>
		/// The setters do not signal a bad range, so read this flag before relying on the zoom
		/// range.
		/// </summary>
		bool IsZoomRangeValid { get; }

		/// <summary>
		/// The cue points can be set both as absolute longs and as relative doubles through this
		/// interface.
		/// </summary>
		double RelativeCueIn { get; set; }

		double RelativeCueOut { get; set; }
	}
}
