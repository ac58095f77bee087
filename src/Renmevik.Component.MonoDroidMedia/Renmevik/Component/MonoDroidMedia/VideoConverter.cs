/*
 * Transcodes one video file into another with a video/audio encoding profile, using the Android
 * media transcoder held by ConverterBase. When the transcode finishes, it records the output's
 * media properties. Start checks its input through PrepareStart, works out a frame rate, then
 * starts the asynchronous transcode and keeps its future task. The completion override reads the
 * output properties, then hands over to the base handler.
 */
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Implementations.Conversion;
using Renmevik.Library.Base;
using Renmevik.Model.Data;
using System;

namespace Renmevik.Component.MonoDroidMedia
{
    public class VideoConverter : ConverterBase, IVideoConverter
    {
        public VideoConverter()
        {
        }

        public override void Start(IConversionDocument conversionDocument)
        {
            // The log line allows a null document, but the code after PrepareStart reads
            // conversionDocument directly.
            Logger.LogInfo(string.Format("VideoConverter: Start() requested {0} to {1}", conversionDocument == null ? string.Empty : conversionDocument.InputPath.ToString(), conversionDocument == null ? string.Empty : conversionDocument.OutputPath.ToString()));

            PrepareStart(conversionDocument);

            IVideoAudioEncodingProfile videoAudioEncodingProfile = conversionDocument.EncodingProfile as IVideoAudioEncodingProfile;

            // Only video/audio profiles are accepted; any other profile type, or a null one,
            // throws.
            if (videoAudioEncodingProfile == null)
            {
                throw new MediaComponentException("VideoConverter.Start: encodingProfile == null");
            }

            float videoFrameRate = (float)videoAudioEncodingProfile.FrameRate.FramesPerSec;

            // A frame rate of 0 means "take it from the input". The input's rate is read and
            // rounded by adding 0.5 and truncating, so 29.97 becomes 30 and 23.976 becomes 24.
            if (videoFrameRate == 0.0)
            {
                using (MediaPropertiesRetriever mediaPropertiesRetriever = new MediaPropertiesRetriever())
                {
                    MediaProperties mediaProperties = mediaPropertiesRetriever.GetMediaProperties(conversionDocument.InputPath.LocalPath);
                    Renmevik.Component.Media.FrameRate frameRate = new Renmevik.Component.Media.FrameRate(mediaProperties);

                    videoFrameRate = (float)frameRate.FramesPerSec;
                    videoFrameRate = (float)((int)(videoFrameRate + 0.5));
                }
            }

            // One strategy object is passed for both format-strategy arguments of Transcode. CueIn
            // and CueOut are passed through unchanged to trim the input.
            MediaFormatStrategyFromEncodingProfile mediaFormatStrategy = new MediaFormatStrategyFromEncodingProfile(videoAudioEncodingProfile, videoFrameRate);
            mFutureConversionTask = mAndroidMediaTranscoder.Transcode(conversionDocument.InputPath.LocalPath, conversionDocument.OutputPath.LocalPath, conversionDocument.CueIn, conversionDocument.CueOut, mediaFormatStrategy, mediaFormatStrategy);
        }

        protected override void AndroidMediaTranscoder_transcodeCompleted(object sender)
        {
            using (MediaPropertiesRetriever mediaPropertiesRetriever = new MediaPropertiesRetriever())
            {
                // If the output cannot be read, its properties are set to null instead of failing
                // the finished conversion. They are set before the base completion handler runs.
                try
                {
                    m_conversionDocument.OutputMediaProperties = mediaPropertiesRetriever.GetMediaProperties(m_conversionDocument.OutputPath.LocalPath);
                }
                catch (Exception)
                {
                    m_conversionDocument.OutputMediaProperties = null;
                }
            }

            base.AndroidMediaTranscoder_transcodeCompleted(sender);
        }
    }
}
