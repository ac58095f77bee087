/*
 * Factory extending IBasicVideoComponentFactory with creators for image composing, creation,
 * conversion and thumbnails, for video and audio converters and conversion profile lists, and for
 * media probing, stream composing and buffering.
 */
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
	#region IVideoComponentFactory

	public interface IVideoComponentFactory : IBasicVideoComponentFactory
	{
		// Image
		IImageComposer      CreateImageComposer      ();
	    IImageCreator       CreateImageCreator       ();
	    IPresenterItemThumbnailCreator CreatePresenterItemThumbnailCreator();
		IImageConverter     CreateImageConverter     ();

        // Conversion
	    IVideoConverter     CreateVideoConverter     ();

	    IAudioConverter     CreateAudioConverter     ();
	    IEncodingProfileEnumerator CreateConversionEncodingProfileEnumerator();

        // IPCamera
        IMediaPropertiesRetriever   CreateMediaPropertiesRetriever   ();
        /// <summary>
        /// The device passed here has the same type as the read-only CaptureDevice property of the
        /// returned IMediaStreamComposer.
        /// </summary>
        IMediaStreamComposer        CreateMediaStreamComposer        (ICaptureDevice captureDevice);
        IMediaBufferDevice          CreateMediaBufferDevice          ();
	}

	#endregion
}
