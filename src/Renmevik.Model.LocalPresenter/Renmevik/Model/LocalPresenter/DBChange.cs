using Renmevik.Library.Base;

#if ANDROID
using Android.Graphics;
#endif

namespace Renmevik.Model.LocalPresenter
{
	public enum DBChange {
		AddMatch = 1,
        RemoveMatch = 2,
        DeleteCollection = 3,
        RenameCollection = 4,
        CreateMatch = 5,
        DeleteMatch = 6,
        RenameMatch = 7,
        CommentMatch = 8,
        UpdateMatchModifiedDate = 9,
        AddMatchKeyword = 10,
        RemoveMatchKeyword = 11,
        AddScene = 12,
        RemoveScene = 13,
        UpdateMatchDrawingDocument = 14,
        SetMatchThumbnail = 15,
        ResetMatchThumbnail = 16,
        UpdateWebUrl = 17,
        UpdateTaggingTemplateReference = 18,
        MediaAreLocal = 19,
        RenameScene = 20,
        CommentScene = 21,
        AddSegment = 22,
        RemoveSegment = 23,
        AddDeviceTrack = 24,
        RemoveDeviceTrack = 25,
        UpdateSceneDrawingDocument = 26,
        SetSceneThumbnail = 27,
        ResetSceneThumbnail = 28,
        UpdateSceneCueIn = 29,
        UpdateSceneCueOut = 30,
        RenameSegment = 31,
        CommentSegment = 32,
        UpdateSegmentCueIn = 33,
        UpdateSegmentCueOut = 34,
        SetSegmentThumbnail = 35,
        ResetSegmentThumbnail = 36,
        AddSegmentKeyword = 37,
        RemoveSegmentKeyword = 38,
        UpdateSegmentDrawingDocument = 39,
        SetSegmentDrawingUrl = 40,
        ResetSegmentDrawingUrl = 41,
        AddSegmentAudioComment = 42,
        RemoveSegmentAudioComment = 43,
        UpdateSegmentColor = 44,
        UpdateDeviceTrackDuration = 45,
        CreateTaggingTemplate = 46,
        AddTaggingTemplate = 47,
        RemoveTaggingTemplate = 48,
        DeleteTaggingTemplate = 49,
        RenameTaggingTemplate = 50,
        UpdateTaggingTemplateModifiedDate = 51,
        UpdateTaggingTemplateLanguage = 52,
        SetTaggingTemplateThumbnail = 53,
        ResetTaggingTemplateThumbnail = 54,
        UpdateTemplateTaggingPanel = 55,
        CommentTaggingTemplate = 56,
        KindTaggingTemplate = 57
    };
    public enum OwnerAction { Add, Remove };

    public delegate MediaProperties GetMediaPropertiesCallback(string videoFilePath);
    public delegate bool CreatePresenterItemThumbnailCallback(Model.Presenter.IPresenterItemScene scene);
}
