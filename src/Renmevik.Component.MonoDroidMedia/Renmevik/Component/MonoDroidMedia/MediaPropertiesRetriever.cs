/*
 * Collects size, duration and frame rate for a media path by opening it with two native readers.
 * MediaMetadataRetriever supplies the width, the height, a duration in milliseconds and the
 * rotation, and the size is then rotation-corrected. MediaExtractor confirms that a video track
 * exists, may replace the duration with a positive track duration, and provides up to 25 sample
 * times for the frame-rate estimate. A content path is rewritten once by GetFixedContentPath, and
 * both readers open the rewritten string. A failed source is reported as MediaFailedException with
 * SourceNotFound, an empty or video-less file throws MediaComponentException, and the finally
 * block releases whichever readers were created.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Android.Media;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;

namespace Renmevik.Component.MonoDroidMedia
{
  /// <summary>
  /// Reads rotation-corrected size, duration and frame rate for a video.
  /// </summary>
  public class MediaPropertiesRetriever : DisposableObject, IMediaPropertiesRetriever
  {
    protected override void DisposeDerived ()
    {
      Logger.LogInfo (">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> MediaPropertiesRetriever.DisposeDerived");
    }

    /// <summary>
    /// Either returns a filled MediaProperties or throws. There is no null result.
    /// </summary>
    public MediaProperties GetMediaProperties (string path)
    {
      MediaMetadataRetriever mediaMetadataRetriever = null;
      MediaExtractor mediaExtractor = null;
      try
      {
        mediaMetadataRetriever = new MediaMetadataRetriever ();
        if (mediaMetadataRetriever == null)
        {
          throw new MediaComponentException ("mediaMetadataRetriever == null");
        }
        try
        {
          Logger.LogInfo(string.Format("MediaPropertiesRetriever.GetMediaProperties path={0}", path));
          if (path.StartsWith ("content:"))
          {
            Android.Content.Context context = global::Android.App.Application.Context;
            path = GetFixedContentPath (path);
            mediaMetadataRetriever.SetDataSource (context, Android.Net.Uri.Parse (path));
          }
          else
          {
            mediaMetadataRetriever.SetDataSource (path);
          }
        }
        catch (Exception e)
        {
          Logger.LogError ("MediaPropertiesRetriever.GetMediaProperties: MediaMetadataRetriever.SetSource failed for " + path + " with exception " + e.Message);
          // Any exception from SetDataSource is wrapped as SourceNotFound, with the original kept
          // as the inner exception.
          throw new MediaFailedException (MediaFailedErrorType.SourceNotFound, "MediaMetadataRetriever.SetDataSource failed for " + path, e);
        }

        var widthStr = mediaMetadataRetriever.ExtractMetadata (MetadataKey.VideoWidth);
        int width = 0;
        if (widthStr != null)
        {
          // Missing width or height metadata leaves the value at 0. Text that cannot be parsed
          // throws, and nothing in this method catches it, so the exception reaches the caller
          // once the finally block has released the readers.
          width = Java.Lang.Integer.ParseInt (widthStr);
        }

        var heightStr = mediaMetadataRetriever.ExtractMetadata (MetadataKey.VideoHeight);
        int height = 0;
        if (heightStr != null)
        {
          height = Java.Lang.Integer.ParseInt (heightStr);
        }

        var durationStr = mediaMetadataRetriever.ExtractMetadata (MetadataKey.Duration);
        long duration = 0;
        // Metadata duration is in milliseconds, so "2500" becomes 2.5 seconds before conversion to
        // reference time.
        if (durationStr != null)
        {
          // parsing is in milliseconds
          duration = TimeConversion.SecondsToReferenceTime(Java.Lang.Long.ParseLong(durationStr) / 1000f);
        }

        int rotation = 0;
        // Rotation errors are ignored, and the video is then treated as unrotated.
        try
        {
          var rotationStr = mediaMetadataRetriever.ExtractMetadata(MetadataKey.VideoRotation);
          if (rotationStr != null)
          {
            rotation = Java.Lang.Integer.ParseInt(rotationStr);
          }
        }
        catch (Exception)
        {
        }

        // For a 90-degree video the width and height are swapped, so 1920x1080 is reported as
        // 1080x1920.
        Point transformedSize = new VideoOrientation(VideoOrientation.GetVideoOrientation(rotation)).GetTransformedSize(new Size(width, height));
        // The rotated components are cast to int as they are, so any sign the transform gives is
        // kept.
        width = (int)transformedSize.X;
        height = (int)transformedSize.Y;

        // The second reader is needed because only MediaExtractor exposes the track formats and
        // per-sample timestamps used below.
        mediaExtractor = new MediaExtractor ();
        if (mediaExtractor == null)
        {
          throw new MediaComponentException ("mediaExtractor == null");
        }
        try
        {
          if (path.StartsWith ("content:"))
          {
            Android.Content.Context context = global::Android.App.Application.Context;
            // The extractor receives the already adjusted content path from line 728.
            mediaExtractor.SetDataSource (context, Android.Net.Uri.Parse (path), new Dictionary<String, String> ());
          }
          else
          {
            mediaExtractor.SetDataSource (path);
          }
        }
        catch (Exception e)
        {
          Logger.LogError ("MediaExtractor.SetSource failed for " + path + "with exception " + e.Message);
          throw new MediaFailedException (MediaFailedErrorType.SourceNotFound, "MediaExtractor.SetSource failed for " + path, e);
        }

        // An openable file with no tracks is rejected here, before the track loop runs.
        if (mediaExtractor.TrackCount == 0)
        {
          Logger.LogError ("ExtractorMediaPlayer.SetSource m_mediaExtractor.TrackCount == 0 for " + path);
          throw new MediaComponentException ("mediaExtractor.TrackCount == 0");
        }

        bool bVideoFound = false;
        for (int iTrack = 0; iTrack < mediaExtractor.TrackCount; iTrack++)
        {
          MediaFormat format = mediaExtractor.GetTrackFormat (iTrack);
          String mime = format.GetString (MediaFormat.KeyMime);
          // The MIME test is a substring match, and every matching track is selected. When several
          // tracks match, the last one with a readable positive duration decides the result.
          if (mime.Contains("video"))
          {
            mediaExtractor.SelectTrack (iTrack);
            bVideoFound = true;
            try
            {
              // A positive track duration replaces the metadata duration.
              long durationRT = ExtractorMediaPlayer.USecsToReferenceTime(format.GetLong("durationUs"));
              if (durationRT > 0)
              {
                duration = durationRT;
              }
            }
            catch (Exception)
            {
            }
          }
        }
        if (! bVideoFound)
        {
          throw new MediaComponentException ("mediaExtractor: no video track found");
        }

        // Get frame rate
        var sampleTimes = new List<long>();
        // The frame rate is estimated from the first 25 sample times, converted from microseconds
        // to reference time by multiplying by 10.
        for (long positionPerFrame = 0; positionPerFrame < 25; positionPerFrame = positionPerFrame + 1)
        {
          // A negative SampleTime means no sample remains, so short files contribute fewer than 25
          // times to the estimate.
          if (mediaExtractor.SampleTime < 0)
          {
            break;
          }
          // Timestamps are in microseconds, and the reference time is ten times larger, so 40,000
          // µs becomes 400,000.
          sampleTimes.Add(mediaExtractor.SampleTime * 10);
          bool hasAdvanced = mediaExtractor.Advance();
          if (!hasAdvanced)
          {
            break;
          }
        }

        FrameRate frameRate = FrameRate.ComputeFrameRateFromSampleTimes(sampleTimes);


        // Frame type and pixel aspect ratio are fixed values here. The other fields come from the
        // values computed above.
        MediaProperties mediaProperties = new MediaProperties ();
        mediaProperties.Width = width;
        mediaProperties.Height = height;

        mediaProperties.FrameType = MediaProperties.FrameTypeKind.Progressive;
        mediaProperties.FrameRateNumerator = frameRate.Numerator;
        mediaProperties.FrameRateDenominator = frameRate.Denominator;
        mediaProperties.AverageTimePerFrame = (long)System.Math.Round(frameRate.AverageTimePerFrame);
        mediaProperties.Duration = duration;
        mediaProperties.PixelAspectRatio = 1.0;
        Logger.LogInfo(string.Format("GetMediaProperties: {0}x{1} duration={2} avgTimePerFrame={3} ({4}/{5}) path={6}",
          mediaProperties.Width, mediaProperties.Height, TimeConversion.ReferenceTimeToSeconds(mediaProperties.Duration), mediaProperties.AverageTimePerFrame, mediaProperties.FrameRateNumerator,
          mediaProperties.FrameRateDenominator, path));
        return mediaProperties;
      }
      finally
      {
        // The null checks cover readers that were never created when a failure came early, and
        // each created reader is released exactly once.
        if (mediaMetadataRetriever != null)
        {
          mediaMetadataRetriever.Release();
          mediaMetadataRetriever = null;
        }

        if (mediaExtractor != null)
        {
          mediaExtractor.Release();
          mediaExtractor = null;
        }
      }
    }

    /// <summary>
    /// Only SkyDrive content URIs are changed. The inner "content:" is escaped and the provider
    /// name's casing is fixed, while already escaped % signs are left as they are.
    /// </summary>
    internal static string GetFixedContentPath(string filePath)
    {
      var prefix = "content:";
      if (!filePath.StartsWith(prefix))
      {
        return filePath;
      }
      if (filePath.Contains("com.microsoft.skydrive"))
      {
        // Only for SkyDrive, the id contains % signs already escaped.
        var id = filePath.Substring(prefix.Length);
        // Only occurrences after the leading "content:" are replaced, because id excludes that
        // prefix. For example, "//a/content:b" becomes "//a/content%3Ab" while the URI's own
        // scheme stays intact.
        var escapedPrefix = Uri.EscapeDataString(prefix);
        var escapedId = id.Replace(prefix, escapedPrefix).Replace("storageaccessprovider", "StorageAccessProvider");
        return prefix + escapedId;
      }
      return filePath;
    }

    /// <summary>
    /// Opens and probes the whole file, so this costs as much as GetMediaProperties.
    /// </summary>
    public FrameRate GetFrameRate(String path)
    {
      // Runs the full property probe, so it throws the same exceptions GetMediaProperties does.
      var mediaProperties = GetMediaProperties(path);
      var frameRate = new FrameRate(mediaProperties.FrameRateNumerator, mediaProperties.FrameRateDenominator);
      return frameRate;
    }
  }
}
