/*
 * Exposes a track's own start and end next to its composition start and end, and shifts the start
 * by a number of frames.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IVideoTrackViewModel : System.IDisposable, System.ComponentModel.INotifyPropertyChanged, IViewModelBase
	{
		long CompositionStart
		{
			get;
		}
		long CompositionEnd
		{
			get;
		}
		long Start
		{
			get;
		}
		long End
		{
			get;
		}
		void ModifyStart(int deltaFrames);
	}
}
