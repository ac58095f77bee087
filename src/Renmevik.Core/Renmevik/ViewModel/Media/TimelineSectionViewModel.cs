/*
 * Holds what a timeline needs to draw one presenter section: the section's cue range copied at
 * construction, optional play and zoom sub-ranges, and relative start and end positions. Unset
 * play and zoom bounds are held as long.MinValue and long.MaxValue. Their getters clamp to the
 * section's cues, so an unset bound reads as the section edge. The constructor subscribes to the
 * download manager's progress event when a manager is given, and DisposeDerived removes the
 * handler. Each progress change is re-raised as a ProgressiveDownloadManager property change so
 * bindings refresh.
 */
using System;
using System.Linq;

using Renmevik.Model.Presenter;
using Renmevik.Component.Media;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// Class that holds all the necessary information to be displayed on the timeline
    /// </summary>
    public class TimelineSectionViewModel : DisposableViewModelBase, ITimelineSectionViewModel
    {
        private IPresenterItemSection m_section;
        private IProgressiveDownloadManager m_progressiveDownloadManager;
        private long m_cueIn;
        private long m_cueOut;
        private long m_playRangeCueIn;
        private long m_playRangeCueOut;
        private long m_zoomRangeCueIn;
        private long m_zoomRangeCueOut;
        private double m_relativeCueIn;
        private double m_relativeCueOut;

        #region Constructors

        public TimelineSectionViewModel(IPresenterItemSection section, IProgressiveDownloadManager progressiveDownloadManager)
        {
            m_section = section;
            m_progressiveDownloadManager = progressiveDownloadManager;
            // Cues are copied once; assigning Section later does not update them.
            m_cueIn = m_section.CueIn;
            m_cueOut = m_section.CueOut;
            m_playRangeCueIn = long.MinValue;
            m_playRangeCueOut = long.MaxValue;
            m_zoomRangeCueIn = long.MinValue;
            m_zoomRangeCueOut = long.MaxValue;
            // NegativeInfinity keeps IsInitialized false until a non-negative RelativeCueIn is
            // assigned.
            m_relativeCueIn = double.NegativeInfinity;
            m_relativeCueOut = double.NegativeInfinity;
            if (m_progressiveDownloadManager != null)
            {
                m_progressiveDownloadManager.DownloadProgressChanged += new DownloadProgressChangedHandler(m_progressiveDownloadManager_DownloadProgressChanged);
            }
        }
        #endregion //Constructors

        #region Methods - Overriden

        protected override void DisposeDerived()
        {
            if (m_progressiveDownloadManager != null)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                m_progressiveDownloadManager.DownloadProgressChanged -= new DownloadProgressChangedHandler(m_progressiveDownloadManager_DownloadProgressChanged);
            }
        }
        #endregion //Methods - Overriden


        #region Properties - ITimelineSectionViewModel Members

        public IPresenterItemSection Section
        {
            get { return m_section; }
            set { m_section = value; }
        }

        public IProgressiveDownloadManager ProgressiveDownloadManager
        {
            get { return m_progressiveDownloadManager; }
            set { m_progressiveDownloadManager = value; }
        }

        public bool IsInitialized
        {
            // Only RelativeCueIn is checked; RelativeCueOut may still be unset.
            get { return m_relativeCueIn >= 0; }
        }

        public long CueIn
        {
            get { return m_cueIn; }
            set { m_cueIn = value; }
        }

        public long CueOut
        {
            get { return m_cueOut; }
            set { m_cueOut = value; }
        }

        public long Duration
        {
            // Never below 1: cues of 500 and 500, or 600 and 500, both give 1. The setter moves
            // CueOut instead, so setting 0 and then reading gives 1.
            get { return System.Math.Max(m_cueOut - m_cueIn, 1); }
            set { m_cueOut = m_cueIn + value; }
        }

        public long PlayRangeCueIn
        {
            // Example with CueIn 100: unset gives 100, 200 gives 200, and 50 gives 100.
            get { return System.Math.Max(m_playRangeCueIn, m_cueIn); }
            set { m_playRangeCueIn = value; }
        }

        public long PlayRangeCueOut
        {
            get { return System.Math.Min(m_playRangeCueOut, m_cueOut); }
            set { m_playRangeCueOut = value; }
        }

        public bool IsPlayRangeValid
        {
            // Tests the raw fields, so a bound set outside the section still counts as valid even
            // though the getters clamp it.
            get { return m_playRangeCueIn != long.MinValue && m_playRangeCueOut != long.MaxValue; }
        }

        public long ZoomRangeCueIn
        {
            get { return System.Math.Max(m_zoomRangeCueIn, m_cueIn); }
            set { m_zoomRangeCueIn = value; }
        }

        public long ZoomRangeCueOut
        {
            get { return System.Math.Min(m_zoomRangeCueOut, m_cueOut); }
            set { m_zoomRangeCueOut = value; }
        }

        public bool IsZoomRangeValid
        {
            get { return m_zoomRangeCueIn != long.MinValue && m_zoomRangeCueOut != long.MaxValue; }
        }

        public double RelativeCueIn
        {
            get { return m_relativeCueIn; }
            set { m_relativeCueIn = value; }
        }

        public double RelativeCueOut
        {
            get { return m_relativeCueOut; }
            set { m_relativeCueOut = value; }
        }
        #endregion //Properties - ITimelineSectionViewModel Members

        void m_progressiveDownloadManager_DownloadProgressChanged(IProgressiveDownloadManager sender)
        {
            RaisePropertyChanged("ProgressiveDownloadManager");
        }
    }
}
