/*
 * Audio version of the dispatching converter: it supplies three audio converters and no
 * composition renderer, so Start throws for drawing-document input.
 */
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public class UniversalAudioConverter : UniversalMediaConverter, IAudioConverter
    {
        public UniversalAudioConverter(IAudioConverter audioConverter, IAudioConverter audioImporterOrCopier, IAudioConverter audioExporter)
            : base(audioConverter, audioImporterOrCopier, audioExporter, null)
        {
        }
    }
}
