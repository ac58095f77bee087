/*
 * Implements tagging for the video player: it creates segments (tagged events) in the current
 * scene at a playhead position, gives zero-length segments per-view drawing documents, and asks an
 * image composer to render thumbnails and drawing images asynchronously. Each file-image request
 * is recorded in a pending-job list before it starts, and OnCreateFileImageCompleted removes it; a
 * segment is saved again only once its last job is gone. ImportNotebook copies segments from
 * another match into the current scene under one of three time-synchronization methods. During an
 * import, a reference-counted match locker stays acquired until the image callbacks have released
 * it, and the final release reports the import as finished.
 */
namespace Renmevik.ViewModel.Tagger
{
 using System;
 using System.IO;
 using System.Linq;
 using System.Windows;
 using System.Windows.Input;

 using System.Collections.Generic;


 using Renmevik.Common;
 using Renmevik.Component.Media;
 using Renmevik.Component.ReporterLib;

 using Renmevik.Library.Base;



 using Renmevik.Model.Session;
 using Renmevik.Model.Presenter;
 using Renmevik.Model.Drawing;
 using Renmevik.Model.Data;


 /// <summary>
 /// View model behind the tagging panel, which also serves as the thumbnail source holder for
 /// segments and storyboard sectors.
 /// </summary>
 public class TaggingViewModel : DisposableViewModelBase, ITaggingViewModel
 {
  #region CONSTRUCTORS
  /// <summary>
  /// Initializes a new instance of the TaggingViewModel class.
  /// </summary>
  public TaggingViewModel(
   Component.Media.IVideoComponentFactory videoComponentFactory,
   Renmevik.ViewModel.Media.IVideoPlayerViewModel videoPlayerViewModel,
   Model.Presenter.IDocumentFastUpdateHintFactory fastUpdateHintFactory)
  {
   // Only the factory is checked, because it is dereferenced on the next line.
   Guard.ArgumentNull("videoComponentFactory", videoComponentFactory);

   // The composer is owned by this instance and disposed in DisposeDerived; every image method
   // checks it for null, so after disposal they do nothing.
   this.m_imageComposer = videoComponentFactory.CreateImageComposer();
   this.m_fastUpdateHintFactory = fastUpdateHintFactory;

   this.VideoPlayerViewModel = videoPlayerViewModel;
   this.m_asynchFileImageClientJobs = new List<CreateFileImageClientObject>();

   // Starts as Finished so that no import appears to be running until ImportNotebook switches the
   // state to Importing.
   this.m_importNotebookState = ImportNotebookState.Finished;

   // The binding uses CreateEventCommand, whose getter creates the shared RoutedCommand on first
   // access.
   this.InitCommandBindings();
  }
  #endregion

  #region PUBLIC METHODS
  /// <summary>
  /// Nulling the composer after disposal makes later image requests skip their work instead of
  /// using a disposed object.
  /// </summary>
  protected override void DisposeDerived()
  {
   if (this.m_imageComposer != null)
   {
    this.m_imageComposer.Dispose();
    this.m_imageComposer = null;
   }

   base.DisposeDerived();
  }
  #endregion

  #region PUBLIC PROPERTIES
  public TaggingPanel Panel { get; set; }
  public Renmevik.ViewModel.Media.IVideoPlayerViewModel VideoPlayerViewModel { get; private set; }
  public bool KeepKeyPositionSelectedOnPlay
  {
   get { return m_keepKeyPositionSelectedOnPlay; }
   set { m_keepKeyPositionSelectedOnPlay = value; }
  }
  /// <summary>
  /// When true, the template overload of CreateSegment copies the template's per-view drawings into
  /// segments of zero duration.
  /// </summary>
  bool m_keepKeyPositionSelectedOnPlay = false;

  public ImportNotebookState ImportNotebookState
  {
   get { return m_importNotebookState; }
   private set
   {
    // Returning early on an equal value keeps PropertyChanged from firing when the state has not
    // changed.
    if (value == m_importNotebookState)
    {
     return;
    }

    m_importNotebookState = value;
    RaisePropertyChanged("ImportNotebookState");
   }
  }

  /// <summary>
  /// A fraction from 0 to 1; unlike ImportNotebookState it raises PropertyChanged even when the
  /// value is unchanged.
  /// </summary>
  public double ImportNotebookProgress { get { return m_importNotebookProgress; } private set { m_importNotebookProgress = value; RaisePropertyChanged("ImportNotebookProgress"); } }

  public ICommand CreateEventCommand
  {
   get
   {
    // m_CreateEventCommand is static, so every TaggingViewModel instance shares one RoutedCommand,
    // created by whichever instance reads this property first.
    if (m_CreateEventCommand == null)
    {
     m_CreateEventCommand = new RoutedCommand("Tagging.CreateEvent", typeof(PresenterCommands));
    }
    return m_CreateEventCommand;
   }
  }
  #endregion

  #region EVENT HANDLES
  /// <summary>
  /// The playhead position is the default; an EventButton parameter can override it. Only a
  /// non-negative button position replaces the playhead, so a button at -1 tick with the playhead
  /// at 5000 creates its segment at 5000, less its preroll.
  /// </summary>
  void CreateEventCommand_Execute(object sender, ExecutedRoutedEventArgs e)
  {
   // Get time from video player...
   long position = this.VideoPlayerViewModel.VideoPosition;


   if (e.Parameter is EventButton)
   {
    EventButton evb = (EventButton)e.Parameter;
    if (evb.Position.Ticks >= 0)
    {
     position = evb.Position.Ticks;
    }
    this.CreateSegment(evb.Label, position, evb.Preroll.Ticks, evb.Duration.Ticks, evb.Color, null, false, false, false);
   }
   else
   {
    // Without a button the result is a zero-duration "KeyPosition" segment at the playhead.
    // Because its duration is zero, CreateSegment gives it drawing documents.
    this.CreateSegment("KeyPosition", position, 0, 0, ColorTag.ColorUndefined, null, false, false, false);
   }
  }

