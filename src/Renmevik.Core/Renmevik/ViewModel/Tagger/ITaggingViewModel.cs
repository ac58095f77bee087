/*
 * Declares the tagging view model, which creates segments on the video and builds their images. A
 * segment is made either from a template at a video position, or from a label, position, preroll,
 * duration, color and keyword list. Flags in both cases choose whether a thumbnail and a drawing
 * image are built. The image methods ending in Async return void, so their progress is seen
 * through SegmentImageCreationStarted and SegmentImageCreationFinished, or through the passed
 * completed handler for memory images. ImportNotebook returns segments taken from another match,
 * tracked by ImportNotebookState and ImportNotebookProgress, and its out parameter tells whether
 * the import was allowed.
 */
using System;
using System.Collections.Generic;
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggingViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
		System.Windows.Input.ICommand CreateEventCommand
		{
			get;
		}
		TaggingPanel Panel
		{
			get;
			set;
		}
		Renmevik.ViewModel.Media.IVideoPlayerViewModel VideoPlayerViewModel
		{
			get;
		}
		bool KeepKeyPositionSelectedOnPlay
		{
			get;
			set;
		}
		ImportNotebookState ImportNotebookState
		{
			get;
		}
		double ImportNotebookProgress
		{
			get;
		}

		event SegmentImageCreationStartedEventHandler SegmentImageCreationStarted;

		event SegmentImageCreationFinishedEventHandler SegmentImageCreationFinished;

		event SegmentUpdatedEventHandler SegmentUpdated;

		event SegmentCreatedEventHandler SegmentCreated;

		event SegmentsCreatedEventHandler SegmentsCreated;

		void CreateThumbnailImageAsync(Renmevik.Model.Presenter.IPresenterItemSector sector);
		void CreateDrawingImageAsync(Renmevik.Model.Presenter.IPresenterItemSector sector);
		void CreateDrawingImageAndThumbnailAsync(Renmevik.Model.Presenter.IPresenterItemSector sector, int[] viewIndices);
		void CreateMemoryDrawingImageAsync(Renmevik.Model.Presenter.IPresenterItemSector sector, Renmevik.Component.Media.CreateMemoryImageCompletedHandler completedHandler, Renmevik.Component.Media.ICreateMemoryImageClientObject clientObject);
		Renmevik.Model.Presenter.IPresenterItemSegment CreateSegment(Renmevik.Model.Presenter.IPresenterItemSegment segmentTemplate, long videoPosition, bool createThumbnail, bool createDrawingImage);
		Renmevik.Model.Presenter.IPresenterItemSegment CreateSegment(string label, long videoPosition, long preroll, long duration, Renmevik.Model.Presenter.ColorTag color, List<List<string>> keywordList, bool createThumbnail, bool createDrawingImage, bool isTaggingSessionRemoteEvent);
		List<Renmevik.Model.Presenter.IPresenterItemSegment> ImportNotebook(Renmevik.Model.Presenter.IPresenterItemMatch notebook, int sceneToImport, SynchronizationMethod synchronizationMethod, long synchronizationPosition, bool createThumbnail, bool createDrawingImage, out bool isImportAllowed);
	}
}
