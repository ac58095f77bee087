/*
 * Image and media-description contracts: a media descriptor with cue, sync, frame and orientation
 * data and path lookup per preview source, profile types for encoding in general and for images, a
 * ref-counted image that writes JPEG or PNG, asynchronous image composing and frame-grab services
 * with their completion handler, a synchronous image creator, an image resizer, and a factory for
 * the file frame-grab service.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Component.Media
{
	#region IMediaDescriptor

	public interface IMediaDescriptor
	{
        bool IsMedialess { get; set; }
        long CueIn { get; set; }
        long CueOut { get; set; }
        long SyncOffset { get; set; }
        FrameRate FrameRate { get; set; }
        /// <summary>
        /// FrameType is an int here, whereas IVideoEncodingProfile types it as FrameTypeEnum, so
        /// moving values between the two needs a cast.
        /// </summary>
        int FrameType { get; set; }
        double PixelAspectRatio { get; set; }
        long MediaDuration { get; set; }
        VideoOrientationEnum VideoOrientation { get; set; }
        
        int             GetMediaIndex        (string            mediaId);
        MediaPathList   GetMediaPath         (PreviewSource    previewSource);
        PreviewSource    GetPreviewSource     (PreviewSource    previewSource);
	}

	#endregion

    #region IMediaDescriptorUpdate

    public interface IMediaDescriptorUpdate
    {
        void UpdateFrom(Model.Drawing.IVideoNode videoNode, bool all);
    }

    #endregion

    #region IEncodingProfile

    public interface IEncodingProfile
    {
        string              Id                     { get; set; }
        string              Name                   { get; set; }
        string              Extension              { get; set; }
        /// <summary>
        /// Id, Name, Extension and container type are shared by the image and video profile
        /// interfaces, which both extend this one.
        /// </summary>
        MediaContainerType MediaContainerType     { get; set; }
    }

    #endregion

    #region IImageEncodingProfile

    public interface IImageEncodingProfile : IEncodingProfile
    {
        Size       Size                      { get; set; }
        int        MaxSize                   { get; set; }
        bool       IsUpscalingAllowed        { get; set; }
        double     Quality                   { get; set; }

        Size       GetOutputSize             (Size inputSize);
    }

    #endregion

    #region IImage

    /// <summary>
    /// Disposal is ref-counted through IRefCountedDisposable; both write methods take the target as
    /// a Uri and return a bool outcome.
    /// </summary>
    public interface IImage : IRefCountedDisposable
    {
        bool        WriteJPG        (Uri path, double quality);
        bool        WritePNG        (Uri path);
    }

    #endregion

    #region IGetImageRequest

    public delegate void GetImageCompletedHandler(IImageComposer sender, IAsyncResult userState, IGetImageCompletedEventArgs eventArgs);

    #endregion

    #region IImageComposer

    public interface IImageComposer : IDisposable
    {
        void CreateFileImageAsync(Model.Drawing.IDocument drawingDocument, ThumbnailDescriptor thumbnailDescriptor, CreateFileImageCompletedHandler completedHandler, ICreateFileImageClientObject clientObject);

        void CreateMemoryImageAsync(Model.Drawing.IDocument drawingDocument, ThumbnailDescriptor thumbnailDescriptor, CreateMemoryImageCompletedHandler completedHandler, ICreateMemoryImageClientObject clientObject);
    }

    #endregion

    #region IGetImageFromFileService

    public interface IGetImageFromFileService
    {
        /// <summary>
        /// Both GetImageAsync variants take width and height as ints and a caller-chosen userState,
        /// and report through a GetImageCompletedHandler; this one reads a file path at a position,
        /// while IGetImageService takes a composer position.
        /// </summary>
        void GetImageAsync(string path, Int64 position, int width, int height, GetImageCompletedHandler getImageCompletedHandler, object userState);
    }

    #endregion

    #region IGetImageService

    public interface IGetImageService
    {
        void GetImageAsync(Int64 composerPosition, int width, int height, GetImageCompletedHandler getImageCompletedHandler, object userState);
    }

    #endregion

    #region IImageCreator

    public interface IImageCreator : IDisposable
    {
        /// <summary>
        /// Synchronous counterparts: the memory variant returns an IImage and the file variant a
        /// bool, both from a media path, frame rate and orientation.
        /// </summary>
        IImage CreateMemoryImage(Uri mediaPath, FrameRate frameRate, VideoOrientationEnum videoOrientation, ThumbnailDescriptor thumbnailDescriptor);
        bool CreateFileImage(Uri mediaPath, FrameRate frameRate, VideoOrientationEnum videoOrientation, ThumbnailDescriptor thumbnailDescriptor);
    }

    #endregion

    #region IImageConverter

    public interface IImageConverter : IDisposable
    {
        void ResizeImage(Uri inputPath, Uri outputPath, IImageEncodingProfile encodingProfile);
    }

    #endregion

	#region IServiceFactory

	public interface IServiceFactory
	{
		IGetImageFromFileService    CreateGetImageFromFileService    ();
	}

	#endregion
}