  void CreateEventCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
  {
   // The command is always enabled; CreateSegment itself returns null when the current section is
   // not a scene.
   e.CanExecute = true;
  }
  #endregion

  #region IThumbnailSourceHolder IMPLEMENTATION

  /// <summary>
  /// Discards the segment's thumbnails and starts one file-image job per view. The views come from
  /// the parent section's view indices, not the sector's own. Each job renders the view's
  /// composition drawing at the sector's CueIn, and OnCreateFileImageCompleted receives the result.
  /// A null sector, a non-segment item, a disposed composer or a player that is not an IVideoPlayer
  /// makes this a no-op.
  /// </summary>
  public void CreateThumbnailImageAsync(IPresenterItemSector sector)
  {
   IPresenterItemSegment item = this.GetSegment(sector);
   if (sector != null && item != null && this.m_imageComposer != null)
   {
    item.ResetAllThumbnails();

    int[] sectorViewIndices = sector.ViewIndices;
    IVideoPlayer videoPlayer = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider as IVideoPlayer;
    if (videoPlayer != null)
    {
     long origin = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation.GetSectionStart(sector.ParentSection);

     int[] viewIndices = sector.ParentSection.ViewIndices;
     // Views are created before any job starts, so the completion callback has a view to set the
     // thumbnail on.
     item.CreateViews(viewIndices);

     for (int i = 0; i < viewIndices.Length; i++)
     {
      int viewIndex = viewIndices[i];

      IDocument source = videoPlayer.GetCompositionDrawingDocument(sector, viewIndex);
      this.FixDrawingDocumentforLiveReplay(source);

      ThumbnailDescriptor thumbnailDescriptor = MediaHelper.CreateThumbnailDescriptor(sector, viewIndex, false);
      thumbnailDescriptor.Position = sector.CueIn;

      CreateFileImageClientObject fileImageObject = new CreateFileImageClientObject()
      {
       DestProperty = CreateImageDestPropertyEnum.Thumbnail,
       Segment = item,
       ViewIndex = viewIndex,
       ThumbnailDescriptor = thumbnailDescriptor
      };

      if (this.SegmentImageCreationStarted != null)
      {
       this.SegmentImageCreationStarted(this, new SegmentImageEventArgs(item));
      }

      // The job is listed before the composer is called, so it is already present when
      // OnCreateFileImageCompleted looks for it. ShouldSaveSegment also waits until the last
      // listed job of the segment has been removed.
      this.m_asynchFileImageClientJobs.Add(fileImageObject);
      this.m_imageComposer.CreateFileImageAsync(source, thumbnailDescriptor, new CreateFileImageCompletedHandler(this.OnCreateFileImageCompleted), fileImageObject);
     }
    }
   }
  }

  /// <summary>
  /// Works the same way as CreateThumbnailImageAsync, but uses a drawing-image descriptor and
  /// clears and fills the segment's drawing images instead of its thumbnails.
  /// </summary>
  public void CreateDrawingImageAsync(IPresenterItemSector sector)
  {
   IPresenterItemSegment item = this.GetSegment(sector);
   if (sector != null && item != null && this.m_imageComposer != null && this.VideoPlayerViewModel != null)
   {
    item.ResetAllDrawingImages();

    int[] sectorViewIndices = sector.ViewIndices;
    IVideoPlayer videoPlayer = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider as IVideoPlayer;
    if (videoPlayer != null)
    {
     long origin = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation.GetSectionStart(sector.ParentSection);

     int[] viewIndices = sector.ParentSection.ViewIndices;
     item.CreateViews(viewIndices);

     for (int i = 0; i < viewIndices.Length; i++)
     {
      int viewIndex = viewIndices[i];

      IDocument source = videoPlayer.GetCompositionDrawingDocument(sector, viewIndex);
      this.FixDrawingDocumentforLiveReplay(source);

      ThumbnailDescriptor thumbnailDescriptor = MediaHelper.CreateDrawingImageThumbnailDescriptor(sector, viewIndex, true);
      thumbnailDescriptor.Position = sector.CueIn;

      CreateFileImageClientObject fileImageObject = new CreateFileImageClientObject()
      {
       DestProperty = CreateImageDestPropertyEnum.DrawingImage,
       Segment = item,
       ViewIndex = viewIndex,
       ThumbnailDescriptor = thumbnailDescriptor
      };

      if (this.SegmentImageCreationStarted != null)
      {
       this.SegmentImageCreationStarted(this, new SegmentImageEventArgs(item));
      }

      this.m_asynchFileImageClientJobs.Add(fileImageObject);
      this.m_imageComposer.CreateFileImageAsync(source, thumbnailDescriptor, new CreateFileImageCompletedHandler(this.OnCreateFileImageCompleted), fileImageObject);
     }
    }
   }
  }

