/*
 * Declares read-only job feedback: progress, an error, the job type and the state, with change
 * notification so observers can follow them.
 */
using System;

namespace Renmevik.Model.Presenter
{
	/// <summary>Status of presenter items - get feedback</summary>
	public interface IPresenterItemJobStatus 
		: System.ComponentModel.INotifyPropertyChanged
	{
		double Progress { get; }
		Exception Error { get; }
		PresenterItemJobType JobType { get; }
        PresenterItemJobState State { get; }
	}
}
