/*
 * Renders a thumbnail for a presenter item from the media of a scene and stores the image path
 * back on the item. The scene depends on the item's type: the first scene of a match, the item
 * itself for a scene, or the parent for a segment. The image creator passed in is owned by this
 * object and is disposed with it.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using System;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Class PresenterItemThumbnailCreator implements IPresenterItemThumbnailCreator, see interface for API definition
    /// </summary>
    public class PresenterItemThumbnailCreator : DisposableObject, IPresenterItemThumbnailCreator
    {
        #region Constructors & Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="imageCreator">the image creator to use, must be non null</param>
        public PresenterItemThumbnailCreator(IImageCreator imageCreator)
        {
            // Ownership passes to this object; DisposeDerived disposes the image creator.
            m_imageCreator = imageCreator;
        }

        /// <summary>
        /// Dispose of contained object
        /// </summary>
        protected override void DisposeDerived()
        {
            if (m_imageCreator != null)
            {
                m_imageCreator.Dispose();
                m_imageCreator = null;
            }
        }

        #endregion

        #region IPresenterItemThumbnailCreator

        public void CreateThumbnail(IPresenterItem presenterItem, ThumbnailDescriptor thumbnailDescriptor)
        {
            IPresenterItemScene scene = null;

            IPresenterItemMatch match = presenterItem as IPresenterItemMatch;
            if (match != null)
            {
                // A match with no scenes leaves scene null, so no thumbnail is made.
                if (match.SceneList.Count > 0)
                {
                    scene = match.SceneList[0];
                }
            }
            else
            {
                scene = presenterItem as IPresenterItemScene;
            }

            // Because this check comes after the match and scene branch, a segment always takes
            // its parent. If the parent is not a scene, scene becomes null and nothing is
            // rendered.
            if (presenterItem is IPresenterItemSegment)
            {
                scene = presenterItem.Parent as IPresenterItemScene;
            }

            if (scene != null)
            {
                // The media path is used when it is set; otherwise the preview path is used.
                Uri sceneUri = !String.IsNullOrEmpty(scene.MediaPath) ? new Uri(scene.MediaPath) : new Uri(scene.PreviewPath);

                if (sceneUri != null)
                {
                    var frameRate = new FrameRate(scene.MediaProperties);
                    // Orientation is derived from the scene's width and height.
                    var videoOrientation = VideoOrientation.GetVideoOrientationFromTransformedSize(scene.MediaProperties.Width, scene.MediaProperties.Height);
                    // The thumbnail path is only stored when CreateFileImage reports success.
                    if (m_imageCreator.CreateFileImage(sceneUri, frameRate, videoOrientation, thumbnailDescriptor))
                    {
                        // A match stores the path alone, while scenes and segments store it at
                        // index 0.
                        if (presenterItem is IPresenterItemMatch)
                        {
                            (presenterItem as IPresenterItemMatch).SetThumbnail(thumbnailDescriptor.DestPath);
                        }
                        else if (presenterItem is IPresenterItemScene)
                        {
                            scene.SetThumbnail(0, thumbnailDescriptor.DestPath);
                        }

                        // This is a separate check, so a segment stores the thumbnail on itself
                        // even though the image was rendered from its parent scene's media.
                        if (presenterItem is IPresenterItemSegment)
                        {
                            (presenterItem as IPresenterItemSegment).SetThumbnail(0, thumbnailDescriptor.DestPath);
                        }
                    }
                }
            }
        }

        #endregion

        #region Member Variables

        private IImageCreator m_imageCreator;

        #endregion
    }
}