  /// <summary>
  /// Handles only the given views and starts two jobs for each, a thumbnail and a drawing image.
  /// Both share one composition document, and each raises its own started event. For views {0, 2},
  /// four jobs start, and the segment is saved once all four have completed. It also requires a
  /// non-null parent section.
  /// </summary>
  public void CreateDrawingImageAndThumbnailAsync(IPresenterItemSector sector, int[] viewIndices)
  {
   IPresenterItemSegment item = this.GetSegment(sector);
   if (sector != null && item != null && this.m_imageComposer != null && this.VideoPlayerViewModel != null && sector.ParentSection != null)
   {
    foreach (int index in viewIndices)
    {
     item.ResetThumbnail(index);
     item.ResetDrawingImage(index);
    }

    int[] sectorViewIndices = sector.ViewIndices;
    int[] sectionViewIndices = sector.ParentSection.ViewIndices;

    // Get current player
    IVideoPlayer videoPlayer = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider as IVideoPlayer;

    if (videoPlayer != null)
    {
     long origin = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation.GetSectionStart(sector.ParentSection);

     item.CreateViews(viewIndices);

     for (int i = 0; i < viewIndices.Length; i++)
     {
      int viewIndex = viewIndices[i];

      IDocument source = videoPlayer.GetCompositionDrawingDocument(sector, viewIndex);
      this.FixDrawingDocumentforLiveReplay(source);

      ThumbnailDescriptor thumbnailDescriptor = MediaHelper.CreateThumbnailDescriptor(sector, viewIndex, false);
      thumbnailDescriptor.Position = sector.CueIn;

      CreateFileImageClientObject fileImageObject = new CreateFileImageClientObject()
      {
       DestProperty = CreateImageDestPropertyEnum.Thumbnail,
       Segment = item,
       ViewIndex = viewIndex,
       ThumbnailDescriptor = thumbnailDescriptor
      };

      if (this.SegmentImageCreationStarted != null)
      {
       this.SegmentImageCreationStarted(this, new SegmentImageEventArgs(item));
      }

      this.m_asynchFileImageClientJobs.Add(fileImageObject);
      this.m_imageComposer.CreateFileImageAsync(source, thumbnailDescriptor, new CreateFileImageCompletedHandler(this.OnCreateFileImageCompleted), fileImageObject);

      ThumbnailDescriptor drawingThumbnailDescriptor = MediaHelper.CreateDrawingImageThumbnailDescriptor(sector, viewIndex, true);
      drawingThumbnailDescriptor.Position = sector.CueIn;

      CreateFileImageClientObject drawingFileImageObject = new CreateFileImageClientObject()
      {
       DestProperty = CreateImageDestPropertyEnum.DrawingImage,
       Segment = item,
       ViewIndex = viewIndex,
       ThumbnailDescriptor = drawingThumbnailDescriptor
      };

      if (this.SegmentImageCreationStarted != null)
      {
       this.SegmentImageCreationStarted(this, new SegmentImageEventArgs(item));
      }

      this.m_asynchFileImageClientJobs.Add(drawingFileImageObject);
      this.m_imageComposer.CreateFileImageAsync(source, drawingThumbnailDescriptor, new CreateFileImageCompletedHandler(this.OnCreateFileImageCompleted), drawingFileImageObject);
     }
    }
   }
  }

  /// <summary>
  /// Renders one drawing image into memory for the caller. No pending job is recorded, and the
  /// caller's handler receives the result instead of OnCreateFileImageCompleted. The view index
  /// comes from a CreateMemoryImageClientObject, or is 0 for any other client object. Unlike the
  /// file-image methods, it does not apply the live-replay adjustment.
  /// </summary>
  public void CreateMemoryDrawingImageAsync(IPresenterItemSector sector, CreateMemoryImageCompletedHandler completedHandler, ICreateMemoryImageClientObject clientObject)
  {
   IPresenterItemSegment item = this.GetSegment(sector); //stoyboard sector to segment
   if (sector != null && item != null && this.m_imageComposer != null && this.VideoPlayerViewModel != null)
   {
    IVideoPlayer videoPlayer = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider as IVideoPlayer;
    if (videoPlayer != null)
    {
     long origin = this.VideoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation.GetSectionStart(sector.ParentSection);

     CreateMemoryImageClientObject createMemoryImageClientObject = clientObject as CreateMemoryImageClientObject;
     int viewIndex = 0;
     if (createMemoryImageClientObject != null)
     {
      viewIndex = createMemoryImageClientObject.ViewIndex;
     }

     IDocument source = videoPlayer.GetCompositionDrawingDocument(sector, viewIndex);

     ThumbnailDescriptor thumbnailDescriptor = MediaHelper.CreateDrawingImageThumbnailDescriptor(sector, viewIndex, true);
     // Clearing DestPath asks the composer for an in-memory image rather than a file.
     thumbnailDescriptor.DestPath = null;
     thumbnailDescriptor.Position = sector.CueIn;
     if (createMemoryImageClientObject != null)
     {
      createMemoryImageClientObject.ThumbnailDescriptor = thumbnailDescriptor;
     }

     this.m_imageComposer.CreateMemoryImageAsync(source, thumbnailDescriptor, completedHandler, clientObject);
    }
   }
  }

