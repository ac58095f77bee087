/*
 * Draws a video timeline as a row of sections, each sized by its share of the total duration. Each
 * sector gets a marker, and the timeline also shows a play range bar, a zoom mask and a tooltip
 * for the marker nearest the mouse. Init stores the video player view model and listens to its
 * PropertyChanged. List and filter changes rebuild the section controls and markers through
 * CreateTimelineItems, and list, filter and duration changes invalidate arrangement so
 * ArrangePrivate recomputes positions. ArrangePrivate and the highlight handler rely on the child
 * order that CreateTimelineItems produced. Mouse events from markers and the slider's active
 * region feed UpdateCurrentMarker, which keeps m_currentMarker, highlights it and positions the
 * sector tooltip.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Media;
using Renmevik.Windows;
using Renmevik.Component.Media;
using Renmevik.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.Control.Common;

namespace Renmevik.Control.Presenter
{
  using Math = System.Math;
  /// <summary>
  /// Interaction logic for TimelineControl.xaml
  /// </summary>
  public partial class TimelineControl : DFUserControl
  {
    /// <summary>
    /// The video player view model on which this timeline is based on
    /// </summary>
    private IVideoPlayerViewModel m_videoPlayerViewModel;

    /// <summary>
    /// Stores the active mouse region to attach the MouseEnter and MouseLeave event
    /// </summary>
    FrameworkElement m_sliderActiveRegion = null;
    /// <summary>
    /// The marker which is currently highlighted as its mouse location is near to
    /// </summary>
    MarkerControl m_currentMarker;
    /// <summary>
    /// Fixed layout sizes in device independent pixels. The outer margins reserve space left and
    /// right of the slider. The section margins and border are per-section spacing, which
    /// ArrangePrivate scales down when many sections share a narrow timeline.
    /// </summary>
    readonly double m_leftMargin = 3;
    readonly double m_rightMargin = 4;
    readonly double m_sectionLeftMargin = 2;
    readonly double m_sectionRightMargin = 1;
    readonly double m_sectionBorder = 1;
    /// <summary>
    /// Window around the playhead, in sector container coordinates, in which the cursor counts as
    /// over the thumb: within 14 horizontally and between -18 and 14 vertically. The same
    /// horizontal distance decides whether ThumbExtra is shown.
    /// </summary>
    readonly double m_thumbExtraDistX = 14;
    readonly double m_thumbExtraMinY = -18;
    readonly double m_thumbExtraMaxY = 14;

    /// <summary>
    /// Occurs when the zoom range position on the timeline is set or changed (in device independent pixel).
    /// </summary>
    public event ZoomRangeArrangedHandler ZoomRangeArranged;

    /// <summary>
    /// Occurs when the play range position on the timeline is set or changed (in device independent pixel).
    /// </summary>
    public event PlayRangeArrangedHandler PlayRangeArranged;

    /// <summary>
    /// Constructor
    /// </summary>
    public TimelineControl()
    {
      InitializeComponent();
      // Repositions the tooltip whenever its own size changes, since its size is only known after
      // a new sector is bound and layout has measured it.
      m_sectorTooltip.SizeChanged += new SizeChangedEventHandler(m_sectorTooltip_SizeChanged);
    }


    /// <summary>
    /// Initializes the component
    /// </summary>
    /// <param name="videoPlayerViewModel"></param>
    /// <param name="commandBindings"></param>
    public void Init(IVideoPlayerViewModel videoPlayerViewModel, CommandBindingCollection commandBindings)
    {
      // Base initialisation runs before the view model is stored; until m_videoPlayerViewModel is
      // set, ArrangePrivate returns without arranging anything.
      base.Init(videoPlayerViewModel, commandBindings);
      m_videoPlayerViewModel = videoPlayerViewModel;
      videoPlayerViewModel.PropertyChanged += videoPlayerViewModel_PropertyChanged;

      // The tooltip starts with no sector bound; UpdateCurrentMarker binds one when a marker
      // becomes current.
      m_sectorTooltip.DataContext = null;
      SetDataContext();

      // The message box hook is optional; without a local shell handler, no drag cancelling is
      // wired up.
      if (this.SystemUIHandler.LocalShellHandler != null)
      {
        SystemUIHandler.LocalShellHandler.MessageBoxOpened += SystemUIHandler_MessageBoxOpened;
      }
    }

    /// <summary>
    /// Combined left offset, 3 + 2 = 5 pixels, from the control edge to where the first section's
    /// border starts, using the unscaled section margin.
    /// </summary>
    internal double LeftMargin
    {
      get { return m_leftMargin + m_sectionLeftMargin; }
    }

    /// <summary>
    /// Combined right padding, 4 + 1 = 5 pixels, using the unscaled section margin.
    /// </summary>
    internal double RightMargin
    {
      get { return m_rightMargin + m_sectionRightMargin; }
    }

    /// <summary>
    /// Calculates the sizes of the arranged items on the timeline
    /// </summary>
    /// <param name="finalSize"></param>
    /// <returns></returns>
    protected override Size ArrangeOverride(Size finalSize)
    {
      // Every normal layout pass arranges both the regular items and the special marker.
      return ArrangePrivate(finalSize, true, true);
    }

    /// <summary>
    /// Arranges the controls
    /// </summary>
    /// <param name="finalSize"></param>
    /// <param name="bRegularItems"></param>
    /// <param name="bSpecialItem"></param>
    /// <returns></returns>
    private Size ArrangePrivate(Size finalSize, bool bRegularItems, bool bSpecialItem)
    {
      // Until Init has run there is no data, so the size is accepted as is and base arrangement is
      // skipped.
      if (m_videoPlayerViewModel == null) //Not loaded yet
        return finalSize;

      // The slider may expose a different active region between passes, so the handlers are moved
      // from the old region to the current one. Removing with a new delegate works because
      // delegates for the same method and target compare equal.
      if (m_sliderActiveRegion != null)
      {
        m_sliderActiveRegion.MouseMove -= new MouseEventHandler(m_sliderActiveRegion_MouseMove);
        m_sliderActiveRegion.MouseEnter -= new MouseEventHandler(m_sliderActiveRegion_MouseEnter);
        m_sliderActiveRegion.MouseLeave -= new MouseEventHandler(m_sliderActiveRegion_MouseLeave);
      }
      m_sliderActiveRegion = this.m_slider.ActiveRegion;
      if (m_sliderActiveRegion != null)
      {
        m_sliderActiveRegion.MouseMove += new MouseEventHandler(m_sliderActiveRegion_MouseMove);
        m_sliderActiveRegion.MouseEnter += new MouseEventHandler(m_sliderActiveRegion_MouseEnter);
        m_sliderActiveRegion.MouseLeave += new MouseEventHandler(m_sliderActiveRegion_MouseLeave);
      }

      int sectionCount = m_videoPlayerViewModel.TimelineSectionViewModelList.Count;
      // there might not be any timeline sections yet because this function can already be called even before
      // the timeline sections or the video has been loaded yet
      if (sectionCount > 0)
      {
        // Width left for sections after the outer margins; for example, 107 wide gives 107 - 7 =
        // 100. A negative result means the control is too narrow, and nothing is arranged.
        double availableWidth = finalSize.Width - (m_leftMargin + m_rightMargin);
        if (availableWidth < 0)
          return finalSize;

        // Local copies, so the scaling below leaves the readonly defaults intact for the next
        // pass.
        double sectionLeftMarginTemp = m_sectionLeftMargin;
        double sectionRightMarginTemp = m_sectionRightMargin;
        double sectionBorderTemp = m_sectionBorder;

        // calculate height stuff
        double height = finalSize.Height * 0.5;
        // Sections take half the height, centred. For a height of 30, height is 15, offsetY is
        // floor(15) * 0.5 = 7.5, and markers sit at markerY = 7.5 + 15 - 1 = 21.5, along the
        // bottom of the sections.
        double offsetY = Math.Floor(finalSize.Height - height) * 0.5;
        double markerY = offsetY + height - 1;

        if (bRegularItems)
        {
          // arrange the slider
          m_slider.Arrange(new Rect(m_leftMargin, 0, availableWidth, finalSize.Height));
          // The section container spans the whole control, and its children are placed at the
          // absolute X values computed below.
          m_sectionContainer.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));

          // clip the sector containers to the control bounds
          RectangleGeometry clipSectorContainer = new RectangleGeometry();
          clipSectorContainer.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
          m_sectorContainer.Clip = clipSectorContainer;
          RectangleGeometry clipTempSectorContainer = new RectangleGeometry();
          clipTempSectorContainer.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
          m_tempSectorContainer.Clip = clipTempSectorContainer;
        }

        // width taken up by the margins and borders of all sections
        double minSectionWidth = sectionCount * (sectionLeftMarginTemp + sectionRightMarginTemp + 2 * sectionBorderTemp);
        // Margins and borders may take at most 40 percent of the width; the other 60 percent is
        // kept for section contents.
        double minAvailableWidth = availableWidth * 0.6;
        double scalableWidth = availableWidth - minSectionWidth;
        // Example: 100 available with 10 sections needs 10 * (2 + 1 + 2) = 50 fixed, leaving 50,
        // which is below 60. The ratio (100 - 60) / 50 = 0.8 shrinks the margins to 1.6 and 0.8
        // and the border to 0.8, so the fixed width becomes 40 and the scalable width exactly 60.
        if (scalableWidth < minAvailableWidth)
        {
          // scale the sector margins down
          double ratio = (availableWidth - minAvailableWidth) / minSectionWidth;

          sectionLeftMarginTemp *= ratio;
          sectionRightMarginTemp *= ratio;
          sectionBorderTemp *= ratio;

          minSectionWidth = sectionCount * (sectionLeftMarginTemp + sectionRightMarginTemp + 2 * sectionBorderTemp);
          scalableWidth = availableWidth - minSectionWidth;
        }

        // Sum of all section durations; each section's width is its duration divided by this sum.
        long totalSectorDuration = 0;
        foreach (ITimelineSectionViewModel timelineSectionViewModel in m_videoPlayerViewModel.TimelineSectionViewModelList)
        {
          totalSectorDuration += timelineSectionViewModel.Duration;
        }

        // arrange the timeline section
        long sectionDurationAccum = 0;
        // The first pass sets RelativeCueIn and RelativeCueOut as duration fractions; for example,
        // durations 30 and 90 give 0 to 0.25 and 0.25 to 1. The layout loop below overwrites both
        // with pixel-based fractions.
        foreach (ITimelineSectionViewModel timelineSectionViewModel in m_videoPlayerViewModel.TimelineSectionViewModelList)
        {
          timelineSectionViewModel.RelativeCueIn = (double)sectionDurationAccum / totalSectorDuration;
          sectionDurationAccum += timelineSectionViewModel.Duration;
          timelineSectionViewModel.RelativeCueOut = (double)sectionDurationAccum / totalSectorDuration;
        }

        // Hide the zoom region complement rectangles
        // This seems to be a better solution than visibility=Hidden on these elements, which seems to cause framerate spikes
        m_zoomRangeComplementRects.Opacity = 0;

        // xStart walks left to right across the sections. sectorIndex counts markers across all
        // sections, because m_sectorContainer holds every section's markers in one flat list, in
        // the order CreateTimelineItems added them.
        double xStart = m_leftMargin;
        int sectorIndex = 0;
        for (int timelineSectionIndex = 0; timelineSectionIndex < sectionCount; timelineSectionIndex++)
        {
          ITimelineSectionViewModel timelineSectionViewModel = m_videoPlayerViewModel.TimelineSectionViewModelList[timelineSectionIndex];
          // The child index matches the list index only while the children were built from the
          // current list by CreateTimelineItems.
          TimelineSectionControl tsc = (TimelineSectionControl)m_sectionContainer.Children[timelineSectionIndex];

          // With a total of 120, a section of 30 and a scalable width of 60, the section gets 15
          // pixels of content and 15 + 2 * 0.8 = 16.6 including borders.
          double sectionWidth = ((double)timelineSectionViewModel.Duration / totalSectorDuration) * scalableWidth;
          double sectionContainerWidth = sectionWidth + 2 * sectionBorderTemp;

          // sectionGradientX is where the section's border starts; sectionX, one border further
          // right, is where the section's CueIn maps to.
          double sectionGradientX = xStart + sectionLeftMarginTemp;
          double sectionX = sectionGradientX + sectionBorderTemp;

          if (bRegularItems)
          {
            tsc.Arrange(new Rect(sectionGradientX, offsetY, sectionContainerWidth, height));
          }

          if (timelineSectionViewModel.IsPlayRangeValid &&
              (timelineSectionViewModel.PlayRangeCueIn >= timelineSectionViewModel.CueIn
              || timelineSectionViewModel.PlayRangeCueOut < timelineSectionViewModel.CueOut))
          {
            // Offsets are relative to the section content: the time since the section's CueIn over
            // its Duration, scaled by sectionWidth. The width is kept at least 0.01, so an empty
            // range still has a positive size.
            double playRangeCueInOffset = (double)(timelineSectionViewModel.PlayRangeCueIn - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration * sectionWidth;
            double playRangeCueOutOffset = (double)(timelineSectionViewModel.PlayRangeCueOut - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration * sectionWidth;
            double playRangeHeight = tsc.PlayRangeRectContainer.ActualHeight;

            UIHelper.SetX(tsc.PlayRangeRect, playRangeCueInOffset);
            tsc.PlayRangeRect.Width = Math.Max(0.01, playRangeCueOutOffset - playRangeCueInOffset);
            tsc.PlayRangeRect.Height = playRangeHeight;
            tsc.PlayRangeRect.Opacity = 1;

            if (PlayRangeArranged != null)
            {
              //// It is NECESSARY to update the UI first, then send the message
              ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
              {
                // Notify others about the change in play range
                Point deviceCoord = MouseHelper.GetAbsolutePosition(tsc.PlayRangeRect);
                // The deferred callback reads the rectangle's actual size and screen position
                // after this layout has applied. tsc is declared inside the loop, so each callback
                // refers to its own section. Listeners are only told when GetAbsolutePosition
                // yields an X above negative infinity.
                if (deviceCoord.X > Double.NegativeInfinity)
                {
                  Rect playRangeRect = new Rect(deviceCoord.X, deviceCoord.Y, tsc.PlayRangeRect.ActualWidth, tsc.PlayRangeRect.ActualHeight);
                  PlayRangeArranged(this, playRangeRect);
                }
              }));
            }
          }
          else
          {
            // Without a valid play range, the bar stays in the layout but is made fully
            // transparent.
            tsc.PlayRangeRect.Opacity = 0;
          }

          /// set zoom mask rectangles
          if (timelineSectionViewModel.IsZoomRangeValid)
          {
            // Zoom bounds become absolute X values in the control, measured from sectionGradientX.
            // The two complement rectangles cover everything left of zoomOffsetMinX and right of
            // zoomOffsetMaxX up to the control's width, and m_zoomRangeRect covers the span
            // between.
            double zoomOffsetRelative = (double)(timelineSectionViewModel.ZoomRangeCueIn - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration;
            double zoomOffsetMinX = sectionGradientX + zoomOffsetRelative * sectionWidth;
            double zoomWidthRelative = (double)(timelineSectionViewModel.ZoomRangeCueOut - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration;
            double zoomOffsetMaxX = sectionGradientX + zoomWidthRelative * sectionWidth;
            double canvasWidth = this.ActualWidth;
            double containerHeight = this.ActualHeight;

            UIHelper.SetX(m_zoomRangeComplementRect0, 0.0);
            m_zoomRangeComplementRect0.Width = zoomOffsetMinX;
            m_zoomRangeComplementRect0.Height = containerHeight;

            UIHelper.SetX(m_zoomRangeComplementRect1, zoomOffsetMaxX);
            m_zoomRangeComplementRect1.Width = canvasWidth - zoomOffsetMaxX;
            m_zoomRangeComplementRect1.Height = containerHeight;

            UIHelper.SetX(m_zoomRangeRect, zoomOffsetMinX);
            m_zoomRangeRect.Width = zoomOffsetMaxX - zoomOffsetMinX;
            m_zoomRangeRect.Height = containerHeight;

            // Make the zoom mask visible
            m_zoomRangeComplementRects.Opacity = 1;

            if (ZoomRangeArranged != null)
            {
              //// It is NECESSARY to update the UI first, then send the message
              ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
              {
                // Notify others about the change in zoom range
                Point deviceCoord = MouseHelper.GetAbsolutePosition(m_zoomRangeRect);
                // Both the zoom rectangle and this section's play range rectangle need a finite
                // position. The reported zoom height is the control height captured during
                // arrangement.
                Point deviceCoord2 = MouseHelper.GetAbsolutePosition(tsc.PlayRangeRect);

                if (deviceCoord.X > Double.NegativeInfinity && deviceCoord2.X > Double.NegativeInfinity)
                {
                  Rect zoomRange = new Rect(deviceCoord.X, deviceCoord.Y, m_zoomRangeRect.ActualWidth, containerHeight);

                  Rect playRangeRect = new Rect(deviceCoord2.X, deviceCoord2.Y, tsc.PlayRangeRect.ActualWidth, tsc.PlayRangeRect.ActualHeight);

                  ZoomRangeArranged(this, zoomRange, playRangeRect);
                }
              }));
            }
          }

          // set relative cue in and out time for moving the cue
          timelineSectionViewModel.RelativeCueIn = (sectionX - m_leftMargin) / availableWidth;
          // These replace the duration fractions from the first pass with the content's position
          // within availableWidth; for example, sectionX 5 with margin 3 and width 100 gives a cue
          // in of 0.02, and the cue out adds sectionWidth.
          timelineSectionViewModel.RelativeCueOut = (sectionX - m_leftMargin + sectionWidth) / availableWidth;

          // The view model itself serves as the filter that decides which sectors are accepted.
          ISectorNavigationFilter sectorNavigationFilter = m_videoPlayerViewModel;
          IPresenterItemSection section = timelineSectionViewModel.Section;

          if (bSpecialItem)
          {
            /// Arrange the special sector
            /// This is a special segment which does not belong to the sector list of any section.
            /// It is therefore currently neither possible to create nor to edit the special sector
            IPresenterItemSector specialSector = m_videoPlayerViewModel.SpecialSector;
            // The special marker is arranged only in the section that owns its sector. If the
            // filter rejects the sector, the marker is hidden and keeps its last position.
            if (specialSector != null)
            {
              if (specialSector.ParentSection == section)
              {
                if (sectorNavigationFilter.AcceptsSector(specialSector))
                {
                  // The special marker uses the same time-to-pixel mapping as regular markers, but
                  // sits 3 pixels higher.
                  double offset = ((double)(specialSector.CueIn - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration) * sectionWidth;
                  MarkerControl marker = GetSpecialMarker(specialSector);
                  UIHelper.SetX(marker, sectionX + offset);
                  UIHelper.SetY(marker, markerY - 3d);
                }
                else
                {
                  GetSpecialMarker(specialSector).Visibility = Visibility.Hidden;
                }
              }
            }
          }//if (bSpecialItem)


          /// Arrange all the sectors in the sector list
          for (int sectorListIndex = 0; sectorListIndex < section.SectorList.Count; sectorListIndex++, sectorIndex++)
          {
            IPresenterItemSector sector = section.SectorList[sectorListIndex];
            // Markers line up with sectors only while this flat order matches the one
            // CreateTimelineItems built.
            MarkerControl marker = (MarkerControl)m_sectorContainer.Children[sectorIndex];

            // Sectors that are not segments, and normal segments, share the normal style; every
            // other segment type gets the annotation style.
            IPresenterItemSegment segment = sector as IPresenterItemSegment;
            if (segment == null)
              marker.Style = m_normalMarkerProto.Style;
            else if (segment.SegmentType == SegmentTypeEnum.Normal)
              marker.Style = m_normalMarkerProto.Style;
            else
              marker.Style = m_annotationMarkerProto.Style;

            bool acceptSector = sectorNavigationFilter.AcceptsSector(sector);
            // A rejected sector is still shown unless single-sector mode is on, and a sector
            // without valid cues is never shown. Hidden markers move to X 0 but keep markerY.
            if ((acceptSector || !m_videoPlayerViewModel.IsSingleSectorMode) && sector.HasValidCues)
            {
              double offset = ((double)(sector.CueIn - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration) * sectionWidth;
              UIHelper.SetX(marker, sectionX + offset);
              UIHelper.SetY(marker, markerY);
              marker.Visibility = Visibility.Visible;
            }
            else
            {
              UIHelper.SetX(marker, 0);
              UIHelper.SetY(marker, markerY);
              marker.Visibility = Visibility.Hidden;
            }
          } // for (int sectorListIndex = 0; sectorListIndex < section.SectorList.Count; sectorListIndex++)

          // move start pos for next section
          xStart += sectionLeftMarginTemp + sectionContainerWidth + sectionRightMarginTemp;
        } // for (int timelineSectionIndex = 0; timelineSectionIndex < sectionCount; timelineSectionIndex++)
      } // if (sectionCount > 0)

      // Base arrangement runs only after a complete pass; the early returns above skip it.
      return base.ArrangeOverride(finalSize);
    }

    /// <summary>
    /// Rebuilds all section controls and markers from the view model, after unhooking and
    /// destroying the old markers. It needs Init to have stored the view model. The child order
    /// created here is what ArrangePrivate and marker_MarkerHighlightStateChanged index into.
    /// </summary>
    internal void CreateTimelineItems()
    {
      foreach (UIElement child in m_sectorContainer.Children)
      {
        MarkerControl marker = child as MarkerControl;
        if (marker != null)
        {
          marker.MarkerHighlightStateChanged -= marker_MarkerHighlightStateChanged;
          marker.Destroy();
        }
      }
      m_sectionContainer.Children.Clear();
      m_sectorContainer.Children.Clear();

      foreach (ITimelineSectionViewModel timelineSectionViewModel in m_videoPlayerViewModel.TimelineSectionViewModelList)
      {
        TimelineSectionControl tsc = new TimelineSectionControl();
        tsc.Init(timelineSectionViewModel, this.GlobalCommandBindings);
        m_sectionContainer.Children.Add(tsc);


        IPresenterItemSection section = timelineSectionViewModel.Section;
        for (int sectorListIndex = 0; sectorListIndex < section.SectorList.Count; sectorListIndex++)
        {
          IPresenterItemSector sector = section.SectorList[sectorListIndex];

          MarkerControl marker = new MarkerControl();
          marker.Init(sector);
          marker.MarkerHighlightStateChanged += new MarkerHighlightStateChangedHandler(marker_MarkerHighlightStateChanged);
          bool shouldAddEventHandler = true;

          IPresenterItemSegment segment = sector as IPresenterItemSegment;
          IMatchPlayerViewModel matchPlayerViewModel = m_videoPlayerViewModel as IMatchPlayerViewModel;
          // For a match player, a segment whose type is switched off by ShowNormalSegments or
          // ShowAnnotationSegments gets no mouse handlers, so it cannot be clicked or hovered.
          if (segment != null && matchPlayerViewModel != null)
          {
            shouldAddEventHandler = (segment.SegmentType == SegmentTypeEnum.Normal && matchPlayerViewModel.ShowNormalSegments)
                              || (segment.SegmentType == SegmentTypeEnum.Annotation && matchPlayerViewModel.ShowAnnotationSegments);
          }

          if (shouldAddEventHandler)
          {
            marker.MouseLeftButtonUp += new MouseButtonEventHandler(marker_MouseLeftButtonUp);
            marker.MouseEnter += new MouseEventHandler(marker_MouseEnter);
            marker.MouseLeave += new MouseEventHandler(marker_MouseLeave);
            marker.MouseMove += new MouseEventHandler(marker_MouseMove);
          }

          // Every sector's marker is added, even without mouse handlers, so marker indices keep
          // matching sector positions.
          m_sectorContainer.Children.Add(marker);

        }
      }
    }

    /// <summary>
    /// Shows the sector's extent as a duration bar in its owning section, or hides that bar when
    /// highlighting ends. Nothing happens unless the sector's Extension is an
    /// IPresenterItemViewModel.
    /// </summary>
    void marker_MarkerHighlightStateChanged(MarkerControl markerControl, bool isHighlighted)
    {
      IPresenterItemSector sector = markerControl.DataContext as IPresenterItemSector;
      IPresenterItemViewModel presenterItemControlData = sector != null ? sector.Extension as IPresenterItemViewModel : null;
      if (presenterItemControlData != null)
      {
        int sectionCount = m_videoPlayerViewModel.TimelineSectionViewModelList.Count;
        for (int timelineSectionIndex = 0; timelineSectionIndex < sectionCount; timelineSectionIndex++)
        {
          ITimelineSectionViewModel timelineSectionViewModel = m_videoPlayerViewModel.TimelineSectionViewModelList[timelineSectionIndex];
          IPresenterItemSection section = timelineSectionViewModel.Section;
          TimelineSectionControl tsc = (TimelineSectionControl)m_sectionContainer.Children[timelineSectionIndex];

          if (section == sector.ParentSection)
          {
            if (isHighlighted)
            {
              // Uses the section control's width from the last layout, with positions taken as
              // fractions of the section's duration.
              double sectionWidth = tsc.ActualWidth;
              double durationRectCueIn = ((double)(sector.CueIn - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration) * sectionWidth;
              double durationRectCueOut = ((double)(sector.CueOut - timelineSectionViewModel.CueIn) / timelineSectionViewModel.Duration) * sectionWidth;
              double durationRectHeight = tsc.SectorDurationRectContainer.ActualHeight;

              UIHelper.SetX(tsc.SectorDurationRect, durationRectCueIn);
              tsc.SectorDurationRect.Width = durationRectCueOut - durationRectCueIn;
              tsc.SectorDurationRect.Height = durationRectHeight;
              tsc.SectorDurationRect.Opacity = 1;
            }
            else
            {
              tsc.SectorDurationRect.Opacity = 0;
            }
          }
        }
      }
    }

    private double GetPlayheadX()
    {
      // Without a thumb, the playhead is taken as X 0; otherwise the thumb's X is shifted 2 pixels
      // left in fullscreen and 2 pixels right otherwise.
      if (m_slider.Thumb == null)
        return 0;

      double thumbX = UIHelper.GetX(m_slider.Thumb);

      // X coordinate of the playhead (12px bitmap playhead between 5x2px of non-playhead pixels)
      if (SystemUIHandler.FullscreenHandler.IsFullscreen)
        return thumbX - 2;
      else
        return thumbX + 2;
    }

    /// <summary>
    /// ThumbExtra is shown only when sector tooltips are on and cursorX is within 14 pixels of the
    /// playhead; an infinite cursorX always hides it.
    /// </summary>
    private void UpdateThumbExtra(double cursorX)
    {
      if (m_slider.ThumbExtra != null)
      {
        double playheadX = GetPlayheadX();

        // show thumb extra?
        if (m_videoPlayerViewModel.HasSectorTooltip && Math.Abs(playheadX - cursorX) < m_thumbExtraDistX)
        {
          m_slider.ThumbExtra.Visibility = Visibility.Visible;
        }
        else
        {
          m_slider.ThumbExtra.Visibility = Visibility.Hidden;
        }
      }
    }

    /// <summary>
    /// Makes the visible marker nearest cursorX current. PositiveInfinity releases the marker,
    /// since every distance is then infinite and none is chosen. Otherwise the search starts from
    /// the current marker, so that marker is kept when no marker is within 12 pixels.
    /// </summary>
    private void UpdateCurrentMarker(double cursorX)
    {
      UpdateThumbExtra(cursorX);

      double minDistanceX = double.PositiveInfinity;
      MarkerControl newCurrentMarker = (cursorX == double.PositiveInfinity) ? null : m_currentMarker;

      // find the marker which is currently nearest to the mouse location
      foreach (UIElement uiElement in m_sectorContainer.Children)
      {
        MarkerControl marker = uiElement as MarkerControl;

        if (marker != null && marker.IsVisibleEx)
        {
          double markerX = UIHelper.GetX(marker);
          double distanceX = Math.Abs(cursorX - markerX);

          // A marker is only picked if it is closer than every earlier one and under 12 pixels
          // away. For example, with markers at 100 and 108 and the cursor at 105, 100 is picked at
          // distance 5, then replaced by 108 at distance 3.
          if (distanceX < minDistanceX)
          {
            minDistanceX = distanceX;

            // select this marker as current marker if it is nearer than 12px
            if (distanceX < 12)
            {
              newCurrentMarker = marker;
            }
          }
        }
      }

      if (newCurrentMarker != m_currentMarker)
      {
        // if the current marker is near the new marker, don't update the zoom state information yet
        // this is e.g. the case for holding shift and moving over markers close together
        bool updateZoomState = true;
        // Markers under 5 pixels apart count as one place, so both the unhighlight and highlight
        // calls below skip updating the zoom state.
        if (newCurrentMarker != null && m_currentMarker != null)
        {
          double currentX = UIHelper.GetX(newCurrentMarker);
          if (Math.Abs(UIHelper.GetX(m_currentMarker) - currentX) < 5)
            updateZoomState = false;
        }

        if (m_currentMarker != null)
        {
          // The old marker is unhighlighted before the new one is highlighted.
          m_currentMarker.Highlight(false, updateZoomState);
        }

        m_currentMarker = newCurrentMarker;

        if (m_currentMarker != null)
        {
          m_currentMarker.Highlight(true, updateZoomState);

          if (HasSectorTooltip)
          {
            m_sectorTooltipContainer.Opacity = 1;
            // The tooltip may be as wide as its container. Its data is bound before positioning,
            // and SetSectorTooltipX runs again from SizeChanged once the new content has been
            // measured.
            m_sectorTooltip.MaxWidth = m_sectorTooltipContainer.ActualWidth;
            IPresenterItemSector sector = m_currentMarker.DataContext as IPresenterItemSector;
            m_sectorTooltip.DataContext = sector;
            // update position synchronously
            SetSectorTooltipX();
          }
          else
          {
            m_sectorTooltipContainer.Opacity = 0;
            m_sectorTooltip.DataContext = null;
          }
        }
        else
        {
          m_sectorTooltipContainer.Opacity = 0;
          m_sectorTooltip.DataContext = null;
        }
      }
    }

    /// <summary>
    /// Places the tooltip above the current marker, doubled in size in fullscreen. It is offset
    /// left by half the scaled image width, then clamped to fit inside the container and to start
    /// at least 5 pixels from its left edge. For example, a marker at 200 with a 20 wide image at
    /// scale 2 gives 180; with a container of 300 and a scaled tooltip of 150, x becomes min(180,
    /// 150) = 150.
    /// </summary>
    private void SetSectorTooltipX()
    {
      if (m_currentMarker != null && HasSectorTooltip)
      {
        double scale = SystemUIHandler.FullscreenHandler.IsFullscreen ? 2.0 : 1.0;
        m_sectorTooltip.m_scaleTransform.ScaleX = scale;
        m_sectorTooltip.m_scaleTransform.ScaleY = scale;

        double scaledWidth = m_sectorTooltip.ActualWidth * scale;
        double scaledHeight = m_sectorTooltip.ActualHeight * scale;

        double x = UIHelper.GetX(m_currentMarker);
        x -= (scale * m_sectorTooltip.m_image.ActualWidth) / 2;
        x = Math.Min(x, m_sectorTooltipContainer.ActualWidth - scaledWidth);
        x = Math.Max(5, x);
        UIHelper.SetX(m_sectorTooltip, x);
        // The tooltip ends 2 pixels above the control's top, and its background spans the full
        // width, 4 pixels taller, leaving 2 pixels above and below the tooltip.
        UIHelper.SetY(m_sectorTooltip, -scaledHeight - 2);

        m_sectorTooltipBackground.Width = this.ActualWidth;
        m_sectorTooltipBackground.Height = scaledHeight + 4;
        UIHelper.SetY(m_sectorTooltipBackground, -m_sectorTooltipBackground.Height);
      }
    }

    /// <summary>
    /// False before Init, and whenever the view model turns sector tooltips off.
    /// </summary>
    private bool HasSectorTooltip
    {
      get
      {
        return m_videoPlayerViewModel != null && m_videoPlayerViewModel.HasSectorTooltip;
      }
    }

    /// <summary>
    /// Turns a mouse event into a cursor X in sector container coordinates. Inside the thumb
    /// window, the cursor X is used even slightly above the timeline, down to Y -18; outside it,
    /// any position above the container's top releases the current marker.
    /// </summary>
    private void UpdateCurrentMarker(MouseEventArgs e)
    {
      Point pos = e.GetPosition(this.m_sectorContainer);

      double playheadX = GetPlayheadX();

      if (Math.Abs(playheadX - pos.X) < m_thumbExtraDistX &&
        pos.Y > m_thumbExtraMinY && pos.Y < m_thumbExtraMaxY)
      {
        UpdateCurrentMarker(pos.X);
      }
      else
      {
        // cursor is above the timeline => release the current marker
        if (pos.Y < 0)
        {
          UpdateCurrentMarker(double.PositiveInfinity);
        }
        else
        {
          UpdateCurrentMarker(pos.X);
        }
      }
    }

    /// <summary>
    /// Picks the normal marker for plain sectors and normal segments, and the annotation marker for
    /// every other segment type; ArrangePrivate positions whichever is returned.
    /// </summary>
    private MarkerControl GetSpecialMarker(IPresenterItemSector specialSector)
    {
      IPresenterItemSegment segment = specialSector as IPresenterItemSegment;
      if (segment == null)
      {
        return m_selectedNormalMarker;
      }

      if (segment.SegmentType == SegmentTypeEnum.Normal)
      {
        return m_selectedNormalMarker;
      }

      return m_selectedAnnotationMarker;
    }

    /// <summary>
    /// Hides both special markers, then shows the one matching the current special sector and
    /// requests arrangement to place it. With no special sector, both stay hidden.
    /// </summary>
    private void UpdateSpecialMarker()
    {
      IPresenterItemSector specialSector = m_videoPlayerViewModel.SpecialSector;

      m_selectedNormalMarker.Visibility = Visibility.Hidden;
      m_selectedAnnotationMarker.Visibility = Visibility.Hidden;
      if (specialSector != null)
      {
        GetSpecialMarker(specialSector).Visibility = Visibility.Visible;
        this.InvalidateArrange();
      }
      // dim the sector markers when there is no sector tooltip
      m_sectorContainer.Opacity = HasSectorTooltip ? 1 : 0.15;
    }

    /// <summary>
    /// List, display filter and editing mode changes rebuild all items, since the markers and their
    /// mouse handlers depend on them; a duration change only needs new positions. When a special
    /// sector or tooltip change leaves tooltips off, the thumb extra, the tooltip and its binding
    /// are cleared at once.
    /// </summary>
    private void videoPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (IsProperty(sender, e, "TimelineSectionViewModelList")
          || IsProperty(sender, e, "ShowNormalSegments")
          || IsProperty(sender, e, "ShowAnnotationSegments")
          || IsProperty(sender, e, "IsInEditingMode"))
      {
        CreateTimelineItems();
        UpdateSpecialMarker();
        this.InvalidateArrange();
        return;
      }

      if (IsProperty(sender, e, "RelativeVideoDuration"))
      {
        this.InvalidateArrange();
        return;
      }

      if (IsProperty(sender, e, "SpecialSector") || IsProperty(sender, e, "HasSectorTooltip"))
      {
        UpdateSpecialMarker();
        if (!HasSectorTooltip)
        {
          UpdateThumbExtra(Double.NegativeInfinity);
          m_sectorTooltipContainer.Opacity = 0;
          m_sectorTooltip.DataContext = null;
        }

        return;
      }
    }

    /// <summary>
    /// Only markers get this handler, from CreateTimelineItems. A click runs PresentAndPlayCommand
    /// with the marker's sector as parameter and this control as target.
    /// </summary>
    void marker_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      IPresenterItemSector sector = (sender as MarkerControl).DataContext as IPresenterItemSector;
      if (sector != null)
      {
        PresenterCommands.PresentAndPlayCommand.Execute(sector, this);
      }
    }

    /// <summary>
    /// Entering, moving over and leaving a marker all recompute the current marker from the cursor
    /// position, so leaving a marker does not by itself release it.
    /// </summary>
    void marker_MouseEnter(object sender, MouseEventArgs e)
    {
      UpdateCurrentMarker(e);
    }

    void marker_MouseMove(object sender, MouseEventArgs e)
    {
      UpdateCurrentMarker(e);
    }

    void marker_MouseLeave(object sender, MouseEventArgs e)
    {
      UpdateCurrentMarker(e);
    }

    void m_sliderActiveRegion_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
    {
      this.UpdateCurrentMarker(e);
    }

    void m_sliderActiveRegion_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
    {
      this.UpdateCurrentMarker(e);
    }

    /// <summary>
    /// Leaving the slider's active region always releases the current marker and hides the thumb
    /// extra.
    /// </summary>
    void m_sliderActiveRegion_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
    {
      this.UpdateCurrentMarker(double.PositiveInfinity);
    }

    private void m_sectorTooltip_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      SetSectorTooltipX();
    }

    /// <summary>
    /// Subscribed in Init only when a local shell handler exists.
    /// </summary>
    private void SystemUIHandler_MessageBoxOpened()
    {
      // Stop dragging, as we will not receive any more mouse events
      this.m_slider.StopDragging();
    }
  }
}
