using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Implementations.Conversion;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Imports or copies a video: the input between CueIn and CueOut goes to the output without
    /// re-encoding, cut at the sync frame before CueIn.
    /// </summary>
    public class VideoTrimmer : ConverterBase, IVideoConverter
    {
        public override void Start(IConversionDocument conversionDocument)
        {
            PrepareStart(conversionDocument);

            var passThroughStrategy = new PassThroughMediaFormatStrategy();
            mFutureConversionTask = mAndroidMediaTranscoder.Transcode(conversionDocument.InputPath.LocalPath,
                conversionDocument.OutputPath.LocalPath,
                conversionDocument.CueIn,
                conversionDocument.CueOut,
                passThroughStrategy,
                passThroughStrategy);
        }
    }
}