  /// <summary>
  /// Copies the template's length and colour to a segment starting at videoPosition. A template
  /// from CueIn 100 to CueOut 400, placed at 1000, gives a segment from 1000 to 1300. It returns
  /// null when the current section is not a scene.
  /// </summary>
  public IPresenterItemSegment CreateSegment(IPresenterItemSegment segmentTemplate, long videoPosition, bool createThumbnail, bool createDrawingImage)
  {
   IPresenterItemScene item = this.VideoPlayerViewModel.CurrentSection as IPresenterItemScene;
   if (item != null)
   {
    long positionStart = videoPosition;
    long positionEnd = positionStart + segmentTemplate.CueOut - segmentTemplate.CueIn;

    IPresenterItemSegment newSegment = item.ParentMatch.PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateSegment(item, positionStart, positionEnd, string.Empty);

    int[] viewIndices = item.ViewIndices;
    newSegment.CreateViews(viewIndices);

    newSegment.Color = segmentTemplate.Color;

    // Drawings are copied only when KeepKeyPositionSelectedOnPlay is set and the new segment has
    // zero length. A view without a template drawing gets an empty document sized to that view.
    if (this.m_keepKeyPositionSelectedOnPlay && !newSegment.IsDurationNotZero)
    {
     for (int additionalViewIndex = 0; additionalViewIndex < viewIndices.Length; additionalViewIndex++)
     {
      int viewIndex = viewIndices[additionalViewIndex];
      IDocument createdSegmentDocument = null;
      IDocument templateDocument = segmentTemplate.GetViewDrawingDocument(viewIndex);
      if (templateDocument != null)
      {
       createdSegmentDocument = templateDocument.Clone() as IDocument;
      }
      else
      {
       createdSegmentDocument = TaggingViewModel.CreateEmptyDrawingDocument(item, viewIndex);
      }

      newSegment.SetViewDrawingDocument(viewIndex, createdSegmentDocument);
      // Passing -positionStart shifts the cloned document's time-code reference times back by the
      // segment start; for a start at 5000, the shift is -5000.
      ShiftTimeCodeRefTimesVisitor shiftTimeCodeRefTimesVisitor = new ShiftTimeCodeRefTimesVisitor(-positionStart);
      createdSegmentDocument.Accept(shiftTimeCodeRefTimesVisitor);

      // The cloned or new document is connected to the scene's data source and image resource
      // managers before the segment is saved.
      item.ConnectDataSourceManager(createdSegmentDocument);
      item.ConnectImageResourceManager(createdSegmentDocument);
     }
    }

    if (createThumbnail)
    {
     this.CreateThumbnailImageAsync(newSegment);
    }

    if (createDrawingImage)
    {
     this.CreateDrawingImageAsync(newSegment);
    }

    // The segment is saved as added right after its image jobs are queued.
    // OnCreateFileImageCompleted saves it again as modified once the images arrive.
    this.SaveSegment(newSegment, true);

    if (this.SegmentCreated != null)
    {
     this.SegmentCreated(this, new SegmentCreatedEventArgs(newSegment, false));
    }

    return newSegment;
   }
   return null;
  }
  #endregion

  #region Segment Creation

  /// <summary>
  /// Replaces the segment's keywords. The clearing loop ends only because RemoveKeyword shrinks
  /// segment.KeywordList, the same list read here. A null keywordList just clears the keywords, and
  /// each inner list becomes one keyword built from its strings in order.
  /// </summary>
  public static void CopyKeywordListToSegment(IPresenterItemSegment segment, List<List<string>> keywordList)
  {
   ListWithOwnership<Keyword> existingKeywordList = segment.KeywordList;

   while (existingKeywordList.Count > 0)
   {
    Keyword keyword = existingKeywordList[0];
    segment.RemoveKeyword(keyword);
   }

   if (keywordList != null)
   {
    // Add all Keywords
    foreach (List<string> keywordHierachies in keywordList)
    {
     Keyword newKeyword = new Keyword(keywordHierachies.ToArray());
     segment.AddKeyword(newKeyword);
    }
   }
  }

  /// <summary>
  /// The start is the position minus the preroll, clamped at zero, and the end is the start plus
  /// the duration; clamping does not shorten the segment. With a position of 30, a preroll of 50
  /// and a duration of 100, the segment runs from 0 to 100. A null keywordList leaves the keywords
  /// as the factory created them.
  /// </summary>
  public IPresenterItemSegment CreateSegment(string label, long videoPosition, long preroll, long duration, ColorTag color, List<List<string>> keywordList, bool createThumbnail, bool createDrawingImage, bool isTaggingSessionRemoteEvent)
  {
   IPresenterItemScene item = this.VideoPlayerViewModel.CurrentSection as IPresenterItemScene;
   if (item != null)
   {
    long positionStart = Math.Max(0, videoPosition - preroll);
    long positionEnd = positionStart + duration;

    IPresenterItemSegment newSegment = item.ParentMatch.PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateSegment(item, positionStart, positionEnd, label);

    int[] viewIndices = item.ViewIndices;
    newSegment.CreateViews(viewIndices);

    newSegment.Color = color;

    if (keywordList != null)
    {
     CopyKeywordListToSegment(newSegment, keywordList);
    }

    // Here every zero-duration segment gets drawings, cloned from the scene's own main drawing per
    // view, regardless of KeepKeyPositionSelectedOnPlay.
    if (newSegment.IsDurationNotZero == false)
    {
     // add drawing document (using main drawing)
     for (int additionalViewIndex = 0; additionalViewIndex < viewIndices.Length; additionalViewIndex++)
     {
      int viewIndex = viewIndices[additionalViewIndex];
      IDocument createdSegmentDocument = null;
      IDocument templateDocument = item.GetViewDrawingDocument(viewIndex);
      if (templateDocument != null)
      {
       createdSegmentDocument = templateDocument.Clone() as IDocument;
      }
      else
      {
       createdSegmentDocument = TaggingViewModel.CreateEmptyDrawingDocument(item, viewIndex);
      }

      newSegment.SetViewDrawingDocument(viewIndex, createdSegmentDocument);

      ShiftTimeCodeRefTimesVisitor shiftTimeCodeRefTimesVisitor = new ShiftTimeCodeRefTimesVisitor(-positionStart);
      createdSegmentDocument.Accept(shiftTimeCodeRefTimesVisitor);

      item.ConnectDataSourceManager(createdSegmentDocument);
      item.ConnectImageResourceManager(createdSegmentDocument);
     }
    }

    if (createThumbnail)
    {
     this.CreateThumbnailImageAsync(newSegment);
    }

    if (createDrawingImage)
    {
     this.CreateDrawingImageAsync(newSegment);
    }

    this.SaveSegment(newSegment, true);

    if (this.SegmentCreated != null)
    {
     this.SegmentCreated(this, new SegmentCreatedEventArgs(newSegment, isTaggingSessionRemoteEvent));
    }



    return newSegment;
   }
   return null;
  }

