/*
 * Drives screen recording through a CaptureViewModel set up with a screen capture device and a
 * fixed encoding profile, and exposes async start, stop and toggle, pause and resume, transition
 * pausing, and bindable state. Start and stop call the capture view model on a pool thread and
 * block there on manual-reset events that its callbacks set. The awaited task therefore finishes
 * only once recording has actually started or stopped. While recording, a dispatcher timer raises
 * RecordingDuration change notifications. Protected helpers move a finished file into a match's
 * media directory, build a scene with one track and a thumbnail, and commit the match, deleting it
 * if any step fails.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using System.IO;

namespace Renmevik.ViewModel.Media
{
	public class ScreenRecorderViewModel : BindableObject, IScreenRecorderViewModel
	{
		/// <summary>
		/// Owned capture view model; Dispose sets it to null, which is why the getters below check
		/// for null and fall back to defaults.
		/// </summary>
		private CaptureViewModel m_captureViewModel = null;

		// private members
		private bool m_canToggleRecord = true;
		/// <summary>
		/// True only after EnterTransition paused a running recording, so ExitTransition resumes
		/// that pause but not one the user made.
		/// </summary>
		private bool m_pausedForTransition = false;
		private Exception m_internalError = null;
		/// <summary>
		/// Passed unchanged to StartRecord; it keeps this initial value until CropToArea is
		/// assigned.
		/// </summary>
		private Rect2 m_cropToArea = Rect2.Invalid();
		private IPresenterContext m_presenterContext = null;
		private IVideoComponentFactory m_videoComponentFactory = null;
		private ICaptureComponentFactory m_captureComponentFactory = null;
		/// <summary>
		/// Non-null only while duration polling runs; the Tick handler checks it so a tick after
		/// stopping raises nothing.
		/// </summary>
		private DispatcherTimer m_timer = null;
		/// <summary>
		/// Manual-reset event released only by OnCaptureViewModelRecordingStopped; StopRecordAsync
		/// resets it before requesting the stop so an earlier Set can't end the wait too soon.
		/// </summary>
		private EventWaitHandle m_recordingCompletedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
		/// <summary>
		/// Released when the state reaches Recording or when recording stops, so a start that ends
		/// in a stop still unblocks StartRecordAsync.
		/// </summary>
		private EventWaitHandle m_recordingStartedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

		#region Public Methods

		public ScreenRecorderViewModel(IPresenterContext presenterContext, IVideoComponentFactory videoComponentFactory, ICaptureComponentFactory captureComponentFactory)
		{
			m_presenterContext = presenterContext;
			m_videoComponentFactory = videoComponentFactory;
			m_captureComponentFactory = captureComponentFactory;
			// presenterContext is used here without a null check, so a null context fails inside
			// the constructor.
			m_captureViewModel = new CaptureViewModel(captureComponentFactory, presenterContext.GlobalCacheManager);
			// udate capture viewmodel settings
			m_captureViewModel.SelectDevice(new ScreenCaptureDevice(), GetRecordingEncodingProfile());
			// The handler attached here has an empty body.
			m_captureViewModel.PropertyChanged += OnCaptureViewModelPropertyChanged;
            // capture viewmodel events (change notification)
            m_captureViewModel.RecorderStateChanged += OnCaptureViewModelRecorderStateChanged;
            // hook to handle saving upon stop successfully completion
			m_captureViewModel.RecordingStopped += OnCaptureViewModelRecordingStopped;
		}

		// events
		public event global::Renmevik.ViewModel.Media.WillRecordHandler WillRecord;
		public event global::Renmevik.ViewModel.Media.DidSaveRecordingHandler DidSaveRecording;

		// accessors
		public IScreenRecorderInfoProvider ScreenRecorderInfoProvider { protected get; set; }

		/// <summary>
		/// Crop area; identifies (relative) region to be recorded within screen
		/// Note: ranges between 0.0 and 1.0 on both axes 
		/// P00, P11 define the rectangle area (origin is - 0;0)
		/// </summary>
		public Rect2 CropToArea
		{
			get { return m_cropToArea; }
			set
			{
				// Example: P00 (0.1, 0.2) with P11 (0.9, 0.8) passes both checks; any coordinate
				// such as 1.2 fails this one; P00 (0.9, 0.2) with P11 (0.1, 0.8) fails the next.
				// Equal corners pass, giving a zero-size area.
				if ((value.P00.X < 0.0) || (value.P00.X > 1.0) || (value.P11.X < 0.0) || (value.P11.X > 1.0) ||
				   (value.P00.Y < 0.0) || (value.P00.Y > 1.0) || (value.P11.Y < 0.0) || (value.P11.Y > 1.0))
				{
					throw new ArgumentException("Invalid crop area. Area coordiantes must be comprised between 0 and 1");
				}
				// origin must be on top-left
				if ((value.P00.X > value.P11.X) || (value.P00.Y > value.P11.Y))
				{
					throw new ArgumentException("Invalid crop area. Origin (P00) must be top-left");
				}

				m_cropToArea = value;
			}
		}


		/// <summary>
		/// Gets the recording base name to be used for the document
		/// </summary>
		public string RecordingBaseName
		{
			get
			{
				var captureViewModel = m_captureViewModel;
				if (captureViewModel == null)
				{
					return null;
				}
				return captureViewModel.DocumentBaseName;
			}
			set
			{
				var captureViewModel = m_captureViewModel;
				if (captureViewModel == null)
				{
					return;
				}
				captureViewModel.DocumentBaseName = value;
			}
		}

		/// <summary>
		/// Retrieve error encountered, if any, since last start-record or stop-record.
		/// Note: Error property is reset upon start (successful or not)
		/// </summary>
		public Exception Error
		{
			get { return m_internalError; }
			protected set
			{
				// Only a non-null error raises the notification, so clearing Error is silent to
				// bindings.
				if (value == m_internalError)
				{
					return;
				}
				m_internalError = value;
				if (m_internalError != null)
				{
					RaisePropertyChanged("Error");
				}
			}
		}


		public async System.Threading.Tasks.Task StartRecordAsync()
		{
			// Cleared through the field rather than the property, so no change notification is
			// raised for the reset.
			m_internalError = null;
			try
			{
				var handler = WillRecord;
				if (handler != null)
				{
					// WillRecord runs synchronously on the calling thread before the capture start
					// is requested.
					handler(this);
				}
				// The wait runs on a pool thread so the UI thread stays free to dispatch the state
				// callback that sets m_recordingStartedEvent, on Recording or on RecordingStopped.
				// The wait has no timeout, so a start that reports neither leaves this task pending.
				await System.Threading.Tasks.Task.Run(() =>
				{
					 m_recordingStartedEvent.Reset();
					 m_captureViewModel.StartRecord(VideoOrientationEnum.Normal, m_cropToArea); 
					 m_recordingStartedEvent.WaitOne();
				});
				RaisePropertyChanged("IsInRecording");
			}
			catch (Exception ex)
			{
				// A start failure is stored in Error, not rethrown; the duration poller below
				// still starts, but PollRecordingDuration raises nothing unless IsInRecording is
				// true.
				Error = ex;
			}
			// start poll recording duration
			StartRecordingDurationPollster();
		}



		/// <summary>
		/// keep true stops and keeps the file and then raises DidSaveRecording with
		/// LastRecordedDocument; keep false cancels and raises nothing more. Polling stops before
		/// the wait begins.
		/// </summary>
		public async System.Threading.Tasks.Task StopRecordAsync(bool keep = true)
		{
			try
			{
				// stop poll recording duration
				StopRecordingDurationPollster();

				await System.Threading.Tasks.Task.Run(() =>
					{
						m_recordingCompletedEvent.Reset();
						if (keep == true)
						{
							m_captureViewModel.StopRecord();
						}
						else
						{
							m_captureViewModel.CancelRecord();
						}
						// Only the RecordingStopped callback releases this wait, for both stop and
						// cancel.
						m_recordingCompletedEvent.WaitOne();
					});
				RaisePropertyChanged("IsInRecording");
			}
			catch (Exception ex)
			{
				// On failure the state change is still announced and the error stored;
				// DidSaveRecording is skipped.
				RaisePropertyChanged("IsInRecording");
				Error = ex;
				return;
			}

			if (keep != true)
			{
				// not need to continue, user has cancelled his recording
				return;
			}

			var handler = DidSaveRecording;
			if (handler != null)
			{
				handler(this, m_captureViewModel.LastRecordedDocument);
			}
		}

		public async System.Threading.Tasks.Task ToggleRecordAsync()
		{
			// Closing, Opened, Recording and Paused take the stop branch; any other state starts a
			// recording.
			if (IsInRecording == true)
			{
				await StopRecordAsync(true);
			}
			else
			{
				await StartRecordAsync();
			}
		}

		public bool CanToggleRecord
		{
			get
			{
                // True whenever toggling hasn't been disabled, whether idle (toggle starts) or
                // while a recording is opening, running or paused (toggle stops).
                return m_canToggleRecord;
			}
			set
			{
				if (value == m_canToggleRecord)
				{
					return;
				}
				m_canToggleRecord = value;
				RaisePropertyChanged("CanToggleRecord");
			}
		}
		public void Pause()
		{
			if (m_captureViewModel.CanPauseRecord == true)
			{
				m_captureViewModel.PauseRecord();
			}
			// Pause itself clears the transition flag, so EnterTransition must set it after
			// calling Pause; a direct user Pause leaves it false and ExitTransition won't resume.
			m_pausedForTransition = false;
		}
		public void Resume()
		{
			if (m_captureViewModel.CanPauseRecord == true)
			{
				m_captureViewModel.ResumeRecord();
			}
		}
		/// <summary>
		/// Acts only in the Paused or Recording states; the state is read again for the second
		/// comparison.
		/// </summary>
		public void TogglePause()
		{
			if (m_captureViewModel.CanPauseRecord == false)
			{
				return;
			}
			if (m_captureViewModel.GetRecorderState() == RecorderState.Paused)
			{
				m_captureViewModel.ResumeRecord();
			}
			else if (m_captureViewModel.GetRecorderState() == RecorderState.Recording)
			{
				m_captureViewModel.PauseRecord();
			}
		}

		public void EnterTransition()
		{
			// Only a running recording is paused here; an already paused one is left alone and the
			// flag stays unset.
			if (this.State == RecorderState.Recording)
			{
				this.Pause();
				m_pausedForTransition = true;
			}
		}
		public void ExitTransition()
		{
			// Both conditions are needed: the recording must still be paused and that pause must
			// have come from EnterTransition.
			if ((this.State == RecorderState.Paused) && (m_pausedForTransition == true))
			{
				this.Resume();
				m_pausedForTransition = false;
			}
		}

		public bool IsInRecording
		{
			get
			{
				var captureViewModel = m_captureViewModel;
				if (captureViewModel == null)
				{
					return false;
				}
				// With the capture view model disposed this returns false; State returns Closed
				// and RecordingDuration returns 0.
				RecorderState currentState = captureViewModel.GetRecorderState();
				
                // Opened and Closing count as recording, but Opening doesn't.
                return  currentState == RecorderState.Closing ||
						currentState == RecorderState.Recording ||
						currentState == RecorderState.Paused ||
						currentState == RecorderState.Opened;
			}
		}

		public RecorderState State
		{
			get
			{
				var captureViewModel = m_captureViewModel;
				if (captureViewModel == null)
				{
					return RecorderState.Closed;
				}
				return captureViewModel.GetRecorderState();
			}
		}

		public long RecordingDuration
		{
			get
			{
				var captureViewModel = m_captureViewModel;
				if (captureViewModel == null)
				{
					return 0;
				}
				return captureViewModel.GetRecordedDuration();
			}
		}

        public void Dispose()
        {
            var captureViewModel = m_captureViewModel;
            if (captureViewModel != null)
            {
                // Handlers are detached before disposal so late callbacks don't reach this object,
                // then the field is cleared and polling stopped.
                captureViewModel.PropertyChanged -= OnCaptureViewModelPropertyChanged;
                captureViewModel.RecorderStateChanged -= OnCaptureViewModelRecorderStateChanged;
                captureViewModel.RecordingStopped -= OnCaptureViewModelRecordingStopped;
                captureViewModel.Dispose();
                m_captureViewModel = null;
            }

            StopRecordingDurationPollster();
        }

		#endregion

		#region Implementation Methods
		private void OnCaptureViewModelRecordingStopped(Exception error)
		{
			// stop the process 
			m_recordingCompletedEvent.Set();
			// Both events are set so whichever wait is pending, start or stop, is released; the
			// stop's error, possibly null, goes to Error.
			m_recordingStartedEvent.Set();
			Error = error;
			RaisePropertyChanged("IsInRecording");
            RaisePropertyChanged("State");
            RaisePropertyChanged("CanToggleRecord");            
		}

        private void OnCaptureViewModelRecorderStateChanged(RecorderState oldState, RecorderState newState)
        {
            // Only the Recording state releases the start wait; other transitions just refresh the
            // bound properties.
            if (newState == RecorderState.Recording)
            {
                m_recordingStartedEvent.Set();
            }

            RaisePropertyChanged("IsInRecording");   
            RaisePropertyChanged("State");
            RaisePropertyChanged("CanToggleRecord");
        }

        private void OnCaptureViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
		private void StartRecordingDurationPollster()
		{
			if (m_timer == null)
			{
				m_timer = new DispatcherTimer();
				// Ticks every 300 ms; the timer is created once and kept until
				// StopRecordingDurationPollster sets it back to null.
				m_timer.Interval = new TimeSpan(0, 0, 0, 0, 300);
				m_timer.Tick += PollRecordingDuration;
				m_timer.Start();
			}
		}
		private void StopRecordingDurationPollster()
		{
			if (m_timer != null)
			{
				m_timer.Stop();
				m_timer = null;
			}
		}
		private void PollRecordingDuration(object sender, EventArgs e)
		{
			if (m_timer == null)
			{
				return;
			}
			if (IsInRecording)
			{
				RaisePropertyChanged("RecordingDuration");
			}
		}

		private IVideoAudioEncodingProfile GetRecordingEncodingProfile()
		{
			IVideoAudioEncodingProfile encoderProfile = new VideoAudioEncodingProfile();
			encoderProfile.FrameRate = new FrameRate(30.0);
			// The output size is fixed at 1920x1080 whatever CropToArea is set to.
			encoderProfile.VideoSize = new Size(1920.0, 1080.0);   // assuming full screen recording will be at 1080p - and attach a poll to filter based on the rest
			encoderProfile.KeyFrameInterval = 10;
			// 5120 * 1000 gives 5,120,000 and 0x10000 gives 65,536; both are stored as given in
			// the profile's units.
			encoderProfile.VideoKbps = 5120 * 1000;
			encoderProfile.AudioSamplingRate = 44100;
			encoderProfile.AudioKbps = 0x10000;     //64k x 1 channel
			encoderProfile.AudioChannelCount = 1;
			encoderProfile.AudioFormatType = AudioFormatType.Mp4;

			return encoderProfile;
		}

		protected void DiscardRecording(string recordingFilePath)
		{
			// Null or empty paths are ignored, and a missing file is not an error.
			if (string.IsNullOrEmpty(recordingFilePath))
			{
				return;
			}
			if (System.IO.File.Exists(recordingFilePath) == true)
			{
				System.IO.File.Delete(recordingFilePath);
			}
		}

		/// <summary>
		/// Asks the provider for keep, name and collection on a pool thread, passing defaults by
		/// ref (keep true, the timestamped name, collection -1). A provider that sets keep false
		/// causes the file to be deleted and no match to be created.
		/// </summary>
		protected async System.Threading.Tasks.Task SaveRecordingToDocument(string recordingFilePath)
		{
			// optionally, ask user to keep and allow renaming the recording
			bool keep = true;
			int destinationCollection = -1;
			var documentName = string.Format("Screen Recording - {0}", DataFormatter.CreateUniversalSortableNameFromDateTime(DateTime.Now));
			if (ScreenRecorderInfoProvider != null)
			{
				await System.Threading.Tasks.Task.Run(()
				=>
				{
					ScreenRecorderInfoProvider.GetStoreInfo(ref keep, ref documentName, ref destinationCollection);
				});
			}
			if (keep == false)
			{
				// user cancelled (close of dialog) or has explicitely asked to discard
				DiscardRecording(recordingFilePath);
				return;
			}
			// The match is created outside the try so the catch can delete it if any later step
			// throws.
			var match = CreateMatch(documentName, destinationCollection);
			try
			{
				// construct a unique name for that new file
				var baseName = DataFormatter.CreateUniversalSortableNameFromDateTime(DateTime.Now);
				var destPath = MediaHelper.BuildMediaFileName(match.MediaRootDir, baseName, ".mp4", true);
				var documentOutputDirectory = match.MediaRootDir;
				if (Directory.Exists(documentOutputDirectory) == false)
				{
					Directory.CreateDirectory(documentOutputDirectory);
				}
				// The copy comes before the delete, so a failed copy leaves the original recording
				// in place.
				File.Copy(recordingFilePath, destPath.LocalPath);
				// delete original
				if (System.IO.File.Exists(recordingFilePath) == true)
				{
					System.IO.File.Delete(recordingFilePath);
				}
				// attach media and commit
				AttachMediaAndCommitMatch(match, destPath.LocalPath);
				var handler = DidSaveRecording;
				if (handler != null)
				{
					// Here DidSaveRecording carries the new match, whereas StopRecordAsync passes
					// LastRecordedDocument.
					handler(this, match);
				}
			}
			catch (Exception ex)
			{
				// Any failure while copying, attaching or committing is stored in Error and the
				// temporary match is deleted; it is not rethrown.
				Error = ex;
				// discard match at writting stage
				DiscardMatch(match);
			}
		}

		protected string CreateMediaPathFor(IPresenterItemMatch match)
		{
			var baseName = DataFormatter.CreateUniversalSortableNameFromDateTime(DateTime.Now);
			var destPath = MediaHelper.BuildMediaFileName(match.MediaRootDir, baseName, ".mp4", true);
			// Returns the built local path as an absolute file URI string.
			return new System.Uri(destPath.LocalPath).AbsoluteUri.ToString();
		}

		protected IPresenterItemMatch CreateMatch(string documentName, int destinationCollection)
		{
			IPresenterItemMatch match = null;
			// -1 means no destination collection; any other value also stamps the match with the
			// current time.
			if (destinationCollection == -1)
			{
				match = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true);
			}
			else
			{
				match = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.Now, destinationCollection);
			}
			match.Name = documentName;
			return match;
		}

		/// <summary>
		/// Steps run in order: confirm the file exists, add a named scene to the match, read media
		/// properties, add the track, write the thumbnail, add the match to the cache, then mark
		/// media local and update the thumbnail in the database. Every failure surfaces as an
		/// Exception.
		/// </summary>
		protected void AttachMediaAndCommitMatch(IPresenterItemMatch match, string mediapath)
		{
			var mediaInfo = m_presenterContext.MediaManager.CreateMediaInfo(new Uri(mediapath));
			mediaInfo.Init(null);
			if (mediaInfo.FileExists == false)
			{
				throw new Exception("ScreenRecorderViewModel: Retrieving screen recording has failed - file does not exist");
			}
			// create a scene for this match, and attach a track for referenced media
			var scene = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempScene(true);
			if (string.IsNullOrEmpty(match.Name) == false)
			{
				scene.Name = match.Name;
			}
			match.AddScene(scene);
			using (var retriever = m_videoComponentFactory.CreateMediaPropertiesRetriever())
			{
				MediaProperties mediaProperties = null;
				try
				{
					mediaProperties = retriever.GetMediaProperties(mediapath);
				}
				catch (Exception ex)
				{
					throw new Exception("ScreenRecorderViewModel: Failed in retrieving recorded video file properties", ex);
				}
				if (mediaProperties == null)
				{
					throw new Exception("ScreenRecorderViewModel: Failed in retrieving recorded video file properties");
				}
				scene.AddDeviceTrack(mediaInfo, mediaProperties);
				// create a thumbnail for the scene
				using (var thumbnailCreator = m_videoComponentFactory.CreatePresenterItemThumbnailCreator())
				{
					// The thumbnail is written as SceneThumbnail followed by the scene Id and
					// .jpg, inside the scene's media root directory.
					thumbnailCreator.CreateThumbnail(scene, new ThumbnailDescriptor() { MaxSize = MediaHelper.THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SCENE, DestPath = new Uri(System.IO.Path.Combine(scene.MediaRootDir, "SceneThumbnail" + scene.Id + ".jpg")) });
				}
				// add match to database
				m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(match, true);
				// update match (db commited)
				match.MediaAreLocal = true;
				match.UpdateDB(PresenterItemPropertyEnum.Thumbnail);
			}
		}

		protected void DiscardMatch(IPresenterItemMatch match)
		{
			// Used after a failed save so no partial match stays behind.
			match.DeleteMatch();
		}
		#endregion
	}
}
