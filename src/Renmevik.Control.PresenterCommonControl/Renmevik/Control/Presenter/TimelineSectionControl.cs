/*
 * Draws the progressive download progress of a timeline section as one rectangle per download
 * segment, placed relative to the section's cue range. Init must run first. It stores the view
 * model and subscribes to both its property changes and the control's size changes. Both events
 * redraw the rectangles through UpdateProgressBars. Each rectangle takes its fill from a prototype
 * rectangle.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using Renmevik.Component.Media;
using Renmevik.Windows;

using Renmevik.ViewModel.Media;

namespace Renmevik.Control.Presenter
{
    using Math = System.Math;
    /// <summary>
    /// A simple section or range for media
    /// </summary>
    public partial class TimelineSectionControl : Control.Common.DFUserControl
    {
        /// <summary>
        /// This is set only by Init, and the redraw handlers read it, so they rely on Init having
        /// run.
        /// </summary>
        ITimelineSectionViewModel m_timelineSectionViewModel;

        public TimelineSectionControl()
        {
            InitializeComponent();
        }

        public void Init(ITimelineSectionViewModel timelineSectionViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            base.Init(timelineSectionViewModel, commandBindings);

            m_timelineSectionViewModel = timelineSectionViewModel;
            m_timelineSectionViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_timelineSectionViewModel_PropertyChanged);
            SizeChanged += new SizeChangedEventHandler(TimelineSectionControl_SizeChanged);

            SetDataContext();
        }

        public FrameworkElement PlayRangeRectContainer { get { return m_playRangeRectContainer; } }
        public FrameworkElement PlayRangeRect { get { return m_playRangeRect; } }

        public FrameworkElement SectorDurationRectContainer { get { return m_sectorDurationRectContainer; } }
        public FrameworkElement SectorDurationRect { get { return m_sectorDurationRect; } }

        protected void UpdateProgressBars()
        {
            if (m_timelineSectionViewModel.ProgressiveDownloadManager == null)
                return;

            // Create a rectangle for each segment
            int downloadSegmentCount = m_timelineSectionViewModel.ProgressiveDownloadManager.DownloadSegmentCount;
            // Rectangles are rebuilt only when the segment count changes. Otherwise the existing
            // children are reused and just repositioned, which is why the later loop can cast each
            // child by index.
            if (downloadSegmentCount != m_progressiveDownloadContainer.Children.Count)
            {
                m_progressiveDownloadContainer.Children.Clear();
                for (int i = 0; i < downloadSegmentCount; ++i)
                {
                    Rectangle downloadRect = new Rectangle();

                    m_progressiveDownloadContainer.Children.Add(downloadRect);
                }
            }

            // Update the existing rectangles
            double maxWidth = m_progressiveDownloadContainer.ActualWidth;
            double canvasHeight = m_progressiveDownloadContainer.ActualHeight;

            double cueInSec = 0.0;
            double cueOutSec = 1.0;
            // The segment bounds are fractions of the whole media, so the cue points are scaled by
            // the media duration. When the media has no positive length, the defaults 0..1 are
            // kept and every rectangle is collapsed below, which avoids dividing by zero.
            long mediaDuration = m_timelineSectionViewModel.Section.MediaProperties.Duration;
            if (mediaDuration > 0)
            {
                // For example, CueIn 25 and CueOut 75 with a duration of 100 give a cue range of
                // 0.25 to 0.75, in the same fractional units as the segment bounds.
                cueInSec = (double)m_timelineSectionViewModel.CueIn / (double)mediaDuration;
                cueOutSec = (double)m_timelineSectionViewModel.CueOut / (double)mediaDuration;
            }
            double cueDurationSec = cueOutSec - cueInSec;

            for (int i = 0; i < downloadSegmentCount; ++i)
            {
                Rectangle downloadRect = (Rectangle)m_progressiveDownloadContainer.Children[i];
                ProgressiveDownloadSegment downloadSegment = m_timelineSectionViewModel.ProgressiveDownloadManager.GetDownloadSegment(i);

                downloadRect.Fill = m_progressiveDownloadRectProto.Fill;

                // Determine the rectangle position
                if (mediaDuration > 0 && cueDurationSec > 0 && downloadSegment.m_start < cueOutSec && downloadSegment.m_end > cueInSec)
                {
                    // This maps the segment onto 0 to 1 across the cue range. With a cue range of
                    // 0.25 to 0.75, a segment from 0.5 to 1.0 gives 0.5 to 1.5. The clamping below
                    // trims that to 0.5 to 1.0, so the rectangle covers the right half of the
                    // container.
                    double segmentStart = (downloadSegment.m_start - cueInSec) / cueDurationSec;
                    double segmentEnd = (downloadSegment.m_end - cueInSec) / cueDurationSec;

                    segmentStart = Math.Max(segmentStart, 0.0);
                    segmentStart = Math.Min(segmentStart, 1.0);
                    
                    segmentEnd = Math.Min(segmentEnd, 1.0);
                    // This keeps the end from falling before the start, so the width is never
                    // negative.
                    segmentEnd = Math.Max(segmentStart, segmentEnd);

                    // The positions use ActualWidth, which is zero before layout. The SizeChanged
                    // handler redraws once the real size is known.
                    double x = segmentStart * maxWidth;
                    double width = (segmentEnd - segmentStart) * maxWidth;

                    UIHelper.SetX(downloadRect, x);
                    UIHelper.SetY(downloadRect, 0);
                    downloadRect.Width = width;
                    downloadRect.Height = canvasHeight;
                }
                else
                {
                    UIHelper.SetX(downloadRect, 0);
                    UIHelper.SetY(downloadRect, 0);
                    downloadRect.Width = 0.0;
                    downloadRect.Height = 0.0;
                }
            }
        }

        void m_timelineSectionViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of the download manager property causes a redraw here. Cue point
            // changes alone do not reposition the rectangles.
            if (IsProperty(sender, e, "ProgressiveDownloadManager"))
            {
                UpdateProgressBars();
            }
        }

        void TimelineSectionControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateProgressBars();
        }
    }
}