  /// <summary>
  /// Prefers the view's media properties, then the section's. A null section passes null media
  /// properties to ComputeViewBoxFromMediaProperties.
  /// </summary>
  public static Renmevik.Model.Drawing.IDocument CreateEmptyDrawingDocument(IPresenterItemSection section, int viewIndex)
  {
   MediaProperties mediaProperties = null;
   if (section != null)
   {
    SectionView view = section.GetSectionView(viewIndex);
    if (view != null)
    {
     mediaProperties = view.MediaProperties;
    }
    else
    {
     mediaProperties = section.MediaProperties;
    }
   }
   Renmevik.Model.Drawing.Document document = new Renmevik.Model.Drawing.Document();
   document.ViewBox = ViewBoxHelper.ComputeViewBoxFromMediaProperties(mediaProperties);
   return document;
  }

  #endregion

  #region ImportNotebook
  /// <summary>
  /// Segment updated notification
  /// </summary>
  public event SegmentUpdatedEventHandler SegmentUpdated;

  public event SegmentCreatedEventHandler SegmentCreated;
  public event SegmentsCreatedEventHandler SegmentsCreated;
  public event SegmentImageCreationStartedEventHandler SegmentImageCreationStarted;
  public event SegmentImageCreationFinishedEventHandler SegmentImageCreationFinished;

  public delegate void CompletionHandler(bool isFinished);

