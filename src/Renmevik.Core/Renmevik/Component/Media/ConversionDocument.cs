/*
 * Collects the settings for one media conversion: the input drawing document or path, the output
 * path, the encoding profile and options, cue points, a special position and output media
 * properties. Setting either OutputPath or EncodingProfile runs FixOutputPathExtension, so the
 * output path's extension ends up matching the profile whichever of the two is set last.
 */
using System;
using Renmevik.Model.Drawing;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using System.IO;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
    public class ConversionDocument : IConversionDocument
    {

        /// <summary>
        /// Uri with the cameraroll scheme, shared by all instances; as a public field that is not
        /// readonly, any caller can reassign it.
        /// </summary>
        public static Uri CameraRollUri = new Uri("cameraroll://root");

        #region Constructors

        public ConversionDocument()
        {
            // Cue points start at the extreme long values instead of zero, and stay there until a
            // caller sets them.
            this.m_cueIn = Int64.MinValue;
            this.m_cueOut = Int64.MaxValue;
        }

        #endregion     
   
        #region DrawingDocument

        private IDocument m_inputDrawingDocument;

        public IDocument InputDrawingDocument
        {
            get { return m_inputDrawingDocument; }
            set { m_inputDrawingDocument = value; }
        }

        #endregion

        #region InputPath

        private Uri m_inputPath;

        public Uri InputPath
        {
            get { return m_inputPath; }
            set { m_inputPath = value; }
        }

        #endregion

        #region OutputPath

        private Uri m_outputPath;

        public Uri OutputPath
        {
            get { return m_outputPath; }
            set 
            {
                m_outputPath = value;
                FixOutputPathExtension();
            }
        }

        #endregion

        #region EncodingProfile

        private IEncodingProfile m_encodingProfile;

        public IEncodingProfile EncodingProfile
        {
            get { return m_encodingProfile; }
            set 
            {
                m_encodingProfile = value;
                FixOutputPathExtension();
            }
        }

        #endregion

        #region EncodingOptions
        public IEncodingOptions EncodingOptions { get; set; }
        #endregion

        #region CueIn
        
        private long m_cueIn;

        public long CueIn
        {
            get { return m_cueIn; }
            set { m_cueIn = value; }
        }

        #endregion

        #region CueOut

        private long m_cueOut;

        public long CueOut
        {
            get { return m_cueOut; }
            set { m_cueOut = value; }
        }

        #endregion

        #region SpecialPosition

        private long m_specialPosition;

        public long SpecialPosition
        {
            get { return m_specialPosition; }
            set { m_specialPosition = value; }
        }

        #endregion 

        #region OutputMediaProperties

        private MediaProperties m_outputMediaProperties;

        public MediaProperties OutputMediaProperties
        {
            get { return m_outputMediaProperties; }
            set { m_outputMediaProperties = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Needs both a path and a profile with a non-empty extension; otherwise the stored path is
        /// left as it is.
        /// </summary>
        private void FixOutputPathExtension()
        {
            if ((m_outputPath == null) ||
                (m_encodingProfile == null) ||
                (String.IsNullOrEmpty(m_encodingProfile.Extension)))
            {
                return;
            }
            string path = m_outputPath.AbsoluteUri;
            // A path with no extension is left unchanged; only an existing extension is replaced.
            if (!Path.HasExtension(path))
            {
                return;
            }
            // Example: a URI ending in clip.mov with profile extension .mp4 comes back ending in
            // clip.mp4. Changing the profile's Extension later does not reach the stored path.
            string newPath = Path.ChangeExtension(path, m_encodingProfile.Extension);
            m_outputPath = new Uri(newPath);
        }

        #endregion
    }
}
