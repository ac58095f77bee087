using System.Collections.Generic;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Component.MonoDroidMedia.VideoComposition;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MonoDroidMedia
{
    public partial class VideoCompositionFileRenderer
    {
        /// <summary>
        /// Starts one render of the two-track composition document (a frame per track, holding the
        /// track's video node and its drawing group): the timeline objects are built with this
        /// factory (the composition first, then track 0 and 1), the track layout is read at time
        /// zero, and the composer decodes both clips from the document's cue-in over its cue-in to
        /// cue-out range into the output file, at the encoding profile's size and rates. Progress is
        /// polled by the timer. Throws when the document is not such a composition or a clip
        /// cannot be opened.
        /// </summary>
        private void StartPrivate(IConversionDocument conversionDocument)
        {
            m_conversionDocument = conversionDocument;
            m_progress = new Progress(0.0, 1.0);
            m_lastNotifiedProgressRatio = 0.0;

            IDocument document = conversionDocument.InputDrawingDocument;
            IVideoAudioEncodingProfile encodingProfile = conversionDocument.EncodingProfile as IVideoAudioEncodingProfile;
            if (document == null || encodingProfile == null)
            {
                throw new MediaComponentException("VideoCompositionFileRenderer.Start: a drawing document and a video and audio encoding profile are required");
            }

            List<IVideoNode> videoNodes = new List<IVideoNode>();
            document.Accept(new FindVideoNodesVisitor(videoNodes));
            if (videoNodes.Count != TRACK_COUNT)
            {
                throw new MediaComponentException("VideoCompositionFileRenderer.Start: the document must hold " + TRACK_COUNT + " videos");
            }

            for (int i = 0; i < TRACK_COUNT; i++)
            {
                m_videoNodes[i] = videoNodes[i];
                m_videoFrames[i] = videoNodes[i].Parent as IFrame;
                if (m_videoFrames[i] == null)
                {
                    throw new MediaComponentException("VideoCompositionFileRenderer.Start: a video is not in a frame");
                }
                m_drawingGroups[i] = null;
                foreach (INode child in m_videoFrames[i].Children)
                {
                    if (child is IGroup)
                    {
                        m_drawingGroups[i] = (IGroup)child;
                        break;
                    }
                }
            }

            // The frames' view ports cover the composed image: they are mapped onto the output
            // size, so each track's drawings are drawn from its frame's area.
            Rect2 compositionArea = m_videoFrames[0].ViewPort.GetValue(DataTime.Zero);
            Rect2 otherFrameViewPort = m_videoFrames[1].ViewPort.GetValue(DataTime.Zero);
            compositionArea.Expand(otherFrameViewPort.P00);
            compositionArea.Expand(otherFrameViewPort.P11);
            m_fullImageSize = new Rect2(0, 0, encodingProfile.VideoSize.Width, encodingProfile.VideoSize.Height);
            for (int i = 0; i < TRACK_COUNT; i++)
            {
                m_viewBoxes[i] = m_videoFrames[i].ViewPort.GetValue(DataTime.Zero);
                m_viewPorts[i] = m_viewBoxes[i].Transform(compositionArea, m_fullImageSize);
            }

            m_timelineObjects = new List<ITimelineObject>();
            document.Accept(new TimelineObjectCreationVisitor(this, PreviewSource.HighQuality, null, m_timelineObjects));
            m_drawingObjectMap = new Dictionary<string, DrawingObject>();

            // Each clip starts at the media time shown at the document's cue-in.
            long cueIn = conversionDocument.CueIn;
            long[] cueInsUs = new long[TRACK_COUNT];
            for (int i = 0; i < TRACK_COUNT; i++)
            {
                cueInsUs[i] = Util.ReferenceTimeToUs(m_videoNodes[i].CueIn + cueIn - m_videoNodes[i].AbsoluteStart);
            }
            long outputDurationUs = Util.ReferenceTimeToUs(conversionDocument.CueOut - cueIn);

            m_mediaComposer = new MediaComposer();
            m_mediaComposer.SetEncodingParameters((int)encodingProfile.VideoSize.Width, (int)encodingProfile.VideoSize.Height,
                encodingProfile.KeyFrameInterval, encodingProfile.VideoKbps, encodingProfile.AudioKbps, this);
            m_mediaComposer.Finished += MediaComposer_Finished;

            if (!m_mediaComposer.Start(m_videoNodes[0].MediaPath, cueInsUs[0], m_videoNodes[1].MediaPath, cueInsUs[1],
                conversionDocument.OutputPath.LocalPath, outputDurationUs))
            {
                m_mediaComposer.Finished -= MediaComposer_Finished;
                CleanUp();
                throw new MediaComponentException("VideoCompositionFileRenderer.Start: the clips could not be opened or leave nothing to render");
            }

            StartTimer();
        }
    }
}
