/*
 * Turns a drawing document into one image at the time given by the thumbnail descriptor's
 * Position. ComposeImage builds the document's timeline objects with the factory, draws the
 * document through a DrawingVisitor on the image device and takes the device's image, disposing
 * the timeline objects afterwards; the public methods either write that image as JPEG and dispose
 * it, or hand it over. Both finish and call their handler before returning. The composer disposes
 * the factory and device it was given.
 */
using System;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Renders a drawing document at the position of a thumbnail descriptor into an image: the
    /// timeline objects of the document are created by the platform's factory, the document is
    /// drawn on the platform's image drawing device, and the image is handed to the completion
    /// handler (in memory) or written as JPEG to the descriptor's destination (file).
    /// </summary>
    public class ImageComposer : DisposableObject, IImageComposer
    {
        public ImageComposer(ITimelineObjectFactory timelineObjectFactory, IImageDrawingDevice imageDrawingDevice)
        {
            m_timelineObjectFactory = timelineObjectFactory;
            m_imageDrawingDevice = imageDrawingDevice;
        }

        /// <summary>
        /// success stays false when no image came back; the handler still runs.
        /// </summary>
        public void CreateFileImageAsync(IDocument drawingDocument, ThumbnailDescriptor thumbnailDescriptor, CreateFileImageCompletedHandler completedHandler, ICreateFileImageClientObject clientObject)
        {
            bool success = false;
            IImage image = ComposeImage(drawingDocument, thumbnailDescriptor);
            if (image != null)
            {
                success = image.WriteJPG(thumbnailDescriptor.DestPath, thumbnailDescriptor.Quality);
                // The image is only needed for the write, so it is disposed right after.
                image.Dispose();
            }
            if (completedHandler != null)
                completedHandler(success, clientObject);
        }

        /// <summary>
        /// The image, or null, is handed to the handler, which then holds it.
        /// </summary>
        public void CreateMemoryImageAsync(IDocument drawingDocument, ThumbnailDescriptor thumbnailDescriptor, CreateMemoryImageCompletedHandler completedHandler, ICreateMemoryImageClientObject clientObject)
        {
            IImage image = ComposeImage(drawingDocument, thumbnailDescriptor);
            if (completedHandler != null)
                completedHandler(image, clientObject);
        }

        /// <summary>
        /// Both injected objects are disposed here, so they belong to this composer.
        /// </summary>
        protected override void DisposeDerived()
        {
            if (m_imageDrawingDevice != null)
            {
                m_imageDrawingDevice.Dispose();
                m_imageDrawingDevice = null;
            }
            if (m_timelineObjectFactory != null)
            {
                m_timelineObjectFactory.Dispose();
                m_timelineObjectFactory = null;
            }
        }

        private IImage ComposeImage(IDocument drawingDocument, ThumbnailDescriptor thumbnailDescriptor)
        {
            List<ITimelineObject> timelineObjects = new List<ITimelineObject>();
            // High-quality preview timeline objects are created into a list that only this call
            // holds.
            drawingDocument.Accept(new TimelineObjectCreationVisitor(m_timelineObjectFactory, PreviewSource.HighQuality, null, timelineObjects));
            try
            {
                DrawingVisitor drawingVisitor = new DrawingVisitor(m_imageDrawingDevice, m_imageDrawingDevice, timelineObjects,
                    new Dictionary<string, DrawingObject>(), thumbnailDescriptor.Position, Int64.MinValue, false, false, false, true);
                // When BeginDrawing fails nothing is drawn, but EndDrawing and GetImage are still
                // called, so the result is whatever the device holds.
                if (m_imageDrawingDevice.BeginDrawing())
                {
                    drawingVisitor.VisitDocument(drawingDocument);
                }
                m_imageDrawingDevice.EndDrawing();
                return m_imageDrawingDevice.GetImage();
            }
            finally
            {
                // Runs even when drawing throws, so the timeline objects are disposed in that case
                // too.
                foreach (ITimelineObject timelineObject in timelineObjects)
                    timelineObject.Dispose();
            }
        }

        private ITimelineObjectFactory m_timelineObjectFactory;
        private IImageDrawingDevice m_imageDrawingDevice;
    }
}
