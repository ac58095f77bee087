/*
 * Video version of the dispatching converter: it supplies all four roles, including the
 * composition renderer, so drawing-document input can be rendered.
 */
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public class UniversalVideoConverter : UniversalMediaConverter, IVideoConverter
    {
        public UniversalVideoConverter(IVideoConverter videoConverter, IVideoConverter videoImporterOrCopier, IVideoConverter videoExporter, IVideoConverter videoCompositionFileRenderer)
            : base(videoConverter, videoImporterOrCopier, videoExporter, videoCompositionFileRenderer)
        {
        }
    }
}