  /// <summary>
  /// Copies segments from another match into the current scene and returns them. It returns null
  /// with isImportAllowed false when an import is already running or the current match cannot be
  /// locked. A sceneToImport of -1 imports every scene; any other value imports only the scene at
  /// that index. The whole import runs under m_matchLockerLock, which HandleNotebookImportFinished
  /// also takes.
  /// </summary>
  public List<IPresenterItemSegment> ImportNotebook(IPresenterItemMatch notebook, int sceneToImport, SynchronizationMethod synchronizationMethod, long synchronizationPosition, bool createThumbnail, bool createDrawingImage, out bool isImportAllowed)
  {
   lock (this.m_matchLockerLock)
   {
    //WE dont allow two import notebook tasks at the same time. there is no real use case behind it.
    if (m_matchLocker != null)
    {
     isImportAllowed = false;
     return null;
    }

    IPresenterItemMatch currentMatch = this.VideoPlayerViewModel.Document as IPresenterItemMatch;

    // Wait until image composer callback have finished before releasing the current match ticket
    m_matchLocker = new RefCountedPIMatchLocker(currentMatch);

    // This first acquisition covers the import loop itself; it is released after the loop.
    if (!m_matchLocker.TryAcquireLock())
    {
     isImportAllowed = false;
     m_matchLocker.Dispose();
     m_matchLocker = null;
     return null;
    }
    isImportAllowed = true;


    ImportNotebookProgress = 0;
    ImportNotebookState = ImportNotebookState.Importing;


    m_composerPositionBeforeImportNotebook = VideoPlayerViewModel.ComposerPosition;
    m_createdImageCount = 0;
    m_totalImageCount = 0;

    int sceneIndex = 0;
    List<IPresenterItemSegment> newSegments = new List<IPresenterItemSegment>();

    bool isBeforeFirst = true;
    DateTime firstVideoCreationDate = DateTime.MinValue;
    IPresenterItemScene currentScene = this.VideoPlayerViewModel.CurrentSection as IPresenterItemScene;
    foreach (IPresenterItemScene notebookScene in notebook.SceneList)
    {
     if (sceneIndex != sceneToImport && sceneToImport != -1)
     {
      sceneIndex++;
      continue;
     }

     if (isBeforeFirst)
     {
      // Scene offsets are measured from the first scene that is imported, not from the notebook's
      // first scene.
      firstVideoCreationDate = notebookScene.CreatedDate;
      isBeforeFirst = false;
     }

     // A scene created 30 seconds after the first imported scene has an offset of 30 seconds in
     // ticks. The offset is used by both playhead methods.
     long sceneOffset = (notebookScene.CreatedDate - firstVideoCreationDate).Ticks;
     long segmentShift = 0;
     bool isBeforeFirstSegment = true;
     foreach (IPresenterItemSegment notebookSegment in notebookScene.SegmentList)
     {
      if (isBeforeFirstSegment)
      {
       // The shift is computed once per scene, from its first segment, so that segment lands on
       // the synchronization position. With a CueIn of 2000 and a sync position of 10000, the
       // shift is 8000.
       segmentShift = synchronizationPosition - notebookSegment.CueIn;
       isBeforeFirstSegment = false;
      }

      long positionStart = notebookSegment.CueIn;
      long positionEnd = notebookSegment.CueOut;
      long duration = positionEnd - positionStart;
      switch (synchronizationMethod)
      {
       case SynchronizationMethod.UseRecordingTime:
        DateTime tempDate = notebookScene.CreatedDate;
        DateTime tempCurrentDate = currentScene.CreatedDate;

        // Places the segment at its wall-clock time relative to the current scene's creation. For
        // a notebook scene created 60 s after the current one, a CueIn of 5 s maps to 65 s.
        positionStart = (tempDate + TimeSpan.FromTicks(positionStart) - tempCurrentDate).Ticks;
        positionEnd = positionStart + duration;
        break;
       case SynchronizationMethod.PlayheadOnFirstEvent:
        // The scene offset is added as well, so a later scene's first segment lands at its offset
        // past the sync position. With the example shift of 8000, a CueIn of 2000 in the first
        // scene maps to 10000.
        positionStart = sceneOffset + positionStart + segmentShift;
        positionEnd = positionStart + duration;
        break;
       case SynchronizationMethod.PlayheadOnFirstScene:
        // Every scene is anchored at the sync position plus its scene offset, keeping the
        // segment's own CueIn. Any other synchronization method leaves the notebook cue times
        // unchanged.
        positionStart = sceneOffset + positionStart + synchronizationPosition;
        positionEnd = positionStart + duration;
        break;
      }



      // The usable range ends 0.2 s before the current scene's CueOut. Segments that do not
      // overlap this range are skipped, and overlapping ones are clamped to it. For a scene from 0
      // to 10 s, a segment from 9.5 to 11 s becomes 9.5 to 9.8 s, and one from 10 to 12 s is
      // dropped.
      long _driftCorrection = TimeConversion.SecondsToReferenceTime(0.2);
      long cueInSec = currentScene.CueIn;
      long cueOutSec = currentScene.CueOut - _driftCorrection;

      if (positionEnd > cueInSec && positionStart < cueOutSec)
      {
       if (positionStart < cueInSec)
       {
        positionStart = cueInSec;
       }
       if (positionEnd > cueOutSec)
       {
        positionEnd = cueOutSec;
       }

       IPresenterItemFactory presenterItemFactory = currentScene.PresenterContext.GlobalCacheManager.PresenterItemFactory;

       var newSegment = presenterItemFactory.CreateSegment(currentScene, positionStart, positionEnd, notebookSegment.Name);

       int[] viewIndices = currentScene.ViewIndices;
       newSegment.CreateViews(viewIndices);

       newSegment.Color = notebookSegment.Color;
       newSegment.Description = notebookSegment.Description;
       // Keywords are deep-copied from the notebook segment. Drawings, however, are cloned from
       // the current scene's main drawing per view, and views without one get no drawing.
       notebookSegment.KeywordList.DeepCopyTo(newSegment.KeywordList);

       //DEV - 5181 - DrawingDocument to find the correct DrawingDocument

       // 1-n Solution:
       for (int i = 0; i < viewIndices.Length; i++)
       {
        int viewIndex = viewIndices[i];
        var mainDrawing = currentScene.GetViewDrawingDocument(viewIndex);
        if (mainDrawing != null)
        {
         IDocument clonedDocument = mainDrawing.Clone() as IDocument;
         newSegment.SetViewDrawingDocument(viewIndex, clonedDocument);
        }
       }
       // Each segment that needs images takes one more lock reference, so the match stays locked
       // until the completion callbacks release it. The non-short-circuit | still yields true if
       // either flag is set.
       if (createThumbnail | createDrawingImage)
       {
        m_matchLocker.TryAcquireLock();
       }
       if (createThumbnail)
       {
        // On the dispatcher thread the jobs start at once. Otherwise they are queued with
        // BeginInvoke and start later.
        if (Renmevik.Common.ExtendedDispatcher.Dispatcher.CheckAccess())
        {
         this.CreateThumbnailImageAsync(newSegment);
        }
        else
        {
         Renmevik.Common.ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
         {
          this.CreateThumbnailImageAsync(newSegment);
         }));
        }
        // The total counts one image per segment per kind and is the denominator of the import
        // progress.
        m_totalImageCount++;
       }

       if (createDrawingImage)
       {
        if (Renmevik.Common.ExtendedDispatcher.Dispatcher.CheckAccess())
        {
         this.CreateDrawingImageAsync(newSegment);
        }
        else
        {
         Renmevik.Common.ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
         {
          this.CreateDrawingImageAsync(newSegment);
         }));
        }

        m_totalImageCount++;
       }


       SaveSegment(newSegment, true);
       newSegments.Add(newSegment);
      }
     }
     sceneIndex++;
    }
    if (newSegments.Count > 0)
    {
     // The scene is stored once, after all of its new segments are saved.
     this.SaveScene(currentScene, newSegments);
    }

    // Kept so that HandleNotebookImportFinished can report these segments when the last image
    // completes.
    m_importedSegments = newSegments;

    // Releases the acquisition made before the loop. If ReleaseLock returns true, the locker is
    // disposed here; otherwise image callbacks still hold references.
    if (m_matchLocker.ReleaseLock())
    {
     m_matchLocker.Dispose();
     m_matchLocker = null;
    }

    // With no segments or no images requested, nothing completes later, so the import is reported
    // as finished now. Otherwise OnCreateFileImageCompleted finishes it through
    // HandleNotebookImportFinished.
    if (newSegments.Count == 0 || (!createDrawingImage && !createThumbnail))
    {
     ImportNotebookProgress = 1;
     ImportNotebookState = ImportNotebookState.Finished;
     if (SegmentsCreated != null)
     {
      SegmentsCreated(this, new SegmentsCreatedEventArgs(newSegments));
     }
    }

    return newSegments;
   }
  }
  #endregion

  #region PRIVATE METHODS
  private void InitCommandBindings()
  {
   this.AddLocalCommandBinding(this.CreateEventCommand, this.CreateEventCommand_Execute, this.CreateEventCommand_CanExecute);
  }

  /// <summary>
  /// True once no pending job refers to the segment, so the segment is saved only after its last
  /// image job completes.
  /// </summary>
  private bool ShouldSaveSegment(IPresenterItemSegment segment)
  {
   return this.m_asynchFileImageClientJobs.Count(x => x.Segment == segment) == 0;
  }

  /// <summary>
  /// First evaluates each view's drawing document at the segment's CueIn, then stores the segment
  /// unless the context is web. With a hint factory, it stores the segment with an added or
  /// modified hint, then again with a match-modified hint.
  /// </summary>
  private void SaveSegment(IPresenterItemSegment segment, bool created)
  {
   foreach (int viewIndex in segment.ViewIndices)
   {
    IDocument doc = segment.GetViewDrawingDocument(viewIndex);
    if (doc != null)
    {
     EvaluateDataVisitor visitor = new EvaluateDataVisitor(new DataTime(segment.CueIn), false);
     doc.Accept(visitor);
    }
   }
   if (!segment.PresenterContext.IsWeb)
   {
    if (this.m_fastUpdateHintFactory == null)
    {
     segment.UpdateDB(PresenterItemPropertyEnum.All);
    }
    else
    {
     if (created)
     {
      segment.UpdateDB(PresenterItemPropertyEnum.All, this.m_fastUpdateHintFactory.CreateSegmentAddedHint(segment));
     }
     else
     {
      segment.UpdateDB(PresenterItemPropertyEnum.All, this.m_fastUpdateHintFactory.CreateSegmentModifiedHint(segment));
     }

     segment.UpdateDB(PresenterItemPropertyEnum.All, this.m_fastUpdateHintFactory.CreateMatchModifiedHint());
    }
   }
  }

  /// <summary>
  /// The segments argument is not read; only the scene is stored.
  /// </summary>
  private void SaveScene(IPresenterItemScene scene, List<IPresenterItemSegment> segments)
  {
   if (this.m_fastUpdateHintFactory == null)
   {
    scene.UpdateDB(PresenterItemPropertyEnum.All);
   }
   else
   {
    scene.UpdateDB(PresenterItemPropertyEnum.All, this.m_fastUpdateHintFactory.CreateMatchModifiedHint());
   }
  }

  /// <summary>
  /// Completion callback for every file-image job. A successful job whose file exists is removed
  /// from the pending list, counted, and assigned to its view, but only if the segment still has a
  /// parent. A failed job is also removed and counted, so progress keeps moving and the segment is
  /// still saved without the image. Exceptions are logged through SystemUIHandler and not rethrown.
  /// </summary>
  void OnCreateFileImageCompleted(bool success, ICreateFileImageClientObject clientObject)
  {
   try
   {
    bool isFinished = false;
    CreateFileImageClientObject createFileImageClientObject = clientObject as CreateFileImageClientObject;
    if (createFileImageClientObject != null)
    {
     if (success && File.Exists(createFileImageClientObject.ThumbnailDescriptor.DestPath.LocalPath))
     {
      if (createFileImageClientObject.Segment != null && createFileImageClientObject.ThumbnailDescriptor != null)
      {
       int viewIndex = createFileImageClientObject.ViewIndex;
       if (createFileImageClientObject.DestProperty == CreateImageDestPropertyEnum.Thumbnail)
       {
        this.m_asynchFileImageClientJobs.Remove(createFileImageClientObject);
        m_createdImageCount++;
        Logger.LogInfo("================= TV.OnCreateFileImageCompleted(Thumbnail) " + createFileImageClientObject);
        if (createFileImageClientObject.Segment.Parent != null)
        {
         createFileImageClientObject.Segment.SetThumbnail(viewIndex, createFileImageClientObject.ThumbnailDescriptor.DestPath);
        }
       }
       else if (createFileImageClientObject.DestProperty == CreateImageDestPropertyEnum.DrawingImage)
       {
        this.m_asynchFileImageClientJobs.Remove(createFileImageClientObject);
        m_createdImageCount++;
        Logger.LogInfo("================= TV.OnCreateFileImageCompleted(Drawing) " + createFileImageClientObject);
        if (createFileImageClientObject.Segment.Parent != null)
        {
         createFileImageClientObject.Segment.SetDrawingImage(viewIndex, createFileImageClientObject.ThumbnailDescriptor.DestPath);
        }
       }

       // Only the job that empties the segment's pending list saves the segment, as modified. That
       // job then lets an import advance or finish.
       if (this.ShouldSaveSegment(createFileImageClientObject.Segment))
       {
        Logger.LogInfo("================= TV.OnCreateFileImageCompleted(SaveSegment) " + createFileImageClientObject);
        this.SaveSegment(createFileImageClientObject.Segment, false);

        isFinished = HandleNotebookImportFinished();
        // SegmentUpdated is suppressed while an import locker exists, because
        // HandleNotebookImportFinished returns true in that case.
        if (!isFinished && SegmentUpdated != null)
        {
         SegmentUpdated(this, new SegmentUpdatedEventArgs(createFileImageClientObject.Segment));
        }
       }
      }
     }
     else
     {
      Logger.LogInfo("================= TV.OnCreateFileImageCompleted() FAILED *************************** " + createFileImageClientObject);
      this.m_asynchFileImageClientJobs.Remove(createFileImageClientObject);
      m_createdImageCount++;

      if (createFileImageClientObject.Segment != null && this.ShouldSaveSegment(createFileImageClientObject.Segment))
      {
       Logger.LogInfo("================= TV.OnCreateFileImageCompleted(SaveSegment) NO SUCCESS" + createFileImageClientObject);

       this.SaveSegment(createFileImageClientObject.Segment, false);

       isFinished = HandleNotebookImportFinished();
       if (!isFinished && SegmentUpdated != null)
       {
        SegmentUpdated(this, new SegmentUpdatedEventArgs(createFileImageClientObject.Segment));
       }
      }
     }

     // SegmentImageCreationFinished is likewise suppressed during an import.
     if (!isFinished && this.SegmentImageCreationFinished != null)
     {
      this.SegmentImageCreationFinished(this, new SegmentImageEventArgs(createFileImageClientObject.Segment));
     }
    }
   }
   catch (Exception exception)
   {
    this.SystemUIHandler.LogError(exception);
   }
  }

  /// <summary>
  /// Returns true whenever an import locker exists, even if references remain. A release that does
  /// not return true only updates progress: 3 created out of 8 total gives 0.375. The release that
  /// returns true disposes the locker, sets progress to 1 and the state to Finished, and raises
  /// SegmentsCreated with the imported segments.
  /// </summary>
  bool HandleNotebookImportFinished()
  {
   var isFinished = false;
   lock (m_matchLockerLock)
   {
    if (m_matchLocker != null)
    {
     isFinished = true;

     if (this.m_matchLocker.ReleaseLock())
     {
      this.m_matchLocker.Dispose();
      this.m_matchLocker = null;

      ImportNotebookProgress = 1;
      ImportNotebookState = ImportNotebookState.Finished;

      if (this.SegmentsCreated != null)
      {
       this.SegmentsCreated(this, new SegmentsCreatedEventArgs(m_importedSegments));
       m_importedSegments = null;
      }
     }
     else
     {
      ImportNotebookProgress = (double)m_createdImageCount / (double)m_totalImageCount;
     }
    }
   }
   return isFinished;


  }

  /// <summary>
  /// A storyboard sector resolves to its presenter item. Any other sector must itself be a segment,
  /// or the cast throws InvalidCastException. A null sector yields null, which the callers' null
  /// checks then reject.
  /// </summary>
  IPresenterItemSegment GetSegment(IPresenterItemSector sector)
  {
   if (sector is IStoryboardSector)
   {
    return (IPresenterItemSegment)(sector as IStoryboardSector).PresenterItem;
   }
   else
   {
    return (IPresenterItemSegment)sector;
   }
  }

  /// <summary>
  /// Only during live replay is every node end in the composition document shifted by 100000
  /// seconds, in reference time, before it is rendered.
  /// </summary>
  void FixDrawingDocumentforLiveReplay(Renmevik.Model.Drawing.IDocument compositionDrawingDocument)
  {
   if (VideoPlayerViewModel.IsLiveReplay)
   {
    //DEV-7243
    ShiftNodeEndVisitor visitor = new ShiftNodeEndVisitor(Renmevik.Common.TimeConversion.SecondsToReferenceTime(100000));
    compositionDrawingDocument.Accept(visitor);
   }
  }

  #endregion

  #region ATTRIBUTES
  private IImageComposer m_imageComposer;
  private IDocumentFastUpdateHintFactory m_fastUpdateHintFactory;
  /// <summary>
  /// Static, so it is shared across all instances; see CreateEventCommand.
  /// </summary>
  static RoutedCommand m_CreateEventCommand;

  /// <summary>
  /// Pending file-image jobs. An entry is added before each CreateFileImageAsync call and removed
  /// in OnCreateFileImageCompleted, whether the job succeeds or fails.
  /// </summary>
  private List<CreateFileImageClientObject> m_asynchFileImageClientJobs;

  // ImportNotebook - lock currently import project
  RefCountedPIMatchLocker m_matchLocker = null;
  /// <summary>
  /// Guards m_matchLocker and the import finish in ImportNotebook and HandleNotebookImportFinished.
  /// </summary>
  object m_matchLockerLock = new object();
  private double m_importNotebookProgress;
  private ImportNotebookState m_importNotebookState;
  private List<IPresenterItemSegment> m_importedSegments;
  /// <summary>
  /// Images finished (successfully or not) during the current import; with m_totalImageCount, this
  /// gives ImportNotebookProgress.
  /// </summary>
  private int m_createdImageCount;
  private int m_totalImageCount;
  private long m_composerPositionBeforeImportNotebook;
  #endregion
 }
}
