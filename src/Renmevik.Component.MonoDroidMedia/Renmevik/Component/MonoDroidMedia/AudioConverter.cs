/*
 * Starts an audio-only conversion: after the shared start preparation it requires the document's
 * encoding profile to be an audio profile, then hands the document's paths, cue points and an
 * audio format strategy to the transcoder, keeping the returned task in the inherited field.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Implementations.Conversion;

namespace Renmevik.Component.MonoDroidMedia
{
	public class AudioConverter : ConverterBase, IAudioConverter
	{
        public override void Start(IConversionDocument conversionDocument)
        {
            PrepareStart(conversionDocument);

            var encodingProfile = (conversionDocument.EncodingProfile as IAudioEncodingProfile);
            if (encodingProfile == null)
                throw new MediaComponentException("VideoConverter.Start: encodingProfile == null");

            var audioFormatStrategy = new AudioMediaFormatStrategyFromEncodingProfile(encodingProfile);

            // The video strategy is passed as null, so only the audio strategy is supplied.
            mFutureConversionTask = mAndroidMediaTranscoder.Transcode(conversionDocument.InputPath.LocalPath,
                conversionDocument.OutputPath.LocalPath,
                conversionDocument.CueIn,
                conversionDocument.CueOut,
                (IVideoMediaFormatStrategy)null,
                audioFormatStrategy);
        }
    }
}
