using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Represent a scene instance that has all of it's required members to be
    /// used as part of the a Library document, including linking to it's parent
    /// list.
    /// </summary>
    [DataContract]
    public class MDSceneBasic : ContentBase
    {
        /// <summary>
        /// Gets or sets the timing of the first frame of the segment (or scene) in milliseconds.
        /// </summary>        
        [DataMember]
        public long CueIn { get; set; }

        /// <summary>
        /// Gets or sets the timing of the last frame of the segment (or scene) in milliseconds.
        /// </summary>
        [DataMember]
        public long CueOut { get; set; }

        /// <summary>
        /// Gets or sets the media path to where the file can be found. In Combined or Server mode, this is the path on the
        /// server. In Local mode, this should only contain the file if the file is retrived and cached into the IsolatedStorage
        /// </summary>
        [DataMember]
        public string MediaPath { get; set; }

        /// <summary>
        /// Gets or sets the preview path. This can be either a large picture or a video
        /// </summary>
        [DataMember]
        public string PreviewPath { get; set; }

        /// <summary>
        /// Gets or sets the local path vide used in local mode when the file is retrived and cached into the IsolatedStorage
        /// </summary>
        [DataMember]
        public string LocalPath { get; set; }

        /// <summary>
        /// Gets or sets the media properties.
        /// </summary>
        [DataMember]
        public MediaProperties MediaProperties { get; set; }

        #region Methods

        /// <summary>
        /// Performs a copy while doing a full deep copy
        /// </summary>
        /// <param name="target">An instance of the same type that will receive the deep copy.</param>
        public void DeepCopyTo(MDSceneBasic target)
        {
            // Only the null check guards the target. A target that is this same instance copies
            // onto itself.
            if (target == null)
            {
                throw new System.ArgumentNullException("target parameter in MDSceneBasic.DeepCopyTo");
            }

            // Copies the common ContentBase fields first, then the scene-specific ones.
            base.DeepCopyTo(target);

            target.CueIn = CueIn;
            target.CueOut = CueOut;
            target.MediaPath = MediaPath;
            target.PreviewPath = PreviewPath;
            target.LocalPath = LocalPath;

            // If the source has no MediaProperties, any MediaProperties already on the target is
            // left as it was and not cleared. That means a copy onto a reused target can keep
            // stale properties.
            if (MediaProperties != null)
            {
                if (target.MediaProperties == null)
                {
                    // A missing target MediaProperties is created through the default factory so
                    // the nested copy has somewhere to go. The target never shares the source's
                    // instance.
                    target.MediaProperties = DefaultFactory.Instance.CreateMediaProperties();
                }
                MediaProperties.DeepCopyTo(target.MediaProperties);
            }
        } // DeepCopyTo

        #endregion
    } // MDSceneBasic
}
