/*
 * Holds the fields common to encoding profiles: an id, a name, a media container type and the file
 * extension that goes with it. GetExtension maps each of ten container types to a lowercase
 * extension with a leading dot, and both the container-type constructor and the MediaContainerType
 * setter go through it, so Extension follows the container whenever the type is set. Derived
 * profiles supply their container type to the base constructor.
 */
using System;

namespace Renmevik.Component.Media
{
    public abstract class EncodingProfileBase
    {

        /// <summary>
        /// These are public static fields that are not readonly, so reassigning one changes what
        /// GetExtension returns for every profile built afterwards.
        /// </summary>
        public static string ExtensionAVI = ".avi";
        public static string ExtensionBMP = ".bmp";
        public static string ExtensionCAF = ".caf";
        public static string ExtensionJPG = ".jpg";
        public static string ExtensionM4A = ".m4a";
        public static string ExtensionMOV = ".mov";
        public static string ExtensionMP3 = ".mp3";
        public static string ExtensionMP4 = ".mp4";
        public static string ExtensionMPG = ".mpg";
        public static string ExtensionWAV = ".wav";

        /// <summary>
        /// Returns the matching Extension field, for example ".mp4" for MP4; any other value, NONE
        /// included, throws ArgumentException.
        /// </summary>
        public static string GetExtension(MediaContainerType mediaContainerType)
        {
            if (mediaContainerType == MediaContainerType.AVI)
            {
                return ExtensionAVI;
            }
            else if (mediaContainerType == MediaContainerType.BMP)
            {
                return ExtensionBMP;
            }
            else if (mediaContainerType == MediaContainerType.CAF)
            {
                return ExtensionCAF;
            }
            else if (mediaContainerType == MediaContainerType.JPG)
            {
                return ExtensionJPG;
            }
            else if (mediaContainerType == MediaContainerType.M4A)
            {
                return ExtensionM4A;
            }
            else if (mediaContainerType == MediaContainerType.MOV)
            {
                return ExtensionMOV;
            }
            else if (mediaContainerType == MediaContainerType.MP3)
            {
                return ExtensionMP3;
            }
            else if (mediaContainerType == MediaContainerType.MP4)
            {
                return ExtensionMP4;
            }
            else if (mediaContainerType == MediaContainerType.MPG)
            {
                return ExtensionMPG;
            }
            else if (mediaContainerType == MediaContainerType.WAV)
            {
                return ExtensionWAV;
            }
            else
            {
                throw new ArgumentException(
                    "GetExtension(MediaContainerType mediaContainerType)");
            }
        }
 

        /// <summary>
        /// Leaves Extension null, since NONE has no extension and GetExtension is not called here.
        /// </summary>
        public EncodingProfileBase()
        {
            this.m_mediaContainerType = MediaContainerType.NONE;
        }

        /// <summary>
        /// Passing NONE or an unmapped type throws ArgumentException from GetExtension, so the
        /// profile is never created.
        /// </summary>
        public EncodingProfileBase(
            string id, 
            string name,
            MediaContainerType mediaContainerType)
        {
            m_id = id;
            m_name = name;
            m_extension = GetExtension(mediaContainerType);
            m_mediaContainerType = mediaContainerType;
        }

        /// <summary>
        /// Copies the four fields from other without recomputing the extension; with a null other
        /// every field keeps its C# default, and the container type is not set to NONE as the
        /// parameterless constructor does.
        /// </summary>
        protected EncodingProfileBase(EncodingProfileBase other)
        {
            if (other == null)
            {
                return;
            }
            this.m_id = other.m_id;
            this.m_name = other.m_name;
            this.m_extension = other.m_extension;
            this.m_mediaContainerType = other.m_mediaContainerType;
        }
      
        #region Id
        
        private string m_id;

        public string Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        #endregion

        #region Name

        private string m_name;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        #endregion

        #region  Extension
        
        private string m_extension;

        public string Extension
        {
            get { return m_extension; }
            // Setting Extension directly leaves MediaContainerType unchanged, so the two can
            // disagree until MediaContainerType is set again.
            set { m_extension = value; }
        }

        #endregion

        #region MediaContainerType

        private MediaContainerType m_mediaContainerType;

        public MediaContainerType MediaContainerType
        {
            get { return m_mediaContainerType; }
            set 
            {
                m_mediaContainerType = value; 
                m_extension = GetExtension(m_mediaContainerType);
            }
        }

        #endregion
    }
}
