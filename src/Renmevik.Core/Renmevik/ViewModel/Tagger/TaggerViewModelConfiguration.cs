/*
 * Plain settable bag of the factories, settings, presenter document, tagging panel, session and
 * string provider that a tagger view model is built from, so they can be passed around as one
 * object. No property has a default value or any validation. Every reference is null until the
 * caller sets it, and IsNewMode starts false.
 */
using Renmevik.Component.Media;
using Renmevik.Component.TaggingSession;
using Renmevik.Model.Presenter;


namespace Renmevik.ViewModel.Tagger
{
    public class TaggerViewModelConfiguration
    {
        public bool IsNewMode { get; set; }
        public IVideoComponentFactory VideoComponentFactory { get; set; }
        public ICaptureComponentFactory CaptureComponentFactory { get; set; }
        public ICompositionView CompositionView { get; set; }
        public ITaggerSettings TaggerSettings { get; set; }
        public IDrawingSettings DrawingSettings { get; set; }
        public Media.IPlaybackSettings PlaybackSettings { get; set; }
        public IPresenterItemDocument PresenterItemDocument { get; set; }
        public  Library.Base.DCPReference InitContentReference { get; set; }
        public TaggingPanel TaggingPanel { get; set; }
        public IAutoCompletionSettings AutoCompletionSettings { get; set; }
        public ITaggerViewModelStringProvider TaggerViewModelStringProvider { get; set; }
        public IDocumentFastUpdateHintFactory DocumentFastUpdateHintFactory { get; set; }
        public IEditingToolFactory EditingToolFactory { get; set; }
        public ITaggingSessionClient TaggingSession { get; set; }
    }
}
