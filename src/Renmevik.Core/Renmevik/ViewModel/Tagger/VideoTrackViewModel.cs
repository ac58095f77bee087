using System;
using System.ComponentModel;

using Renmevik.Common;

namespace Renmevik.ViewModel.Tagger
{
    // This ViewModel is used to track a VideoTrackView in a VideoTrimmer, using the VideoCompositionTimeline 
    // track logic for Cueing-In/Out, and then wrapping each trim as independent. So this class takes an Index representing
    // a track in the VideoCompositionTimeline knowing that there is only one page per track. 
    //
    internal class VideoTrackViewModel : DisposableViewModelBase, IVideoTrackViewModel, IDisposable, INotifyPropertyChanged, IViewModelBase
    {
        /// <summary>
        /// Start, End and the trims are all read from the shared timeline, so this view model holds
        /// no trim state of its own.
        /// </summary>
        private IVideoCompositionTimelineViewModel m_videoCompositionTimelineViewModel;
        private int m_trackIndex;

        public VideoTrackViewModel(int trackIndex, IVideoCompositionTimelineViewModel videoCompositionTimelineViewModel)
            : base()
        {
            m_trackIndex = trackIndex;
            m_videoCompositionTimelineViewModel = videoCompositionTimelineViewModel;
        }

        /// <summary>
        /// Dropping the timeline reference means any property read after disposal throws instead of
        /// reaching the timeline.
        /// </summary>
        protected override void DisposeDerived()
        {
            m_videoCompositionTimelineViewModel = null;

            base.DisposeDerived();
        }


        public long CompositionStart
        {
            get { return m_videoCompositionTimelineViewModel.Start; }
        }

        public long CompositionEnd
        {
            get { return m_videoCompositionTimelineViewModel.End; }
        }

        public long Start
        {
            get { return m_videoCompositionTimelineViewModel.GetTrackStart(m_trackIndex); }
        }


        public long End
        {
            get { return m_videoCompositionTimelineViewModel.GetTrackEnd(m_trackIndex); }
        }

        /// <summary>
        /// Moving the start can also move the end on the timeline, so both Start and End are
        /// raised.
        /// </summary>
        public void ModifyStart(int deltaFrames)
        {
            m_videoCompositionTimelineViewModel.ModifyTrackStart(m_trackIndex, deltaFrames);
            RaisePropertyChanged("Start");
            RaisePropertyChanged("End");
        }
    }
}
