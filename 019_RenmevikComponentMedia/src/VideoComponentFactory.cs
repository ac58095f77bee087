using Renmevik.Component.ReporterLib;
using Renmevik.Component.Presenter;
using Renmevik.Library.Base;
using Renmevik.Library.Base.Files.Blu_ray;
using Renmevik.Library.Base.Files.NTSC;
using Renmevik.Library.Base.Files.PAL;
using Renmevik.Library.Base.Files;

namespace Renmevik.Component.Media
{
	#region IBasicVideoComponentFactory

	/// <summary>
	/// Creates the basic video components used by both playback and recording.
	/// </summary>
	public interface IBasicVideoComponentFactory
	{
		// Composer
		IVideoComposer CreateVideoComposer();

		// Recorder
		ISceneRecorder          CreateSceneRecorder();

		// Drawing
		ISceneDrawingControl    CreateSceneDrawingControl();
		/// <summary>
		/// Each create method returns a new instance; the caller owns it and disposes it where it
		/// is disposable.
		/// </summary>
		ILivePreviewControl     CreateLivePreviewControl();

		// Transport control
        IPreviewTransportControl CreatePreviewTransportControl();
        /// <summary>
        /// Preview and recording transports are created separately.
        /// </summary>
        IRecordTransportControl CreateRecordTransportControl();
	}

	#endregion

	#region IVideoComponentFactory

	/// <summary>
	/// Adds image, conversion and IP camera components to the basic factory.
	/// </summary>
	public interface IVideoComponentFactory : IBasicVideoComponentFactory
	{
		// Image
		IImageComposer      CreateImageComposer      ();
	    /// <summary>
	    /// Image services come in asynchronous (composer), synchronous (creator) and resize
	    /// (converter) forms.
	    /// </summary>
	    IImageCreator       CreateImageCreator       ();
	    IPresenterItemThumbnailCreator CreatePresenterItemThumbnailCreator();
		IImageConverter     CreateImageConverter     ();

        // Conversion
	    IVideoConverter     CreateVideoConverter     ();

	    /// <summary>
	    /// The converters share the encoding profiles returned by the enumerator below.
	    /// </summary>
	    IAudioConverter     CreateAudioConverter     ();
	    IEncodingProfileEnumerator CreateConversionEncodingProfileEnumerator();

        // IPCamera
        IMediaPropertiesRetriever   CreateMediaPropertiesRetriever   ();
        /// <summary>
        /// Binds the new composer to the device passed in.
        /// </summary>
        IMediaStreamComposer        CreateMediaStreamComposer        (ICaptureDevice captureDevice);
        /// <summary>
        /// IMediaBufferDevice is created here without a device argument.
        /// </summary>
        IMediaBufferDevice          CreateMediaBufferDevice          ();
	}

	#endregion
}
