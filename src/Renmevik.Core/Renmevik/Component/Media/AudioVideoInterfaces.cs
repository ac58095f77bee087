/*
 * Media encoding-profile and media-probe contracts: a video profile with size, aspect, bitrate,
 * frame-rate and key-frame settings, a combined video-and-audio profile, a source of profile
 * lists, and a disposable retriever that yields MediaProperties for a path. Only signatures appear
 * here, so all behavior lies in the implementing classes.
 */
using System;
using System.Windows;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
    #region IVideoEncodingProfile

    public interface IVideoEncodingProfile : IEncodingProfile
    {
        /// <summary>
        /// Size is System.Windows.Size here, so width and height are doubles, unlike the int Width
        /// and Height of IMediaBufferSource.
        /// </summary>
        Size                VideoSize             { get; set; }
        Size                VideoAspect           { get; set; }
        double              VideoAspectRatio      { get; }
        bool                Is16x9                { get; }
        bool                Is4x3                 { get; }
        bool                Is4x3DV               { get; }
        double              PixelAspectRatio      { get; }

        int                 VideoKbps             { get; set; }

        FrameRate           FrameRate             { get; set; }
        FrameTypeEnum       FrameType             { get; set; }

        int                 KeyFrameInterval      { get; set; }

        System.Collections.Generic.List<FrameRateToVideoKbps> FrameRateToVideoKbpsMap { get; set; }
        int                 GetVideoKbps          (FrameRate frameRate);

        VideoFormatType     VideoFormatType       { get; set; }

        /// <summary>
        /// Clone returns the interface type, so callers need no cast, unlike the ICloneable.Clone
        /// that IVideoComposition inherits.
        /// </summary>
        IVideoEncodingProfile Clone               ();
    }

    #endregion

    #region IVideoAudioEncodingProfile

    public interface IVideoAudioEncodingProfile : IVideoEncodingProfile, IEncodingProfile, IAudioEncodingProfile
    {
        /// <summary>
        /// TotalKbps has only a getter, so code holding this interface can read it but cannot
        /// assign it.
        /// </summary>
        int    TotalKbps    { get; }
    }

    #endregion

    #region IEncodingProfileEnumerator

    public interface IEncodingProfileEnumerator
    {
        System.Collections.Generic.List<IEncodingProfile> EncodingProfiles    { get; }
    }

    #endregion

    #region IMediaPropertiesRetriever

    public interface IMediaPropertiesRetriever : IDisposable
    {
        MediaProperties    GetMediaProperties    (string path);
    }

    #endregion
}
