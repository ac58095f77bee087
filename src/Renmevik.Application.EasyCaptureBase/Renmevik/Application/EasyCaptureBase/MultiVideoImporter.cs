using System;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Publishing;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCaptureBase
{
	/// <summary>
	/// Imports several videos into the library, one after the other: each video is converted
	/// into the media folder of a new match of the destination collection (-1: no collection),
	/// which is then added to the library. A video that fails ends the import.
	/// </summary>
	public class MultiVideoImporter : PublishingJobContractor
	{
		private readonly IPresenterContext m_presenterContext;
		private readonly IVideoComponentFactory m_videoComponentFactory;
		private string[] m_assets;

		public MultiVideoImporter(IPresenterContext presenterContext, IVideoComponentFactory videoComponentFactory)
		{
			m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);
			m_videoComponentFactory = Guard.ArgumentNull("videoComponentFactory", videoComponentFactory);
			DestinationCollection = -1;
		}

		public long DestinationCollection { get; set; }

		/// <summary>
		/// URLs of the videos to import; setting them makes the import ready to start.
		/// </summary>
		public string[] Assets
		{
			get { return m_assets; }
			set
			{
				if (IsAlive)
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State);

				m_assets = value;
				State = (m_assets != null) ? BackgroundWorkerState.Pending : BackgroundWorkerState.NotReady;
			}
		}

		protected override void BookSubContractors()
		{
			foreach (string asset in m_assets)
			{
				AddSubContractor(new VideoImportJob(asset, DestinationCollection, m_presenterContext, m_videoComponentFactory));
			}
		}

		/// <summary>
		/// Converts one video into a new match, as the video importer view model does for a
		/// trimmed video.
		/// </summary>
		private class VideoImportJob : PublishingJobImp
		{
			private readonly string m_asset;
			private readonly long m_destinationCollection;
			private readonly IPresenterContext m_presenterContext;
			private readonly IVideoComponentFactory m_videoComponentFactory;
			private MediaConverterState m_conversionState;

			public VideoImportJob(string asset, long destinationCollection, IPresenterContext presenterContext, IVideoComponentFactory videoComponentFactory)
			{
				m_asset = asset;
				m_destinationCollection = destinationCollection;
				m_presenterContext = presenterContext;
				m_videoComponentFactory = videoComponentFactory;
				WorkLoad = 1;
				Name = asset;
				State = BackgroundWorkerState.Pending;
			}

			public override bool RequiresNetwork
			{
				get { return false; }
			}

			protected override void DoWorkInternal()
			{
				IPresenterItemMatch match = (m_destinationCollection == -1)
					? m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true)
					: m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.Now, m_destinationCollection);

				Model.Session.IMediaInfo mediaInfo = Model.Session.MediaInfoFactory.CreateMediaInfo(m_presenterContext.MediaManager, new Uri(m_asset));
				if (mediaInfo != null)
				{
					mediaInfo.Init(null);
					if (!string.IsNullOrEmpty(mediaInfo.Filename))
					{
						// The extension after the last dot is dropped.
						match.Name = mediaInfo.Filename.Contains(".") ? mediaInfo.Filename.Substring(0, mediaInfo.Filename.LastIndexOf('.')) : mediaInfo.Filename;
					}
				}

				IConversionDocument conversionDocument = new ConversionDocument();
				conversionDocument.InputPath = new Uri(m_asset);
				conversionDocument.OutputPath = MediaHelper.BuildMediaFileName(match.MediaRootDir, DataFormatter.CreateUniversalSortableNameFromDateTime(DateTime.Now), ".mp4", true);

				IMediaConverter converter = m_videoComponentFactory.CreateVideoConverter();
				converter.StateChanged += OnConverterStateChanged;
				converter.ProgressChanged += OnConverterProgressChanged;
				try
				{
					ResetAsyncCallResponse();
					converter.Start(conversionDocument);
					WaitAsyncCallResponse(true);
				}
				catch (Exception)
				{
					// Cancelled by the user, or failed: the new match goes away with the conversion.
					converter.Cancel();
					DeleteMatch(match);
					throw;
				}
				finally
				{
					converter.StateChanged -= OnConverterStateChanged;
					converter.ProgressChanged -= OnConverterProgressChanged;
					converter.Dispose();
				}

				if (m_conversionState != MediaConverterState.Finished)
				{
					DeleteMatch(match);
					throw converter.Error ?? new MediaFailedException(MediaFailedErrorType.Unspecified);
				}

				TaggerViewModelBase.StaticAddScene(match, conversionDocument.OutputPath.LocalPath, m_videoComponentFactory);
				match.MediaAreLocal = true;
				m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(match, true);
			}

			private void OnConverterStateChanged(IMediaConverter converter, IConversionDocument conversionDocument, MediaConverterState oldState, MediaConverterState newState)
			{
				if (newState == MediaConverterState.Finished || newState == MediaConverterState.Cancelled
					|| newState == MediaConverterState.Error || newState == MediaConverterState.Failed)
				{
					m_conversionState = newState;
					AcknowledgeAsyncCallResponse();
				}
			}

			private void OnConverterProgressChanged(IMediaConverter converter)
			{
				Progress = converter.Progress.Ratio;
				NotifyBackgroundWorkModified("Progress");
			}

			/// <summary>
			/// Best effort: the media file may be locked.
			/// </summary>
			private static void DeleteMatch(IPresenterItemMatch match)
			{
				try
				{
					match.DeleteMatch();
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
